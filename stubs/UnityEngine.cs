// A plain stand-in for the Unity engine, not the engine: only the members that the scripts in src/
// and the example call. What the engine would show or play is written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Object {
		public string name;
	}

	public class AudioClip : Object {}

	public class TextAsset : Object {
		public string text;
	}

	public class Transform {
		public Vector3 position;
	}

	public class GameObject : Object {
		private List<MonoBehaviour> _components = new List<MonoBehaviour> ();
		public Transform transform = new Transform ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) { this.name = name; }

		// Awake goes once, when a component is first on an active object.
		public T AddComponent<T> () where T : MonoBehaviour, new () {
			T component = new T { gameObject = this, name = name };
			_components.Add (component);
			if (activeSelf) {
				awake ();
				send (component, "OnEnable");
			}
			return component;
		}

		public T[] GetComponents<T> () {
			return _components.OfType<T> ().ToArray ();
		}

		public void SetActive (bool value) {
			if (activeSelf == value) {
				return;
			}
			activeSelf = value;
			Console.WriteLine ("{0} {1}", name, value ? "shown" : "hidden");
			if (value) {
				awake ();
			}
			SendMessage (value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// A component lacking the method is skipped silently here, whereas Unity by default logs
		/// an error when no component receives the message.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour component in _components.ToArray ()) {
				send (component, methodName);
			}
		}

		private void awake () {
			foreach (MonoBehaviour component in _components.ToArray ()) {
				if (!component.awoken) {
					component.awoken = true;
					send (component, "Awake");
				}
			}
		}

		private static void send (MonoBehaviour component, string methodName) {
			component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (component, null);
		}
	}

	public class MonoBehaviour : Object {
		public GameObject gameObject;
		internal bool awoken;
		public Transform transform { get { return gameObject.transform; } }

		public static void print (object message) { Debug.Log (message); }

		// Runs the routine to its end at once, sleeping through each wait.
		public void StartCoroutine (IEnumerator routine) {
			// Only WaitForSecondsRealtime pauses here; a yielded null or any other value continues
			// at once, whereas Unity waits a frame.
			while (routine.MoveNext ()) {
				if (routine.Current is WaitForSecondsRealtime wait) {
					Thread.Sleep ((int)(wait.seconds * 1000));
				}
			}
		}
	}

	public class WaitForSecondsRealtime {
		public float seconds;
		public WaitForSecondsRealtime (float time) { seconds = time; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3 (); } }
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public static class Random {
		private static System.Random _random = new System.Random ();
		public static float Range (float min, float max) { return min + (float)_random.NextDouble () * (max - min); }
		public static int Range (int min, int max) { return _random.Next (min, max); }
	}

	public static class Application {
		public static string persistentDataPath = Directory.GetCurrentDirectory ();
	}

	public static class Time {
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		// The key down in this frame, set by the example.
		public static KeyCode keyDown;
		public static bool GetKeyDown (KeyCode key) { return key == keyDown; }
	}

	public class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Console.WriteLine ("sound played: " + clip.name);
		}
	}

	// Loads a file that ships in the build's Resources folder, whatever its extension.
	public static class Resources {
		/// <summary>
		/// A path with no matching file fails here when indexing the empty array, whereas Unity's
		/// Resources.Load returns null.
		/// </summary>
		public static T Load<T> (string path) where T : TextAsset, new () {
			string[] files = Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), path + ".*");
			return new T { name = path, text = File.ReadAllText (files [0]) };
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		private string _text;
		public string text {
			get { return _text; }
			set { _text = value; Console.WriteLine (name + ": " + value); }
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) { Console.WriteLine ("scene loaded: " + sceneName); }
	}
}

// The Unity player's part and no more: builds the scene as its file would, setting the scripts'
// [SerializeField] fields as the engine's loader does, then passes on the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main and the tests share this class. build fills objects, and run looks up the first word of
/// each command there, so build must run before any call to run.
/// </summary>
public static class Scene {
	// The scene's objects by name, PlayerInfo and GameManager among them.
	public static Dictionary<string, object> objects;

	public static void Main () {
		build ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			run (line);
		}
	}

	public static void build () {
		// The two singletons are stored as themselves rather than as GameObjects, so run reaches
		// their fields and properties directly.
		objects = new Dictionary<string, object> { { "PlayerInfo", PlayerInfo.Instance }, { "GameManager", GameManager.Instance } };
		TextWriter output = Console.Out;
		// This silences the stub's shown, hidden and text lines while the scene is wired. The chip
		// buttons are enabled only after output is restored, so whatever they print on enabling is
		// seen.
		Console.SetOut (TextWriter.Null);
		AudioClip sound = new AudioClip { name = "Button" };
		UIScreen[] popups = {
			add<ChoicePopup> ("ChoicePopup", "_descriptionText", text ("ChoicePopup/Description")),
			add<ContinuePopup> ("ContinuePopup", "_txtDescription", text ("ContinuePopup/Description"), "_txtPrice", text ("ContinuePopup/Price")),
			add<UIScreen> ("ShopPopup"), add<UIScreen> ("GoldPopup"), add<UIScreen> ("DiamondPopup"), add<UIScreen> ("GameOverPopup")
		};
		foreach (UIScreen popup in popups) {
			set (popup, "_soundButton", sound);
		}
		ChipButton[] chipButtons = {
			add<ChipButton> ("ChipButton", "_chip", text ("ChipButton/Chip"), "_soundButton", sound),
			add<ChipButton> ("IngameChipButton", "_isIngameButton", true, "_chip", text ("IngameChipButton/Chip"), "_soundButton", sound)
		};
		// The rack: the head pin, then rows of 2, 3 and 4 behind it, each pin 1 from its neighbours.
		Pin[] pins = new Pin[10];
		// Row r holds r + 1 pins, so i reaches 10 after row 3. For example, row 1 puts Pin1 at x
		// -0.5 and Pin2 at x 0.5, both at z 100.866, each 1 from Pin0 at (0, 0, 100).
		for (int i = 0, row = 0; i < pins.Length; row++) {
			for (int column = 0; column <= row; column++, i++) {
				pins [i] = add<Pin> ("Pin" + i);
				pins [i].transform.position = new Vector3 (column - row * 0.5f, 0, 100 + row * 0.866f);
			}
		}
		foreach (Pin pin in pins) {
			// Every pin shares this one array, hidden pins included.
			set (pin, "_rack", pins);
			// Pins are enabled only after all of them have their rack, and before the Computer,
			// which gets the same array.
			pin.gameObject.SetActive (true);
		}
		add<Computer> ("Computer", "_pins", pins).gameObject.SetActive (true);
		add<UIManager> ("UIManager", "_popups", popups).gameObject.SetActive (true);
		Console.SetOut (output);
		foreach (ChipButton chipButton in chipButtons) {
			chipButton.gameObject.SetActive (true);
		}
	}

	// An inactive object with the script, its fields set from name, value pairs.
	private static T add<T> (string name, params object[] fields) where T : MonoBehaviour, new () {
		GameObject gameObject = new GameObject (name);
		// The object starts inactive so that the stub's Awake and OnEnable wait until the fields
		// below are set. The GameObject, not the component, is stored under the name, and a
		// repeated name replaces the earlier entry.
		gameObject.SetActive (false);
		objects [name] = gameObject;
		T component = gameObject.AddComponent<T> ();
		// The remaining arguments come in name, value pairs.
		for (int i = 0; i < fields.Length; i += 2) {
			set (component, (string)fields [i], fields [i + 1]);
		}
		return component;
	}

	private static Text text (string name) {
		GameObject gameObject = new GameObject (name);
		objects [name] = gameObject;
		return gameObject.AddComponent<Text> ();
	}

	/// <summary>
	/// This finds private and protected instance fields too. An unknown name makes GetField return
	/// null, and SetValue then throws.
	/// </summary>
	private static void set (object target, string field, object value) {
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}

	// One input line, as the README says.
	public static void run (string line) {
		// The first word names an entry in objects, the second a public member, and the rest give
		// its values.
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			if (words [0] == "back") {
				Input.keyDown = KeyCode.Escape;
				// This plays one frame with Escape down: every active GameObject gets Update. The
				// list is taken first, so an object shown during this frame is not updated in it.
				foreach (GameObject gameObject in objects.Values.OfType<GameObject> ().Where (o => o.activeSelf).ToList ()) {
					gameObject.SendMessage ("Update");
				}
				Input.keyDown = KeyCode.None;
				return;
			}
			object found = objects [words [0]];
			GameObject foundObject = found as GameObject;
			// Components come before the GameObject itself, so "Pin4 SetActive False" reaches the
			// GameObject because Pin has no SetActive.
			IEnumerable<object> targets = foundObject == null ? new[] { found } : foundObject.GetComponents<object> ().Append (found);
			string[] values = words.Skip (2).ToArray ();
			foreach (object target in targets) {
				foreach (MemberInfo member in target.GetType ().GetMember (words [1])) {
					// The first method with at least as many parameters as values runs, and
					// trailing parameters take their defaults. For example, "UIManager showPopup
					// ChoicePopup 7" calls showPopup("ChoicePopup", 7, true).
					if (member is MethodInfo method && method.GetParameters ().Length >= values.Length) {
						object[] arguments = method.GetParameters ().Select ((p, i) => i < values.Length ? convert (values [i], p.ParameterType) : p.DefaultValue).ToArray ();
						object result = method.Invoke (target, arguments);
						if (method.ReturnType != typeof(void)) {
							show (result);
						}
						return;
					}
					if (member is FieldInfo field) {
						// A bare name prints the value, and one value sets it. Setting PlayerInfo
						// Gold this way goes through the property setter and so calls
						// goldDelegate.
						if (values.Length == 0) show (field.GetValue (target)); else field.SetValue (target, convert (values [0], field.FieldType));
						return;
					}
					if (member is PropertyInfo property) {
						if (values.Length == 0) show (property.GetValue (target)); else property.SetValue (target, convert (values [0], property.PropertyType));
						return;
					}
				}
			}
			// This is also reached when a method exists but takes fewer parameters than the values
			// given.
			Console.WriteLine ("no member " + words [1]);
		} catch (Exception e) {
			// Invoke wraps whatever the called code throws, so unwrapping prints that exception's
			// own type and message.
			if (e is TargetInvocationException) {
				e = e.InnerException;
			}
			Console.WriteLine (e.GetType ().Name + ": " + e.Message);
		}
	}

	private static object convert (string value, Type type) {
		// Enums parse by member name and everything else through the invariant culture, so "0.5"
		// and "True" read the same on any machine.
		return type.IsEnum ? Enum.Parse (type, value) : Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}

	private static void show (object value) {
		// Lists print one item per line, while strings, though enumerable, print whole.
		if (value is IEnumerable list && !(value is string)) {
			foreach (object item in list) {
				Console.WriteLine (item);
			}
		} else {
			Console.WriteLine (value);
		}
	}
}

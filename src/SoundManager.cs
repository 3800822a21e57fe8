using UnityEngine;

/// <summary>
/// 효과음 재생
/// </summary>
public class SoundManager {
	#region Methods
	public static void PlaySound(AudioClip clip){
		AudioSource.PlayClipAtPoint (clip, Vector3.zero);
	}
	#endregion
}

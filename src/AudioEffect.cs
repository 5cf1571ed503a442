using UnityEngine;

/// <summary>
/// Plays one clip per value of T on the scene's AudioSource, unless muted. The mute flag is read
/// back from "SoundOn" or "MusicOn", after the enum's name, where 1 means muted, as CPauseMenu
/// saves it.
/// </summary>
public class AudioEffect<T> : MonoBehaviour
{
	public static AudioEffect<T> instance;
	public static bool isMute;

	public AudioSource source;
	public AudioClip[] clips;

	protected void Awake ()
	{
		instance = this;
		isMute = PlayerPrefs.GetInt (typeof (T).Name + "On", 0) == 1;
	}

	public static void Play (T clip)
	{
		if (isMute)
			return;
		instance.source.clip = instance.clips[System.Convert.ToInt32 (clip)];
		instance.source.Play ();
	}

	public static void Stop ()
	{
		instance.source.Stop ();
	}
}

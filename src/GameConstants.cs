using System;
using UnityEngine;

/// <summary>
/// Static game values shared across scenes.
/// </summary>
[Serializable]
public class GameConstants {
	
	[NonSerialized]
	public static int ExcavatorNo;
	
	[NonSerialized]
	public static float LevelTime;
	
	[NonSerialized]
	public static int LevelNo;
	
	public GameConstants() {
	}
	[NonSerialized]
	public static int LevelLockFrom = 1;
	
	public virtual void ResetAll() {
		// Resetting FirstTime to zero makes the main menu redo its first-run setup.
		PlayerPrefs.SetInt("FirstTime", 0);
	}
	
	public static AudioSource CreateAudioSource( AudioClip clip, GameObject gameObject ) {
		AudioSource audioSource1 = gameObject.AddComponent<AudioSource>();
		audioSource1.clip = clip;
		audioSource1.playOnAwake = false;
		audioSource1.loop = false;
		audioSource1.rolloffMode = AudioRolloffMode.Linear;
		// Returns a stopped, one-shot source with linear rolloff, left for the caller to play.
		audioSource1.Stop();
		return audioSource1;
	}
	
	public virtual void Main() {
	}
	
}

/*
 * Holds static level values shared across scenes. CreateAudioSource adds an AudioSource to the
 * given object with no auto-play, no looping and linear rolloff, and returns it. ResetAll sets
 * "FirstTime" to 0, which makes MainMenuUI.Start run its first-launch branch again.
 */
using System;
using UnityEngine;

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
		PlayerPrefs.SetInt("FirstTime", 0);
	}
	
	public static AudioSource CreateAudioSource( AudioClip clip, GameObject gameObject ) {
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.playOnAwake = false;
		audioSource.loop = false;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.Stop();
		return audioSource;
	}
	
	public virtual void Main() {
	}
	
}

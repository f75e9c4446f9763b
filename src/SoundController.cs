using System;
using UnityEngine;

/// <summary>
/// Holds the sound that the menu buttons play.
/// </summary>
[Serializable]
public class SoundController : MonoBehaviour {
	public AudioClip ButtonClip;
	
	public AudioSource ButtonAudioSource;
	
	public virtual void Awake() {
		ButtonAudioSource = GameConstants.CreateAudioSource(ButtonClip, gameObject);
	}
}

/*
 * Hides its own GameObject when hide is called.
 */
using System;
using UnityEngine;

[Serializable]
public class BlackOutControll : MonoBehaviour {
	
	public virtual void hide() {
		gameObject.SetActive(false);
	}
	
	public virtual void Main() {
	}
	
}

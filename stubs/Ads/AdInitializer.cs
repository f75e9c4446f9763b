// Stand-in for the ad service, which is not rebuilt here: it shows no ad, says so, and counts
// the requests.
using System;
using UnityEngine;

[Serializable]
public class AdInitializer : MonoBehaviour {
	public int StartButtonPressRequests;
	
	public virtual void ShowStartButtonPressAddNonStatic() {
		StartButtonPressRequests++;
		Debug.Log("AdInitializer: no ad shown");
	}
}

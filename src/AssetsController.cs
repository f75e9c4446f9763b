/*
 * Acts as a parking zone that the tractor-trailer must stay inside for a while. Entering with the
 * "TractorTralli" tag starts WaitForStop on a repeating timer, and the growing parkingScale is
 * drawn as the width of stopImageObj. Leaving the zone cancels the timer and resets the bar. When
 * the bar fills, the vehicles are placed at fixed transforms, the zone deactivates itself, a
 * blackout is shown, and the market objective is set.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetsController : MonoBehaviour {
	
	public virtual void Start() {
		parking.SetActive(false);
		LevelNo = PlayerPrefs.GetInt("LevelNo");
		stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
	}
	
	public virtual void OnTriggerEnter( Collider other ) {
		if (other.CompareTag("TractorTralli")) {
			parkingScale = 0;
			isVehicleStop = true;
			// The timer ticks every 0.05 s and adds 0.01 each tick, so it reaches 1 after about
			// 100 ticks, roughly five seconds inside the trigger.
			InvokeRepeating("WaitForStop", 0.05f, 0.05f);
		}
		
	}
	
	public virtual void WaitForStop() {
		parkingScale += 0.01f;
		if (!(parkingScale < 1)) {
			parkingScale = 0;
			parking.SetActive(false);
			isVehicleStop = false;
			CancelInvoke("WaitForStop");
			gController.TractorTralli.transform.position = TTralliPos.transform.position;
			gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;
			gController.Tralli.transform.position = TralliPos.transform.position;
			gController.Tralli.transform.rotation = TralliPos.transform.rotation;
			gameObject.SetActive(false);
			gController.BlackOut.SetActive(true);
			Invoke("AssetsLoadAnimation", 0.1f);
			if (gController.SelectedLevelInfo.assetsTransport) {
				gController.HideLastSelectedArrow();
				gController.EnableArrowWithIndex(13);
				gController.ObjectiveText.text = "Sell Your Hay Stock to the City Market";
				// Level 19 replaces the arrow and objective set just above with the hill market
				// target.
				if (LevelNo == 19) {
					gController.HideLastSelectedArrow();
					gController.EnableArrowWithIndex(15);
					gController.ObjectiveText.text = "Sell Your Hay Stock to the Hill Market";
				}
				
			}
			
		}
		
		// On the tick that completes parking, isVehicleStop has already been cleared, so the bar
		// is not redrawn.
		if (isVehicleStop) {
			parking.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
		}
		
	}
	
	public virtual void AssetsLoadAnimation() {
		gController.truckAssets.SetActive(true);
		gController.SellCityPlace.SetActive(true);
	}
	
	public virtual void OnTriggerExit( Collider other ) {
		if (other.CompareTag("TractorTralli")) {
			parking.SetActive(false);
			isVehicleStop = false;
			parkingScale = 0;
			CancelInvoke("WaitForStop");
		}
		
	}
	
	public virtual void Main() {
	}
	
	
	public GameObject stopImageObj;
	
	public GameObject parking;
	
	public bool isVehicleStop;
	
	public float parkingScale;
	
	public GamePlayController gController;
	
	public Transform TTralliPos;
	
	public Transform TralliPos;
	
	public int LevelNo;
}

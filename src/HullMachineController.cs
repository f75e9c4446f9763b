/*
 * Attaches a plough to the tractor and lowers and raises it, following the drill's flow, but
 * measures progress by distance. In plough levels, FixedUpdate adds the selected vehicle's forward
 * speed × deltaTime while the object tagged "Cultivator" reports isCultivating. The whole part of
 * that total drives the status bar against MinHullTime. Passing MinHullTime shows the complete
 * screen one second later. isHullDown becomes true only 0.8 s after lowering starts.
 */
using System;
using UnityEngine;

[Serializable]
public class HullMachineController : MonoBehaviour {
	private bool isHullAttach;
	
	public bool isHullDown;
	
	public GameObject HullMachine;
	
	public GameObject HullAttacher;
	
	public GameObject close;
	
	public GameObject open;
	
	public GameObject Machines;
	
	public GameObject hullAttachBtn;
	
	public GameObject hullUpDownBtn;
	
	public GameObject HullConnector;
	
	public GamePlayController gController;
	
	public TracterHandler TrHandler;
	
	public GameObject statusBar;
	
	public GameObject statusBarControll;
	
	public Sprite cultivatedImage;
	
	private int CurrentFarmStatus;
	
	private float TimeSpendOnTractorizing;
	
	private float MaxFarmStatus;
	
	private bool isHullGameCompleted;
	
	public Timer TimerController;
	
	public GameObject DestroyParticl;
	
	public HullMachineController() {
		// This default of 100 is the divisor until Start or FixedUpdate replaces it with the
		// level's MinHullTime.
		MaxFarmStatus = 100;
	}
	
	public virtual void Start() {
		close.SetActive(false);
		open.SetActive(false);
		isHullAttach = false;
		isHullDown = false;
		hullAttachBtn.SetActive(false);
		hullUpDownBtn.SetActive(false);
		HullConnector.SetActive(false);
		HullMachine.rigidbody.isKinematic = false;
		HullMachine.rigidbody.useGravity = true;
		statusBarControll.SetActive(false);
		Invoke("HullTankReset", 0.5f);
		// The destroy particle is optional, so every use of it is guarded by a null check.
		if (DestroyParticl != null) {
			DestroyParticl.SetActive(false);
		}
		
		gController.SelectedLevelInfo.Field.SetActive(false);
		// Only plough levels show the field and enable truck drive mode; their bar starts at zero
		// width.
		if (gController.SelectedLevelInfo.doesHull) {
			gController.SelectedLevelInfo.Field.SetActive(true);
			gController.isTruckDriveModeEnabled = true;
			CurrentFarmStatus = 0;
			MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
			statusBar.transform.localScale = new Vector3(CurrentFarmStatus,1,1);
		}
		
	}
	
	public virtual void OnTriggerStay( Collider other ) {
		if (!(isHullAttach) && other.gameObject.CompareTag("TAttacher")) {
			hullAttachBtn.SetActive(true);
			close.SetActive(true);
			open.SetActive(false);
			if (gController.SelectedLevelInfo.doesHull) {
				statusBarControll.SetActive(true);
			}
			
		}
		
		// The particle is reparented to the raw material it touches, so it moves with that object.
		if (other.CompareTag("rawMaterial")) {
			if (DestroyParticl != null) {
				DestroyParticl.transform.parent = other.gameObject.transform;
			}
			
		}
		
	}
	
	public virtual void OnTriggerExit( Collider other ) {
		if (!(isHullAttach) && other.gameObject.CompareTag("TAttacher")) {
			hullAttachBtn.SetActive(false);
			if (gController.SelectedLevelInfo.doesHull) {
				statusBarControll.SetActive(false);
			}
			
		}
		
	}
	
	public virtual void HullAttachBtnClick() {
		if (!(isHullAttach)) {
			isHullAttach = true;
			HullMachine.transform.parent = HullAttacher.transform;
			HullMachine.transform.position = HullConnector.transform.position;
			HullMachine.transform.rotation = HullConnector.transform.rotation;
			HullAttacher.animation.Play("HullUpAnim");
			hullUpDownBtn.SetActive(true);
			HullConnector.SetActive(true);
			HullMachine.rigidbody.isKinematic = true;
			HullMachine.rigidbody.useGravity = false;
			close.SetActive(false);
			open.SetActive(true);
			if (gController.SelectedLevelInfo.doesHull) {
				if (PlayerPrefs.GetInt("LevelNo") == 1) {
					gController.ObjectiveText.text = "Now Plow Your Field";
					gController.HideLastSelectedMapPoint();
					gController.HideLastSelectedArrow();
					gController.EnableArrowWithIndex(16);
					gController.EnableMapPointWithIndex(5);
				}
				
				if (PlayerPrefs.GetInt("LevelNo") == 10) {
					gController.ObjectiveText.text = "Congratulations. You Have Acquired Another Land. Now Plow On Both Lands";
					gController.HideLastSelectedArrow();
					gController.HideLastSelectedMapPoint();
					gController.EnableArrowWithIndex(16);
					gController.EnableMapPointWithIndex(19);
				}
				
			}
			
		} else {
			isHullAttach = false;
			HullMachine.transform.parent = Machines.transform;
			hullUpDownBtn.SetActive(false);
			isHullDown = false;
			// Any raise or lower animation in progress is stopped before detaching.
			if (HullAttacher.animation.IsPlaying("HullUpAnim") || HullAttacher.animation.IsPlaying("HullDownAnim")) {
				HullAttacher.animation.Stop();
			}
			
			HullConnector.SetActive(false);
			HullMachine.rigidbody.isKinematic = false;
			HullMachine.rigidbody.useGravity = true;
			Invoke("HullTankReset", 0.5f);
			close.SetActive(true);
			open.SetActive(false);
		}
		
	}
	
	public virtual void HullTankReset() {
		HullMachine.rigidbody.isKinematic = true;
		HullMachine.rigidbody.useGravity = false;
		HullAttacher.SetActive(true);
	}
	
	public virtual void HullUpDownClick() {
		if (!(isHullDown)) {
			if (!(HullAttacher.animation.IsPlaying("HullDownAnim") || HullAttacher.animation.IsPlaying("HullUpAnim"))) {
				HullAttacher.animation.Play("HullDownAnim");
				// The cutter counts as down only after 0.8 s, once the lowering is mostly done.
				Invoke("DownCutter", 0.8f);
			}
			
		} else if (!(HullAttacher.animation.IsPlaying("HullDownAnim") || HullAttacher.animation.IsPlaying("HullUpAnim"))) {
			HullAttacher.animation.Play("HullUpAnim");
			isHullDown = false;
		}
		
	}
	
	public virtual void DownCutter() {
		isHullDown = true;
	}
	
	public virtual void FixedUpdate() {
		if (gController.SelectedLevelInfo.doesHull) {
			// This is the distance for one physics step; for example, a speed of 5 with a step of
			// 0.02 gives 0.1.
			float distance = gController.VehiclesController.getSelectedCar().GetForwardSpeed() * Time.deltaTime;
			// This lookup runs every step, so plough levels need an object with this tag that
			// carries a Cultivate component.
			GameObject cultivator = GameObject.FindGameObjectWithTag("Cultivator");
			Cultivate cultivate = cultivator.GetComponent<Cultivate>();
			if (cultivate.isCultivating) {
				// The bar uses the total from before this step, cut down to an integer; for
				// example, 12.7 shows as 12.
				CurrentFarmStatus = (int)TimeSpendOnTractorizing;
				MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
				TimeSpendOnTractorizing += distance;
				// Once past MinHullTime, completion is invoked once; cultivating on does not repeat it.
				if (!(TimeSpendOnTractorizing <= gController.SelectedLevelInfo.MinHullTime) && !isHullGameCompleted) {
					isHullGameCompleted = true;
					gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
					Invoke("HullGameCompleted", 1f);
				}
				
			}
			
			FarmStatus();
		}
		
	}
	
	public virtual void HullGameCompleted() {
		gController.ShowGameComplete();
	}
	
	/// <summary>
	/// The bar width is CurrentFarmStatus / MaxFarmStatus, for example 30 of 60 gives 0.5. At the
	/// target the width is forced to 1, and values above the target leave the bar unchanged.
	/// </summary>
	public virtual void FarmStatus() {
		if (!(CurrentFarmStatus > MaxFarmStatus)) {
			float progress = CurrentFarmStatus / MaxFarmStatus;
			if (statusBar) {
				statusBar.transform.localScale = new Vector3(progress,1,1);
			}
			
			if (!(CurrentFarmStatus < MaxFarmStatus)) {
				statusBar.transform.localScale = new Vector3(1,1,1);
			}
			
		}
		
	}
	
	public virtual void Main() {
	}
	
}

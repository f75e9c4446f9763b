/*
 * Attaches a seed drill to the tractor, lowers and raises it, and counts the crops it sows. While
 * the tractor's "TAttacher" stays in the trigger, the attach button is shown. DrillAttachBtnClick
 * either parents the drill to DrillAttacher and makes it kinematic, or detaches it and lets it
 * fall until DrillTankReset freezes it. With the drill lowered, each "DrillCrop" it touches goes
 * through DrillCropStatus, which updates the bar through FarmStatus and completes the level when
 * the count equals MinCropsToDrill.
 */
using System;
using UnityEngine;

[Serializable]
public class DrillMachineController : MonoBehaviour {
	private bool isDrillAttach;
	
	private bool isDrillDown;
	
	public GameObject DrillMachine;
	
	public GameObject DrillAttacher;
	
	public GameObject close;
	
	public GameObject open;
	
	public GameObject Machines;
	
	public GameObject drillAttachBtn;
	
	public GameObject drillUpDownBtn;
	
	public GameObject DrillConnector;
	
	public GamePlayController gController;
	
	public int CurrentFarmStatus;
	
	public float MaxFarmStatus;
	
	public GameObject statusBar;
	
	public GameObject statusControll;
	
	public int cropDrillCount;
	
	public DrillMachineController() {
		// This default of 100 is the divisor until Start or DrillCropStatus replaces it with the
		// level's MinCropsToDrill.
		MaxFarmStatus = 100;
	}
	
	public virtual void Start() {
		isDrillAttach = false;
		isDrillDown = false;
		drillAttachBtn.SetActive(false);
		drillUpDownBtn.SetActive(false);
		statusControll.SetActive(false);
		close.SetActive(false);
		open.SetActive(false);
		gController.SelectedLevelInfo.EmptyCrops.SetActive(false);
		// Only drill levels show the empty crops and the yellow progress bar, which starts at zero
		// width.
		if (gController.SelectedLevelInfo.doesDrill) {
			gController.SelectedLevelInfo.EmptyCrops.SetActive(true);
			statusBar.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,0,1);
			CurrentFarmStatus = cropDrillCount;
			MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill;
			statusBar.transform.localScale = new Vector3(0,1,1);
		}
		
		DrillConnector.SetActive(false);
		// The machine first falls under gravity; 0.5 s later DrillTankReset freezes it in place.
		DrillMachine.rigidbody.isKinematic = false;
		DrillMachine.rigidbody.useGravity = true;
		Invoke("DrillTankReset", 0.5f);
	}
	
	public virtual void OnTriggerEnter( Collider other ) {
	}
	
	public virtual void OnTriggerStay( Collider other ) {
		Debug.Log("OnTriggerStay");
		// The attach prompt appears only while the drill is unattached, so the button cannot be
		// offered twice.
		if (!(isDrillAttach) && other.gameObject.CompareTag("TAttacher")) {
			drillAttachBtn.SetActive(true);
			close.SetActive(true);
			open.SetActive(false);
			if (gController.SelectedLevelInfo.doesDrill) {
				statusControll.SetActive(true);
			}
			
		}
		
		if (other.gameObject.CompareTag("DrillCrop")) {
			// Crops count only while the drill is lowered. Destroying the collider stops the same
			// crop from triggering again, and enabling its first child shows it as sown.
			if (isDrillDown) {
				DrillCrops(other.gameObject);
				other.transform.GetChild(0).gameObject.SetActive(true);
				UnityEngine.Object.Destroy(other);
			}
			
		}
		
	}
	
	public virtual void DrillCrops( GameObject DCrop ) {
		DrillCropStatus();
	}
	
	public virtual void OnTriggerExit( Collider other ) {
		if (!(isDrillAttach) && other.gameObject.CompareTag("TAttacher")) {
			drillAttachBtn.SetActive(false);
			if (gController.SelectedLevelInfo.doesDrill) {
				statusControll.SetActive(false);
			}
			
		}
		
	}
	
	public virtual void DrillAttachBtnClick() {
		if (!(isDrillAttach)) {
			isDrillAttach = true;
			// Parenting to the attacher and snapping to the connector makes the drill follow the
			// tractor; making it kinematic keeps physics from pulling it away from the parent.
			DrillMachine.transform.parent = DrillAttacher.transform;
			DrillMachine.transform.position = DrillConnector.transform.position;
			DrillMachine.transform.rotation = DrillConnector.transform.rotation;
			DrillAttacher.animation.Play("DrillUpAnim");
			drillUpDownBtn.SetActive(true);
			DrillConnector.SetActive(true);
			DrillMachine.rigidbody.isKinematic = true;
			DrillMachine.rigidbody.useGravity = false;
			close.SetActive(false);
			open.SetActive(true);
			if (gController.SelectedLevelInfo.doesDrill) {
				// Only levels 3 and 11 change the objective and the guide arrow and map point
				// here.
				if (PlayerPrefs.GetInt("LevelNo") == 3) {
					gController.ObjectiveText.text = "Now Start Sowing Your Field";
					gController.HideLastSelectedArrow();
					gController.EnableArrowWithIndex(16);
					gController.HideLastSelectedMapPoint();
					gController.EnableMapPointWithIndex(10);
				}
				
				if (PlayerPrefs.GetInt("LevelNo") == 11) {
					gController.HideLastSelectedMapPoint();
					gController.ObjectiveText.text = "Plant Rice Seeds In Both Lands With Drill Machine";
					gController.HideLastSelectedArrow();
					gController.EnableArrowWithIndex(16);
					gController.HideLastSelectedMapPoint();
					gController.EnableMapPointWithIndex(20);
				}
				
			}
			
		} else {
			// Any raise or lower animation in progress is stopped before detaching.
			if (DrillAttacher.animation.IsPlaying("DrillUpAnim") || DrillAttacher.animation.IsPlaying("DrillDownAnim")) {
				DrillAttacher.animation.Stop();
			}
			
			isDrillAttach = false;
			DrillMachine.transform.parent = Machines.transform;
			drillUpDownBtn.SetActive(false);
			// Detaching clears the lowered flag, so the next attach starts with the drill raised.
			isDrillDown = false;
			DrillConnector.SetActive(false);
			DrillMachine.rigidbody.isKinematic = false;
			DrillMachine.rigidbody.useGravity = true;
			Invoke("DrillTankReset", 0.5f);
			close.SetActive(true);
			open.SetActive(false);
		}
		
	}
	
	private void DrillTankReset() {
		DrillMachine.rigidbody.isKinematic = true;
		DrillMachine.rigidbody.useGravity = false;
		DrillAttacher.SetActive(true);
	}
	
	public virtual void DrillUpDownClick() {
		if (!(isDrillDown)) {
			// Clicks are ignored while either animation plays, which keeps isDrillDown in step
			// with the animation.
			if (!(DrillAttacher.animation.IsPlaying("DrillDownAnim") || DrillAttacher.animation.IsPlaying("DrillUpAnim"))) {
				DrillAttacher.animation.Play("DrillDownAnim");
				// The flag is set as the lowering starts, so crops count at once, with no delay.
				isDrillDown = true;
			}
			
		} else if (!(DrillAttacher.animation.IsPlaying("DrillDownAnim") || DrillAttacher.animation.IsPlaying("DrillUpAnim"))) {
			DrillAttacher.animation.Play("DrillUpAnim");
			isDrillDown = false;
		}
		
	}
	
	public virtual void DrillCropStatus() {
		// The crop just sown is counted first, so the bar and the completion check include it.
		cropDrillCount++;
		CurrentFarmStatus = cropDrillCount;
		MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill;
		FarmStatus();
		Debug.Log("CropsCultivated " + CurrentFarmStatus + " min crops to Cultivate " + MaxFarmStatus);
		// Completion is invoked once, on the crop that reaches the target.
		if (CurrentFarmStatus == MaxFarmStatus) {
			gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
			Invoke("DrillGameCompleted", 1f);
		}
		
	}
	
	public virtual void DrillGameCompleted() {
		gController.ShowGameComplete();
	}
	
	/// <summary>
	/// The bar width is CurrentFarmStatus / MaxFarmStatus, for example 3 of 12 gives 0.25. At the
	/// target the width is forced to 1, and counts above the target leave the bar unchanged.
	/// </summary>
	public virtual void FarmStatus() {
		Debug.Log("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);
		if (!(CurrentFarmStatus > MaxFarmStatus)) {
			float progress = CurrentFarmStatus / MaxFarmStatus;
			if (statusBar) {
				statusBar.transform.localScale = new Vector3(progress,1,1);
			}
			
			if (!(CurrentFarmStatus < MaxFarmStatus)) {
				statusBar.transform.localScale = new Vector3(1,1,1);
			}
			
			Debug.Log("percentage " + progress);
		}
		
	}
	
	public virtual void Main() {
	}
	
}

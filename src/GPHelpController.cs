/*
 * Shows and hides an in-game help dialog with animations. Start opens it, then calls
 * HelpMenuappear directly, so the close button shows at once. HelpClick does nothing while the
 * menu animates; otherwise it hides the dialog or shows it again.
 */
using System;
using UnityEngine;

[Serializable]
public class GPHelpController : MonoBehaviour {
	public bool isHelpShow;
	
	public GameObject HelpMenu;
	
	public GameObject HelpBtn;
	
	public GameObject CloseBtn;
	
	public GPHelpController() {
	}
	
	public virtual void Start() {
		HelpMenuShow();
		HelpMenuappear();
	}
	
	public virtual void HelpClick() {
		if (!(HelpMenu.animation.isPlaying)) {
			if (isHelpShow) {
				isHelpShow = false;
				HelpMenu.animation.Play("DialogAnimHide");
				// The delay uses the length of the component's default clip, and HelpMenuHide
				// swaps the buttons after that time.
				Invoke("HelpMenuHide", HelpMenu.animation.clip.length);
			} else {
				HelpMenuShow();
			}
			
		}
		
	}
	
	public virtual void HelpMenuShow() {
		isHelpShow = true;
		HelpMenu.SetActive(true);
		HelpMenu.animation.Play("DialogAnimShow");
		Invoke("HelpMenuappear", HelpMenu.animation.clip.length);
	}
	
	public virtual void HelpMenuappear() {
		HelpBtn.SetActive(false);
		CloseBtn.SetActive(true);
		HelpMenu.SetActive(true);
	}
	
	public virtual void HelpMenuHide() {
		HelpMenu.SetActive(false);
		HelpBtn.SetActive(true);
		CloseBtn.SetActive(false);
	}
	
	public virtual void Main() {
	}
	
}

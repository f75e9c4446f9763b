/*
 * Runs the main menu: sound settings, the player name and scene navigation, all stored in
 * PlayerPrefs. Two keys hold sound state. "Sound" sets the global AudioListener.volume, and
 * "GameSounds" sets the volume of the audio on aListener's object and which On/Off icon shows;
 * SoundToggleClick writes both, with 0 meaning on and 1 meaning off. A name of "Player" keeps the
 * full-screen name prompt open, while any other name is greeted. PlayClick sends a message to the
 * "AdInitializer" object and then loads "LevelSelection".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MainMenuUI : MonoBehaviour {
	
	public SoundController GameSounds;
	
	public GameObject Setting;
	
	public Toggle soundToggle;
	
	public AudioListener aListener;
	
	public GameObject SOn;
	
	public GameObject SOff;
	
	public Text InputText;
	
	public Text HelloNameText;
	
	public GameObject NameField;
	
	public GameObject EnterNameFullScreen;
	
	public Text InputTextFullScreen;
	
	public GameObject loading;
	[NonSerialized]
	public static bool GetNameFlage = true;
	
	public MainMenuUI() {
	}
	
	public virtual void Start() {
		if (!(PlayerPrefs.HasKey("Sound"))) {
			PlayerPrefs.SetInt("Sound", 0);
		}
		
		loading.SetActive(false);
		Setting.SetActive(false);
		HelloNameText.gameObject.active = false;
		// On the first launch, the launch flag is set and "ShowHelp" is reset to 0.
		if (PlayerPrefs.GetInt("FirstTime") == 0) {
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetInt("ShowHelp", 0);
		}
		
		// A stored 1 means muted, so the global volume is set to 0 on entry.
		if (PlayerPrefs.GetInt("Sound") == 1) {
			AudioListener.volume = 0;
		}
		
		InitSounds();
		InitNameController();
	}
	
	public virtual void InitSounds() {
		if (PlayerPrefs.GetInt("GameSounds") == 0) {
			aListener.audio.volume = 1;
			SOn.SetActive(true);
			SOff.SetActive(false);
		} else {
			aListener.audio.volume = 0;
			SOn.SetActive(false);
			SOff.SetActive(true);
		}
		
	}
	
	public virtual void InitNameController() {
		EnterNameFullScreen.SetActive(false);
		Debug.Log("user name " + PlayerPrefs.GetString("UserName"));
		// GetString returns an empty string for a missing key, so a first run stores "Player".
		if (PlayerPrefs.GetString("UserName") == string.Empty) {
			PlayerPrefs.SetString("UserName", "Player");
			EnterNameFullScreen.SetActive(true);
		}
		
		// This check also catches the name just stored above, which opens the prompt.
		if (PlayerPrefs.GetString("UserName") == "Player") {
			EnterNameFullScreen.SetActive(true);
		} else {
			string userName = PlayerPrefs.GetString("UserName");
			HelloNameText.gameObject.active = true;
			HelloNameText.text = "Hello  " + userName;
			NameField.SetActive(false);
		}
		
	}
	
	public virtual void Cross() {
		EnterNameFullScreen.SetActive(false);
	}
	
	/// <summary>
	/// Whatever text was typed is stored, even empty text; on the next launch an empty name is
	/// replaced by "Player" and the prompt returns.
	/// </summary>
	public virtual void FullScreenNameController() {
		if (EnterNameFullScreen.activeSelf) {
			EnterNameFullScreen.SetActive(false);
		}
		
		HelloNameText.gameObject.active = true;
		HelloNameText.text = "Hello  " + InputTextFullScreen.text;
		NameField.SetActive(false);
		PlayerPrefs.SetString("UserName", InputTextFullScreen.text);
	}
	
	public virtual void NameController() {
		HelloNameText.gameObject.active = true;
		HelloNameText.text = "Hello  " + InputText.text;
		NameField.SetActive(false);
		PlayerPrefs.SetString("UserName", InputText.text);
	}
	
	public virtual void PlayClick() {
		if (Setting.activeSelf) {
			Setting.SetActive(false);
		}
		
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play();
		GameObject.Find("AdInitializer").SendMessage("ShowStartButtonPressAddNonStatic");
		Application.LoadLevel("LevelSelection");
	}
	
	public virtual void SettingClick() {
		GameSounds.ButtonAudioSource.Play();
		if (!(Setting.activeSelf)) {
			Setting.SetActive(true);
		}
		
	}
	
	public virtual void BackClick() {
		GameSounds.ButtonAudioSource.Play();
		Setting.SetActive(false);
	}
	
	public virtual void RateUS() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.farmsim.tractor");
	}
	
	public virtual void MoreApp() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
	}
	
	public virtual void Quit() {
		Application.Quit();
	}
	
	public virtual void SoundToggleClick() {
		GameSounds.ButtonAudioSource.Play();
		Debug.Log("value " + soundToggle.isOn);
		// Turning the toggle on sets the volume to 1 and both keys to 0; turning it off sets the
		// volume to 0 and both keys to 1.
		if (soundToggle.isOn) {
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("Sound", 0);
			SOff.SetActive(false);
			SOn.SetActive(true);
			PlayerPrefs.SetInt("GameSounds", 0);
		} else {
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("Sound", 1);
			SOn.SetActive(false);
			SOff.SetActive(true);
			PlayerPrefs.SetInt("GameSounds", 1);
		}
		
	}
	
	public virtual void showFullNameScreen() {
		Debug.Log("Show ful name screen from button");
		EnterNameFullScreen.SetActive(true);
	}
	
	public virtual void Main() {
	}
	
}

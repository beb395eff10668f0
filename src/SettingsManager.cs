/*
 * Keeps two PlayerPrefs settings in step with UI dropdowns: Start loads the saved joystick index
 * and audio state into them, and UpdateAudio and UpdateJoystick save each dropdown's choice back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SettingsManager : MonoBehaviour {

	public Dropdown audioDropdown;
	public Dropdown joyStickDropdown;

	// Use this for initialization
	void Start () {

		int joyStick = PlayerPrefs.GetInt("Joystick",0);
		joyStickDropdown.value = joyStick;

		//Audio
		if (PlayerPrefs.GetString("Audio","ON") == "OFF")
		{
			audioDropdown.value = 1;
		}
		if (PlayerPrefs.GetString("Audio","ON") == "ON")
		{
			audioDropdown.value = 0;
		}
		// Saving here rewrites the key from the dropdown, so a stored value other than ON or OFF
		// is replaced by whatever the dropdown already shows.
		UpdateAudio();
	}

	//Update Audio On, Off
	public void UpdateAudio(){
		if (audioDropdown.value == 1){
			PlayerPrefs.SetString("Audio","OFF");
		}
		else{
			PlayerPrefs.SetString("Audio","ON");
		}
	}

	public void UpdateJoystick(){
		// Any index other than 1 is saved as 0.
		if (joyStickDropdown.value == 1){
			PlayerPrefs.SetInt("Joystick",1);
		}
		else{
			PlayerPrefs.SetInt("Joystick",0);
		}

	}

}

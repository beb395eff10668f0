/*
 * Restores normal time scale on start and logs a message seven seconds later.
 */
using UnityEngine;

public class TimeScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Invoke("LoadLevel", 7);
	}
	
	void LoadLevel () {
		Debug.Log("New Level");
	}

	void Update () {
	}}

/*
 * On start, resets the saved stage to 1 and restores normal time speed.
 */
using UnityEngine;

public class InitLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("Stage", 1);
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

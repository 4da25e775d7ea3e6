/*
 * On start, asks GameRunningData to load the "MainMenu" scene.
 */
using UnityEngine;

public class PreLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameRunningData.m_pIns.LoadScene("MainMenu", true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

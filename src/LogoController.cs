/*
 * Stretches the logo texture over the full screen and, once the summed frame time reaches
 * m_WaitingTime, asks GameRunningData to load MainMenu. bLoading ensures that request is made only
 * once.
 */
using UnityEngine;


public class LogoController : MonoBehaviour {

	private float m_WaitingTime;
	private float currentWaitingTime;
	private bool bLoading;
	
	
	// Use this for initialization
	void Awake () {
		bLoading = false;
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
		currentWaitingTime += Time.deltaTime;
		if(currentWaitingTime >= m_WaitingTime && !bLoading){
			bLoading = true;
			GameRunningData.m_pIns.LoadScene("MainMenu", false);
		}
	}
}

/*
 * On start, loads the scene named in GameRunningData.NextScene and logs that name.
 */
using UnityEngine;

public class LoadingManager1 : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Without this guard, reading NextScene below would throw when no GameRunningData instance
        // exists yet.
        if(GameRunningData.m_pIns == null)
        {
            return;
        }
        Debug.Log(":  GameRunningData.m_pIns.NextScene  " + GameRunningData.m_pIns.NextScene);
        GameRunningData.m_pIns.LoadScene(GameRunningData.m_pIns.NextScene, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * On start, asks GameRunningData to load the "Game" scene. ShowLoading and HideLoading switch
 * LoadingGroup on and off together with all its children.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour {
    public GameObject GameUIController;
    public GameObject LoadingGroup;

	void Start ()
    {
        GameRunningData.m_pIns.LoadScene("Game", true);
	}
	
	void Update () {
	
	}

    void ShowLoading()
    {
        LoadingGroup.SetActiveRecursively(true);
    }

    void HideLoading()
    {
        LoadingGroup.SetActiveRecursively(false);
    }
}

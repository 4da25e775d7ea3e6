using UnityEngine;

/// <summary>
/// Loading overlay; after a server error the player can retry the failed call or quit the app.
/// </summary>
public class ServerLoading : MonoBehaviour {

    public GameObject RootPanel;
    public Animation ServerButtle;
    public GameObject ErrorPanel;
    public EventResult ErrorCallBack;
    public static ServerLoading instance;

	// Use this for initialization
	void Awake () {
        instance = this;
        RootPanel.SetActive(false);
        ErrorPanel.SetActive(false);
	}
	
	public void  Show  () {
	}

    public void Hidden()
    {
    }

    public void JustShow()
    {

    }

	public void ShowError(EventResult _error)
    {
	}

    void Invoke_ErrorConfirm()
    {
        UnityEngine.Debug.Log("Press Error Confirm Button");
        ErrorPanel.SetActive(false);
        Show();
        // Waits 2 seconds before Retry, which calls ErrorCallBack with an empty argument array.
        Invoke("Retry", 2);
    }

    void Retry()
    {
        Hidden();
        // ErrorCallBack must have been set, or this throws when invoked.
        ErrorCallBack(new string[0]);
    }

    void Invoke_ErrorCancel()
    {
        UnityEngine.Debug.Log("Press Error Cancel Button");
        ErrorPanel.SetActive(false);
        Application.Quit();
    }
}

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
	
	/// <summary>
	/// The overlay with its turning animation, over the screen while a server call runs.
	/// </summary>
	public void  Show  () {
        RootPanel.SetActive(true);
        ServerButtle.Play();
	}

    public void Hidden()
    {
        ServerButtle.Stop();
        RootPanel.SetActive(false);
    }

    public void JustShow()
    {

    }

	/// <summary>
	/// Replaces the overlay by the error panel; its confirm button retries with _error, its cancel
	/// button quits.
	/// </summary>
	public void ShowError(EventResult _error)
    {
        ErrorCallBack = _error;
        Hidden();
        ErrorPanel.SetActive(true);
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

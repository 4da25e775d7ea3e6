using UnityEngine;

/// <summary>
/// The three shake methods are reached only by SendMessage, using the Animation on this object.
/// </summary>
public class CameraManager : MonoBehaviour {

    public Animation Shake;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void ShakeCameraLoop(){
        // Loop keeps shaking until StopShake is called; Once plays a single pass.
        animation.wrapMode = WrapMode.Loop;
        animation.Play();
    }

    void ShakeCamera(){
        animation.wrapMode = WrapMode.Once;
        animation.Play();
    }

    void StopShake(){
        animation.Stop();
    }
}

using UnityEngine;

/// <summary>
/// Holds no state; ChangeHP ignores its value.
/// </summary>
public class HpController : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void ChangeHP (float Value) {
    }
}

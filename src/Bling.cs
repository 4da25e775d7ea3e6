using UnityEngine;

/// <summary>
/// Start, Update and BlingStart are all empty, so adding this component changes nothing.
/// </summary>
public class Bling : MonoBehaviour {
    
    
    public Bling() {
        
    }

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void BlingStart () {
    }
}

using UnityEngine;

/// <summary>
/// 怪物头顶UI进度条位置
/// </summary>
public class HP_ProgressBar_Position : MonoBehaviour {

	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

	}
    void FixedUpdate()
    {


    }
}

/*
 * On start, calls Receive_Msg on every script attached to m_ObjTarget through SendMessage.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public GameObject m_ObjTarget;

	// Use this for initialization
	void Start () 
	{
		m_ObjTarget.SendMessage ("Receive_Msg");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Component whose Start and Update hooks are empty, so it does nothing.
 */
using UnityEngine;

public class Tutorial_BattleManager : MonoBehaviour 
{

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

}

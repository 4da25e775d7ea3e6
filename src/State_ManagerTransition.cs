using UnityEngine;

/// <summary>
/// Has no members.
/// </summary>
public class State_ManagerTransition : MonoBehaviour 
{

}

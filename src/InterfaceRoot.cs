/*
 * Keeps its GameObject, and every child under it, alive across scene loads.
 */
using UnityEngine; 
public class InterfaceRoot : MonoBehaviour 
{ 
    #region unity interface
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    #endregion
}

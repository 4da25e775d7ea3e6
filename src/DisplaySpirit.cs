/*
 * Base component with a string index, an overridable empty Init hook and a method that destroys
 * its own GameObject.
 */
using UnityEngine;

public class DisplaySpirit : MonoBehaviour {

    [HideInInspector]
    public string index;

    public virtual void Init()
    {

    }
    public void DestoryIt()
    {
        Destroy(this.gameObject);
    }

}

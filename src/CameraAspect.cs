/*
 * Empty component whose only member is an explicit constructor that does nothing.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {

    public CameraAspect() {

    }
}

/*
 * Declares an empty MonoBehaviour subclass with no fields or Unity callbacks.
 */
using UnityEngine;

public class ObjectAspect : MonoBehaviour {
	public ObjectAspect() {
	}
}

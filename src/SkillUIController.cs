/*
 * Holds no fields or behaviour beyond an empty public constructor.
 */
using UnityEngine;

public class SkillUIController : MonoBehaviour {

    public SkillUIController(){

    }
}

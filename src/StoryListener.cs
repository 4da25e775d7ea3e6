/*
 * AnimationEnd hands control to LogoScene.NextScence, which starts the switch to the menu scene.
 */
using UnityEngine;

public class StoryListener : MonoBehaviour {

    void AnimationEnd()
    {
        //pass logoscene to next scene
        LogoScene.instance.NextScence();
    }
}

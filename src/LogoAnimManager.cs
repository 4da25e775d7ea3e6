/*
 * PlayLogoAnims is a coroutine that plays each clip of logoAnims in array order. It waits for each
 * clip's end time before starting the next, then hides maskBG.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class LogoAnimManager : MonoBehaviour
{
    #region property

    public SpriteAnimation logoAnims;
    public GameObject maskBG;

    #endregion

    #region unity interface

    void Awake()
    {

    }
    #endregion

    #region custom function

    IEnumerator PlayLogoAnims()
    {
        SpriteAnimationClip[] anims = logoAnims.animations;
        string name = string.Empty;
        for (int i = 0; i < anims.Length; ++i)
        {
            name = anims[i].name;
            logoAnims.Play(name);
            // The state's endTime is used as the wait in seconds before the next clip starts.
            yield return new WaitForSeconds(logoAnims.animationStates[name].endTime);
            name = string.Empty;
        }

        maskBG.SetActive(false);
    }
    #endregion
}

/*
 * While bRoll is set, each frame offsets the renderer's main texture horizontally by Time.time
 * times scrollSpeed; StopRoll and StartRoll toggle bRoll.
 */
using UnityEngine;

public class MainMenuMovement : MonoBehaviour
{
    public float scrollSpeed;
    bool bRoll;
    public MainMenuMovement()
    {
    }

    void Start()
    {
        bRoll = true;
    }

    void Update()
    {
        if (!bRoll)
            return;

        float offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(-offset, 0));

    }

    void StopRoll()
    {
        bRoll = false;
    }

    void StartRoll()
    {
        bRoll = true;
    }
}

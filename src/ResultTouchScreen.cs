/*
 * Pulses the material's alpha back and forth between 0 and 1 at Rate per second, reversing at each
 * end and starting with a fade-in.
 */
using UnityEngine;

public class ResultTouchScreen : MonoBehaviour {

    private bool TurnDown = false;
    public float Rate = 1.2f;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if(TurnDown)
        {
            // The alpha can overshoot 0 or 1 by one frame's step before it turns; at Rate 1.2, one
            // full fade takes about 0.83 seconds.
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, renderer.material.color.a - Time.deltaTime * Rate);
            if(renderer.material.color.a <= 0)
            {
                TurnDown = false;
            }
        }
        else
        {
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, renderer.material.color.a + Time.deltaTime * Rate);
            if(renderer.material.color.a >= 1)
            {
                TurnDown = true;
            }
        }
    }
}

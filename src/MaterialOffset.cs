/*
 * Scrolls the main texture sideways. Each frame the x offset drops by 0.0007 while y stays 1, so
 * after 1000 frames x is -0.7.
 */
using UnityEngine;

public class MaterialOffset : MonoBehaviour {
    public float Speed;
    float antToMoveUp;
    // Use this for initialization
    void Start () {
        antToMoveUp = 0;
    }
    
    // Update is called once per frame
    void Update()
    {
        antToMoveUp += 0.0007f;

        Vector2 v2 = new Vector2(-antToMoveUp / 1, 1);

        renderer.material.SetTextureOffset("_MainTex", v2);
    }
}

/*
 * Shows a circle sized by a range that follows the held left mouse button and, on release, hides
 * it and passes the release point to a callback. Start makes one hidden, parked copy of the
 * assigned prefab and publishes the component through instance. CreateMagicCircle then arms it,
 * and Update drives it until the button comes up.
 */
using UnityEngine;

public delegate void AfterShowCircle(Vector2 _spawnPoint);
public class MagicCircle : MonoBehaviour
{
    public static MagicCircle instance;
    public GameObject magicCircle;
    public bool isCircleShow;
    AfterShowCircle callBack;
    // Use this for initialization
    void Start()
    {
        instance = this;
        isCircleShow = false;
        magicCircle = (GameObject)Instantiate(magicCircle, Vector3.zero, Quaternion.identity);
        magicCircle.SetActive(false);
        magicCircle.transform.position = new Vector3(1000, 1000, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && isCircleShow)
        {
            Vector3 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the circle at least 20 units short of Common.FENCE_X and draws it 20 units
            // above the pointer. The callback later gets the raw pointer point without either
            // change.
            if (screenPos.x < Common.FENCE_X - 20)
                screenPos.x = Common.FENCE_X - 20;
            screenPos.y += 20;
            magicCircle.transform.position = screenPos;
        }
        else if (Input.GetMouseButtonUp(0) && isCircleShow)
        {
            magicCircle.transform.position = new Vector3(1000, 1000, 0);
            magicCircle.SetActive(false);
            isCircleShow = false;
            callBack(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }

    }

    /// <summary>
    /// 创建魔法阵 
    /// </summary>
    /// <param name="_range"></param>
    public void CreateMagicCircle(float _range, AfterShowCircle _callback)
    {
        if (!isCircleShow)
        {
            magicCircle.SetActive(true);
            // The scale is reset to one first so it equals _range instead of multiplying the
            // earlier size. A call made while a circle is shown is ignored and keeps the earlier
            // callback.
            magicCircle.transform.localScale = Vector3.one;
            magicCircle.transform.localScale *= _range;
            isCircleShow = true;
            callBack = _callback;
        }
    }
}

/*
 * Shows floating battle numbers using pooled sprite objects, with one queue per digit type. Each
 * sprite that is shown is put back at the end of its queue, so the front of the queue always holds
 * the oldest one. Start must run before Show, because Start sets the static instance and builds
 * the queues. DestoryAll destroys every sprite in the queues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleDigitManager : MonoBehaviour
{
    public GameObject[] digitSprite;
    public static BattleDigitManager instance;

    private Dictionary<DIGIT_TYPE, Queue<DigitSprite>> spritesPool;

    void Start()
    {
        instance = this;
        spritesPool = new Dictionary<DIGIT_TYPE, Queue<DigitSprite>>();

        for (int i = 0; i < digitSprite.Length; i++)
        {
            // Each digit type's value is used as an array index, so the prefab at index i belongs
            // to type i.
            spritesPool.Add((DIGIT_TYPE)i, new Queue<DigitSprite>());
        }
    }

    public void Show(DIGIT_TYPE _type, string digitText, Vector3 position, DigitAnimType type)
    {
        Queue<DigitSprite> queue = spritesPool[_type];
        DigitSprite digitSprite = null;
        // The oldest sprite is reused only if it is idle and inactive. Otherwise a new one is
        // created, so the queue grows while numbers overlap.
        if (queue.Count != 0 && queue.Peek() != null && queue.Peek().isUsing == false && !queue.Peek().gameObject.activeSelf)
        {
            digitSprite = queue.Dequeue();
            digitSprite.gameObject.transform.position = position;
        }
        else
        {
            GameObject go = Instantiate(this.digitSprite[(int)_type], position, Quaternion.identity) as GameObject;
            digitSprite = go.GetComponent<DigitSprite>();
        }
        digitSprite.Init();
        spritesPool[_type].Enqueue(digitSprite);

        digitSprite.SetText(digitText);
        digitSprite.PlayAnim(type);
    }
    public void DestoryAll()
    {
        foreach (KeyValuePair<DIGIT_TYPE, Queue<DigitSprite>> iter in spritesPool)
        {
            foreach (DigitSprite sprite in iter.Value)
            {
                sprite.gameObject.SetActive(false);
                Destroy(sprite.gameObject);                
            }
        }
    }
}

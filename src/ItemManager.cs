/*
 * Builds three vertical reels of items and scrolls them. Start fills the info lists with fixed
 * sample entries. Init instantiates one copy of the sprite prefab per entry under that reel's
 * slot, and Layout then stacks the copies in three columns; Layout depends on the item lists that
 * Init fills. Scroll1, Scroll2 and Scroll3 start coroutines that move a slot, and each reel's
 * isMove flag lets only one run go at a time.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public ItemBase sprite;
    public List<ItemInfo> info1;
    /// <summary>
    /// Only Init fills item1, item2 and item3, in the same order as the matching info list.
    /// </summary>
    private List<ItemBase> item1;
    public List<ItemInfo> info2;
    private List<ItemBase> item2;
    public List<ItemInfo> info3;
    private List<ItemBase> item3;

    public GameObject slot1;
    public GameObject slot2;
    public GameObject slot3;

    public GameObject Top1;
    public GameObject Top2;
    public GameObject Top3;
    public GameObject Bottom;

    public int ItemHight;
    private int MaxY;
    /// <summary>
    /// interval is the number of seconds between steps of IScroll2 and IScroll3.
    /// </summary>
    public float interval;
    public int times;
    /// <summary>
    /// For reel 1, speed is a distance per second; for reels 2 and 3 it is a distance per step.
    /// </summary>
    public int speed;

    /// <summary>
    /// A scroll coroutine sets its flag when it starts; a coroutine started while the flag is set
    /// ends at once.
    /// </summary>
    private bool isMove1 = false;
    private bool isMove2 = false;
    private bool isMove3 = false;

    void Start()
    {
        info1 = new List<ItemInfo>();
        item1 = new List<ItemBase>();
        info2 = new List<ItemInfo>();
        item2 = new List<ItemBase>();
        info3 = new List<ItemInfo>();
        item3 = new List<ItemBase>();

        // The sample data must go in before Init, because Init builds items only for the entries
        // present at that moment.
        JustForTest();
        Init();
        Layout();
    }

    public void Init()
    {
        foreach (ItemInfo itemInfo in info1)
        {
            ItemBase i = (ItemBase)Instantiate(sprite, Vector3.zero, Quaternion.identity);
            // Assigning transform.parent keeps the world position, so each item stays at the world
            // origin until Layout sets its local position.
            i.transform.parent = slot1.transform;
            i.InitItem(itemInfo);
            item1.Add(i);
        }
        foreach (ItemInfo itemInfo in info2)
        {
            ItemBase i = (ItemBase)Instantiate(sprite, Vector3.zero, Quaternion.identity);
            i.transform.parent = slot2.transform;
            i.InitItem(itemInfo);
            item2.Add(i);
        }
        foreach (ItemInfo itemInfo in info3)
        {
            ItemBase i = (ItemBase)Instantiate(sprite, Vector3.zero, Quaternion.identity);
            i.transform.parent = slot3.transform;
            i.InitItem(itemInfo);
            item3.Add(i);
        }
    }

    void JustForTest()
    {
        // Entries without a type keep Item_Type's zero value. Each list gets eleven entries, so
        // the three reels are the same length, as Layout requires.
        info1.Add(new ItemInfo(
                   ){
                       Num = 100000
                   });
        info1.Add( new ItemInfo(
               ){
                   Num = 100
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 500
               });
        info1.Add(new ItemInfo(
               ){
                   type = Item_Type.Gem,
                   Num = 10
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 3000
               });
        info1.Add(new ItemInfo(
               ){
                   type = Item_Type.Gem,
                   Num = 80
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 2100
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 520
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 920
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 100
               });
        info1.Add(new ItemInfo(
               ){
                   Num = 100000
               });

        info2.Add(new ItemInfo(
                   ){
                       Num = 50000
                   });
        info2.Add(new ItemInfo(
               ){
                   Num = 500
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 10
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 3000
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 80
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 2100
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 88
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 3300
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 800
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 210
               });
        info2.Add(new ItemInfo(
               ){
                   Num = 50000
               });

        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 50000
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 580
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 1110
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 3500
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 800
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 210
        });
        // Item draws no amount label for this type, only its sprite.
        info3.Add(new ItemInfo()
        {
            type = Item_Type.AK,
            Num = 1
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 3300
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 800
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 210
        });
        info3.Add(new ItemInfo()
        {
            type = Item_Type.Gem,
            Num = 50000
        });
    }

    /// <summary>
    /// Logs at error level and then starts the coroutine. A second call while reel 1 is moving
    /// starts a coroutine that stops at its guard.
    /// </summary>
    public void Scroll1()
    {
        Debug.LogError("start");
        StartCoroutine(IScroll1());
    }

    public void Scroll2()
    {
        Debug.LogError("start");
        StartCoroutine(IScroll2());
    }

    public void Scroll3()
    {
        Debug.LogError("start");
        StartCoroutine(IScroll3());
    }

    /// <summary>
    /// The loop runs to item1's count and indexes item2 and item3 with the same index, so those
    /// lists need at least as many items. Example: ItemHight 100 puts row i = 3 at y 300, in
    /// columns x -130, 0 and 130.
    /// </summary>
    public void Layout()
    {
        for (int i = 0, t = item1.Count; i < t; i++)
        {
            item1[i].transform.localPosition = new Vector2(-130, ItemHight*i);
            item2[i].transform.localPosition = new Vector2(0, ItemHight * i);
            item3[i].transform.localPosition = new Vector2(130, ItemHight * i);
        }
    }

    IEnumerator IScroll1()
    {
        if (isMove1)
        {
            yield break;
        }
        // isMove1 is never cleared because the loop below has no exit; reel 1 scrolls until its
        // coroutine or component stops.
        isMove1 = true;
        slot1.transform.position = new Vector2(0, 0);
        while (true)
        {
            // Each step moves by speed × deltaTime, so going down needs a negative speed. Example:
            // speed -600 at 60 frames per second moves 10 units per step; after 37 steps y reaches
            // -370, which is below -360, and the slot wraps to the world origin.
            slot1.transform.Translate(new Vector2(0, speed*Time.deltaTime));
            if (slot1.transform.position.y < -360)
            {
                slot1.transform.position = new Vector2(0, 0);
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    IEnumerator IScroll2()
    {
        if (isMove2)
        {
            yield break;
        }
        isMove2 = true;
        // Runs item2.Count + 50 steps, which is 61 with the sample data. With interval 0.05 that
        // takes at least about three seconds, and each step moves a fixed speed units.
        for (int i = 0; i < item2.Count + 50; i++)
        {
            slot2.transform.Translate(new Vector2(0, speed));
            // The wrap test reads Top2's world height, but the jump moves slot2 to world y 200.
            if (Top2.transform.position.y < -200)
            {
                slot2.transform.position = new Vector2(0, 200);
            }
            Debug.LogError(transform.position);
            yield return new WaitForSeconds(interval);
        }
        // Clearing the flag lets the next Scroll2 call run.
        isMove2 = false;
    }

    IEnumerator IScroll3()
    {
        if (isMove3)
        {
            yield break;
        }
        isMove3 = true;
        for (int i = 0; i < item3.Count + 50; i++)
        {
            slot3.transform.Translate(new Vector2(0, speed));
            if (Top3.transform.position.y < -200)
            {
                slot3.transform.position = new Vector2(0, 200);
            }
            Debug.LogError(transform.position);
            yield return new WaitForSeconds(interval);
        }
        isMove3 = false;
    }
}

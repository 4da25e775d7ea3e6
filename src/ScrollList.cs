/*
 * Lays out DisplaySpirit items in a column-by-column grid inside a fixed area and pages it
 * sideways one area width at a time, driven by swipes or direct calls. spirits holds visible items
 * in layout order, indexMapping maps each item's index string to its slot, and hiddenPool holds
 * items taken out of the layout. InitList must run before scrolling, and RefushChildernPosition
 * after items change. The isMove flag keeps scroll and bounce animations from overlapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollList : MonoBehaviour
{
    /// <summary>
    /// 每一排的数量
    /// </summary>
    public int row;
    /// <summary>
    /// item的宽度
    /// </summary>
    public float ItemWidth;
    /// <summary>
    /// item的高度
    /// </summary>
    public float ItemHeight;

    /// <summary>
    /// 整体的宽度
    /// </summary>
    public float width;
    /// <summary>
    /// 整体的高度
    /// </summary>
    public float height;

    public float margin_horizontal;
    public float margin_vertical;

    public float positionZ;

    /// <summary>
    /// This is how many items the area shows at once, set in Awake as whole columns times whole
    /// rows. For example, width 400 with ItemWidth 90 and margin 10 gives 4 columns, and height 200
    /// with ItemHeight 90 and margin 10 gives 2 rows, so 8.
    /// </summary>
    private int minNum = 0;

    public GameObject weaponScrollBtn_Left;
    public GameObject weaponScrollBtn_Right;

    [HideInInspector]
    public List<DisplaySpirit> spirits = new List<DisplaySpirit>();
    List<DisplaySpirit> hiddenPool = new List<DisplaySpirit>();
    /// <summary>
    /// Maps an item's index string to its position in spirits. Hidden items are not in it, so
    /// GetItem scans hiddenPool for them.
    /// </summary>
    Dictionary<string, int> indexMapping = new Dictionary<string, int>();


    /// <summary>
    /// The position captured by InitList, used as the rest position for snapping back and as the
    /// reference for the scroll limits.
    /// </summary>
    private Vector2 beganPoint;

    public bool isEnableMoving;

    public ScrollList_DragType dragType = ScrollList_DragType.horizontal;

    public float dragSpeed;
    Vector2 pointIncrement = new Vector2();

    Vector2 mousePoint;
    Vector2 endMousePoint;

    bool isTouch = false;
    bool isMove = false;
    bool enableDrag = true;

    int bounceDir = 0;

    public int Mousecount = 0;

    Vector2 lastDragSpeed;

    /// <summary>
    /// The screen-pixel rectangle of the area, which assumes the area is centred on screen. A swipe
    /// counts only if its last tracked point lies inside it.
    /// </summary>
    float Left_Border;
    float Right_Border;
    float Up_Border;
    float Down_Border;

    public float bufferDistance;

    /// <summary>
    /// Set by SetBorder: LeftScroll pages only while x is above Max_left, and RightScroll only
    /// while x is below Max_right.
    /// </summary>
    float Max_left;
    float Max_right;
    float Max_up;
    float Max_down;



    void Awake()
    {
        weaponScrollBtn_Left.SetActive(false);
        weaponScrollBtn_Right.SetActive(false);
        minNum = (int)(width / (ItemWidth + margin_horizontal)) * (int)(height / (ItemHeight + margin_vertical));
    }

    public void InitList()
    {
        beganPoint = this.transform.position;
        Left_Border = (Screen.width - width) / 2;
        Right_Border = (Screen.width + width) / 2;
        Up_Border = (Screen.height + height) / 2;
        Down_Border = (Screen.height - height) / 2;
    }

    /// <summary>
    /// Only parents the item; it is not positioned or entered in indexMapping until
    /// RefushChildernPosition runs. A null item is ignored.
    /// </summary>
    public void AddItem(DisplaySpirit _spirit)
    {
        if (_spirit != null)
        {
            spirits.Add(_spirit);
            _spirit.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    public void RemoveItem(string[] _index)
    {
        // Items are collected first and removed afterwards, because removing inside the loop would
        // shift positions that indexMapping still points to. Each name must be a visible item, or
        // the dictionary lookup throws.
        DisplaySpirit[] spirits = new DisplaySpirit[_index.Length];
        for (int i = 0; i < _index.Length; i++)
        {
            DisplaySpirit ds = this.spirits[indexMapping[_index[i]]];
            spirits[i] = ds;
            ds.DestoryIt();
        }

        for (int i = 0; i < spirits.Length; i++)
        {
            this.spirits.Remove(spirits[i]);
        }
        RefushChildernPosition();

        AfterRemove();
    }

    public void RemoveItem(DisplaySpirit _spirit)
    {
        this.spirits.Remove(_spirit);
        _spirit.DestoryIt();
        indexMapping.Remove(_spirit.index);
        RefushChildernPosition();

        AfterRemove();
    }

    public void RemoveAll()
    {
        foreach (DisplaySpirit ds in spirits)
        {
            ds.DestoryIt();
        }
        foreach (DisplaySpirit ds in hiddenPool)
        {
            ds.DestoryIt();
        }
        hiddenPool.Clear();
        indexMapping.Clear();
        spirits.Clear();
    }


    /// <summary>
    /// Visible items are found through indexMapping; otherwise hiddenPool is scanned and the last
    /// match wins. Null comes back when neither holds the name.
    /// </summary>
    public DisplaySpirit GetItem(string _index)
    {
        DisplaySpirit target = null;
        if (indexMapping.ContainsKey(_index))
        {
            target = spirits[indexMapping[_index]];
        }
        else
        {
            foreach (DisplaySpirit ds in hiddenPool)
            {
                if (ds.index == _index)
                {
                    target = ds;
                }
            }
        }
        return target;
    }


    /// <summary>
    /// Each call replaces the hidden set: every previously hidden item is shown again and appended
    /// to the end of spirits, then the named items are hidden. Calling with no names shows
    /// everything again, and slot positions are not recomputed here.
    /// </summary>
    public void HiddenItem(params string[] indexs)
    {
        if (hiddenPool.Count == 0 && indexs.Length == 0)
        {
            return;
        }
        foreach (DisplaySpirit ds in hiddenPool)
        {
            ds.gameObject.SetActive(true);
            spirits.Add(ds);
        }
        hiddenPool.Clear();
        RebuildIndexMapping();
        List<DisplaySpirit> temp = new List<DisplaySpirit>();
        for (int i = 0; i < indexs.Length; i++)
        {
            // Each name must exist, visible or hidden; otherwise GetItem returns null and this
            // line throws.
            GetItem(indexs[i]).gameObject.SetActive(false);
            hiddenPool.Add(GetItem(indexs[i]));
            temp.Add(GetItem(indexs[i]));
        }
        for (int i = 0; i < temp.Count; i++)
        {
            spirits.Remove(temp[i]);
        }
        RebuildIndexMapping();
    }

    void RebuildIndexMapping()
    {
        indexMapping.Clear();
        for (int i = 0; i < spirits.Count; i++)
        {
            indexMapping.Add(spirits[i].index, i);
        }
    }

    /// <summary>
    /// Swaps each named item into slot i; relies on indexMapping, which is updated after each
    /// swap.
    /// </summary>
    public void MoveToHead(params string[] strs)
    {
        // Example: with spirits [a, b, c], MoveToHead("c") at i 0 takes temp a, puts c in slot 0
        // and a in c's old slot 2. It then maps a to 2 and c to 0, leaving [c, b, a].
        DisplaySpirit temp = null;
        for (int i = 0; i < strs.Length; i++)
        {
            temp = spirits[i];
            spirits[i] = GetItem(strs[i]);
            spirits[indexMapping[strs[i]]] = temp;
            indexMapping[temp.index] = indexMapping[strs[i]];
            indexMapping[strs[i]] = i;
        }
        RefushChildernPosition();
    }

    public void RefushChildernPosition()
    {
        indexMapping.Clear();
        checkEnableDrag();
        SetBorder();
        int count = spirits.Count;
        for (int i = 0, j = count; i < j; i++)
        {
            indexMapping.Add(spirits[i].index, i);
            // When there are at most half as many items as fit, they use odd slots 1, 3, 5 and so
            // on to spread out. With minNum 8 and 3 items, they land in slots 1, 3 and 5.
            if (count <= minNum / 2)
            {
                spirits[i].gameObject.transform.localPosition = GetPosotion(2 * (i + 1) - 1);
            }
            else
            {
                spirits[i].gameObject.transform.localPosition = GetPosotion(i + 1);
            }
        }
    }

    /// <summary>
    /// Maps a 1-based slot to a local position, filling each column of row items from top to bottom
    /// and the columns from left to right. Each step is item size plus margin. With row 2, slots 1
    /// and 2 sit at x -0.5 steps and y +0.5 and -0.5 steps, and slots 3 and 4 at x +0.5 steps.
    /// </summary>
    Vector3 GetPosotion(int _index)
    {
        Vector3 v = new Vector3();
        if (_index % row == 0)
        {
            v = new Vector3((_index / row - 1.5f) * (ItemWidth + margin_horizontal), (1 - row) / 2f * (ItemHeight + margin_vertical), positionZ);
        }
        else
        {
            v = new Vector3((((int)(_index / (float)row) - 0.5f) * (ItemWidth + margin_horizontal)),
                ((row + 1) / 2f - _index % row) * (ItemHeight + margin_vertical), positionZ);
        }
        // With more than two columns visible, the grid shifts left half a step for each column
        // beyond two, so 4 columns sit at -1.5, -0.5, 0.5 and 1.5 steps. A one-slot area shifts
        // right by half the width instead.
        if (this.minNum > 2 * row)
        {
            v.x -= ((int)(width / (ItemWidth + margin_horizontal)) - 2) * 0.5f * (ItemWidth + margin_horizontal);
        }
        else if (minNum == 1)
        {
            v.x += width / 2;
        }
        return v;
    }

    /// <summary>
    /// Snaps back to the start x when everything fits. Otherwise it estimates the content's left
    /// and right edges and translates by any positive gap against the area edges at beganPoint.x
    /// plus or minus width/2.
    /// </summary>
    private void AfterRemove()
    {
        if (spirits.Count <= minNum)
        {
            transform.position = new Vector2(beganPoint.x, transform.position.y);
            return;
        }
        float leftPos = transform.position.x - (ItemWidth + margin_horizontal / 2f);
        float rightPos = transform.position.x + (GetPosotion(spirits.Count).x + ItemWidth / 2f);
        float deltaLeft = leftPos - (beganPoint.x - width / 2f);
        float deltaRight = (beganPoint.x + width / 2f) - rightPos;
        if (deltaLeft > 0)
        {
            transform.Translate(-deltaLeft, 0, 0);
        }
        if (deltaRight > 0)
        {
            transform.Translate(deltaRight, 0, 0);
        }
    }

    void checkEnableDrag()
    {
        // Skipped when either item size is zero, which leaves enableDrag unchanged. Otherwise
        // dragging is off whenever all items fit, and the list returns to beganPoint if moving is
        // enabled.
        if (ItemWidth != 0 && ItemHeight != 0)
        {
            int num = (int)(width / (ItemWidth + margin_horizontal)) * (int)(height / (ItemHeight + margin_vertical));
            if (spirits.Count <= num)
            {
                if (isEnableMoving)
                {
                    transform.position = beganPoint;
                }
                enableDrag = false;
            }
            else
            {
                enableDrag = true;
            }
        }
    }

    void SetBorder()
    {
        // The left limit follows the x of the last item's slot, so it moves as items are added or
        // removed. The right limit is the start position.
        Max_left = beganPoint.x - (GetPosotion(spirits.Count).x - width / 2f + ItemWidth / 2f);
        Max_right = beganPoint.x;
        Max_up = beganPoint.y - GetPosotion(row).y + ItemHeight / 2f - height / 2f;
        Max_down = beganPoint.y - (GetPosotion(1).y + ItemHeight / 2f) + height / 2f;
    }


    void Update()
    {
        if (isEnableMoving == false)
        {
            return;
        }
        if (enableDrag == false)
        {
            return;
        }
        if (isMove)
        {
            return;
        }
        // In the editor the pointer is tracked while the button is held. On release, the swipe is
        // the release point minus the last point recorded while held.
        if (Application.isEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mousePoint = Input.mousePosition;

            }
            else if (Input.GetMouseButton(0))
            {
                mousePoint = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                endMousePoint = Input.mousePosition;
                lastDragSpeed = endMousePoint - mousePoint;
                {
                    if (mousePoint.x > Left_Border && mousePoint.x < Right_Border && mousePoint.y < Up_Border && mousePoint.y > Down_Border)
                    {
                        // A horizontal move beyond 2 pixels decides the direction: positive x
                        // pages right and negative x pages left. Smaller moves are ignored.
                        if (lastDragSpeed.x > 2)
                            RightScroll();
                        else if (lastDragSpeed.x < -2)
                            LeftScroll();
                    }

                }
            }
        }
        else
        {

            // On devices the swipe is the deltaPosition of the last Moved touch frame, cleared
            // once the touch ends.
            if (Input.touches.Length > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    mousePoint = Input.GetTouch(0).position;
                    pointIncrement = Input.GetTouch(0).deltaPosition;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    lastDragSpeed = pointIncrement;
                    pointIncrement = Vector2.zero;
                    {
                        if (mousePoint.x > Left_Border && mousePoint.x < Right_Border && mousePoint.y < Up_Border && mousePoint.y > Down_Border)
                        {
                            if (lastDragSpeed.x > 2)
                                RightScroll();
                            else if (lastDragSpeed.x < -2)
                                LeftScroll();
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// 用途是检测向右滚动是否已经达到极限，主要用来隐藏箭头提示按钮
    /// </summary>
    void HideScrollBtnReal()
    {
        if (transform.localPosition.x > 0)
        {
            weaponScrollBtn_Left.SetActive(false);
        }

        //向左滚动隐藏按钮
        int column = (int)(width / (ItemWidth + margin_horizontal));
        // Sets the page size for the right-arrow check, where two columns count as four items,
        // after the left arrow is hidden once local x is above 0. With width 400, column 4 and 10
        // items, the count is 2, so the right arrow hides at local x of -600 or below.
        if (column == 2)
        {
            column *= 2;
        }
        else if (column == 1)
        {
            column = 1;
        }
        if (transform.localPosition.x <= (-width * ((spirits.Count % column != 0) ? spirits.Count / column : spirits.Count / column - 1) + width / 2))
            weaponScrollBtn_Right.SetActive(false);
        else
            weaponScrollBtn_Right.SetActive(true);
    }

    /// <summary>
    /// 列表向左滚动
    /// </summary>
    public void LeftScroll()
    {
        if (isMove)
        {
            return;
        }
        // The select sound plays even at a limit. Past Max_left the list plays the bounce and
        // hides the right arrow instead of paging.
        SoundController.m_pIns.PlaySoundByName("Select");
        if (transform.position.x > Max_left)
        {
            weaponScrollBtn_Left.SetActive(true);
            StartCoroutine(ScrollAni(-1));
        }
        else
        {
            weaponScrollBtn_Right.SetActive(false);
            StartCoroutine(ScrollShakeAni(-1));
        }
    }

    /// <summary>
    /// 列表向右滚动
    /// </summary>
    public void RightScroll()
    {
        if (isMove)
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Select");
        if (transform.position.x < Max_right)
        {
            weaponScrollBtn_Right.SetActive(true);
            StartCoroutine(ScrollAni(+1));
        }
        else
        {
            weaponScrollBtn_Left.SetActive(false);
            StartCoroutine(ScrollShakeAni(+1));
        }
    }

    IEnumerator ScrollAni(int _dir)
    {
        isMove = true;
        float distance = width;
        // Each 0.01 s step moves width*dragSpeed*0.01 until the remaining distance goes negative,
        // then steps back by the overshoot so the total is exactly width. With width 400 and
        // dragSpeed 30, it moves 120 four times to 480 and back 80 to 400. dragSpeed must be
        // positive for the loop to end.
        while (distance >= 0)
        {
            transform.Translate(_dir * width * dragSpeed * 0.01f, 0, 0);
            distance -= width * dragSpeed * 0.01f;
            yield return new WaitForSeconds(0.01f);
        }
        transform.Translate(_dir * distance, 0, 0);
        isMove = false;
        HideScrollBtnReal();
    }

    IEnumerator ScrollShakeAni(int _dir)
    {
        isMove = true;
        int count = 0;
        // Steps 0 to 9 move 10 down to 1 units in _dir, 55 in all. Step 10 pauses, and steps 11 to
        // 20 move 1 up to 10 units back, so the list ends where it began.
        while (count <= 20)
        {
            if (count < 10)
            {
                transform.Translate((10 - count) * _dir * 1, 0, 0);
            }
            else if (count > 10)
            {
                transform.Translate((count - 10) * _dir * -1, 0, 0);
            }
            count++;
            yield return new WaitForSeconds(0.01f);
        }
        isMove = false;
    }



    /// <summary>
    /// 显示左右滚动的小按钮
    /// </summary>
    public void ShowWeaponScrollBtn()
    {
        weaponScrollBtn_Left.SetActive(true);
        weaponScrollBtn_Right.SetActive(true);
        HideScrollBtnReal();
    }

    /// <summary>
    /// 隐藏左右滚动的小按钮
    /// </summary>
    public void HideWeaponScrollBtn()
    {
        weaponScrollBtn_Left.SetActive(false);
        weaponScrollBtn_Right.SetActive(false);
    }

    /// <summary>
    /// 显示向右滚动符号
    /// </summary>
    public void ShowRightScrollBtn()
    {
        weaponScrollBtn_Right.SetActive(true);
    }

    public void MovingOnePos()
    {
        weaponScrollBtn_Left.transform.localPosition = new Vector3(weaponScrollBtn_Left.transform.localPosition.x, 1000, weaponScrollBtn_Left.transform.localPosition.z);
        weaponScrollBtn_Right.transform.localPosition = new Vector3(weaponScrollBtn_Right.transform.localPosition.x, 1000, weaponScrollBtn_Right.transform.localPosition.z);
    }

    public void RestoreMovingPos()
    {
        weaponScrollBtn_Left.transform.localPosition = new Vector3(weaponScrollBtn_Left.transform.localPosition.x, -35, weaponScrollBtn_Left.transform.localPosition.z);
        weaponScrollBtn_Right.transform.localPosition = new Vector3(weaponScrollBtn_Right.transform.localPosition.x, -35, weaponScrollBtn_Right.transform.localPosition.z);
    }

    public void SettingScrolListStop()
    {
        // checkEnableDrag, run by RefushChildernPosition, sets this flag again, so a later refresh
        // can undo the stop.
        enableDrag = false;
    }

    public void RestoreScrollistMoving()
    {
        enableDrag = true;
    }
}

/*
 * Drives the horizontal character carousel in the shop. At rest only three entries of
 * characterLists are active: the previous, current and next around curDisplayIndex, with
 * wrap-around. They sit at x = -300, 0 and +300 with scales 0.5, 0.7 and 0.5. Update turns mouse
 * drags into per-frame x movements that shift and rescale these entries, and on release MovingOver
 * moves to a new index if the current character has travelled far enough, then rebuilds the layout
 * and pushes the index to CharacterShop_View and ManualSelectCharacters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 角色滑动控制器
/// 规则：主角色居中且所有交互对象只能是角色库中的前后3个角色
/// 滑动：设定鼠标初始位置，经过检测器，判断滑动位置中心的所属范围得出当前角色下标，初始化状态
/// 滑动效果实现：通过移动非中心角色，初始化该角色状态
/// ATTENTION：当前角色的动态图片层级不能被修改
/// </summary>
public class Character_Slider : MonoBehaviour {

	public static Character_Slider instance;

	/// <summary>
	/// 角色库
	/// </summary>
	public List<GameObject> characterLists;

	/// <summary>
	/// Indexed in parallel with characterLists, so the same index selects both a character's object
	/// and its animator.
	/// </summary>
	public List<CharacterAnim> anim_Characters;

	/// <summary>
	/// 当前表现的角色列表
	/// </summary>
	private List<GameObject> movingList;

	/// <summary>
	/// 初始位置
	/// </summary>
	private Vector3 initialPos;

	/// <summary>
	/// 终止位置
	/// </summary>
	private Vector3 movingPos;

	/// <summary>
	/// 实际移动值
	/// </summary>
	private float realMovingDistance;

	/// <summary>
	/// 当前显示下标
	/// </summary>
	private int curDisplayIndex;

	/// <summary>
	/// 活动图和活动界面的父层级
	/// </summary>
	public GameObject info_Parent;

	/// <summary>
	/// 移动是否停止
	/// </summary>
	private bool IsMovingOver = true;

	/// <summary>
	/// 角色默认最小大小(与上一个角色缩放大小相同)
	/// </summary>
	private Vector3 originScale;

	/// <summary>
	/// 角色默认最大大小(与下一个角色缩放大小相同)
	/// </summary>
	private Vector3 maxScale;

	void Awake()
	{
		instance = this;
		movingList = new List<GameObject> ();

		IsMovingOver = true;

		// Side characters rest at originScale and the centre one at maxScale; SetScaleChange
		// interpolates between the two during a drag.
		originScale = new Vector3 (0.5f, 0.5f, 1.0f);
		maxScale = new Vector3 (0.7f, 0.7f, 1.0f);
	}

	/// <summary>
	/// 当前位置到原点
	/// </summary>
	private float curItemX;

    /// <summary>
    /// 升级窗口状态，位置恢复状态
    /// </summary>
	private bool isUpgradeGoing = false;

    /// <summary>
    /// 上层主页面的角色窗口是否被激活
    /// </summary>
    private bool isCurrentPanelActivce;

	void Start () {
	}

	/// <summary>
	/// 进入角色界面调用
	/// </summary>
	public void EnterCharacterShop()
	{
		// The carousel opens on the equipped character.
		curDisplayIndex = GameRunningData.m_pIns.userInfo.character;
		IsMovingOver = true;
        EquipWeapon();
		ResetAllocationLibrary ();
	}

    /// <summary>
    /// 测试装备武器
    /// </summary>
    private void EquipWeapon()
    {
        Package t_package = GameRunningData.m_pIns.package;
        // Uses weapons[2] when nothing is equipped; otherwise the first entry of currentEquips is
        // shown on every character.
        Weapon t_weapon = t_package.weapons[2];
        //优先装备已购买
        if (t_package.currentEquips.Count > 0)
        {
            t_weapon = t_package.weapons[t_package.currentEquips[0]];
        }
        foreach (CharacterAnim _item in anim_Characters)
        {
            _item.ChangeWeapon(t_weapon);
        }
    }

	/// <summary>
	/// 重置整个位置库
	/// </summary>
	private void ResetAllocationLibrary()
	{
		// Drops any extra entries AdvancePlayer added during a drag, then keeps only the three
		// slots around curDisplayIndex. For example, with 5 characters and index 0 the kept slots
		// are 4, 0 and 1, and 2 and 3 are hidden.
		movingList.Clear ();
		for (int i = 0; i < characterLists.Count; i++) {//隐藏不需要移动的对象
			//当前可操作的角色为前后一帧
			if(i == GetNeedIndex(curDisplayIndex - 1) || i == GetNeedIndex(curDisplayIndex)
			   || i == GetNeedIndex(curDisplayIndex + 1))
            {
                movingList.Add(characterLists[i]);
                characterLists[i].SetActive(true);
                if(i == GetNeedIndex(curDisplayIndex - 1))
                {
                    characterLists[i].transform.localPosition = new Vector3(lastItemX, characterEndPosY, 0);
                    characterLists[i].transform.localScale = originScale;

                    anim_Characters[GetNeedIndex(curDisplayIndex - 1)].StopDefaultAnim();
                }
                if(i == GetNeedIndex(curDisplayIndex))
                {
                    characterLists[i].transform.localPosition = new Vector3(curItemX, characterEndPosY, 0);
                    characterLists[i].transform.localScale = maxScale;

                    anim_Characters[GetNeedIndex(curDisplayIndex)].PlayDefaultAnim();
                }
                if(i == GetNeedIndex(curDisplayIndex + 1))
                {
                    characterLists[i].transform.localPosition = new Vector3(nextItemX, characterEndPosY, 0);
                    characterLists[i].transform.localScale = originScale;

                    anim_Characters[GetNeedIndex(curDisplayIndex + 1)].StopDefaultAnim();
                }
            }else {
				characterLists[i].SetActive(false);
			}
		}
		// Every rebuild also refreshes the shop panel and the selection frame for the current
		// index.
		CharacterShop_View.instance.Update_CharacterAttributes (curDisplayIndex);
        ManualSelectCharacters.instance.UpdateSelectedFrame(curDisplayIndex);
    }

	/// <summary>
	/// 取正确位置列表编号
	/// </summary>
	/// <returns>The needed index.</returns>
	/// <param name="_index">Index.</param>
	private int GetNeedIndex(int _index)
	{
		// In C#, % keeps the sign of the left operand, so negative results are shifted up. With 5
		// characters, -1 % 5 = -1 becomes 4, and 6 becomes 1. An empty list throws
		// DivideByZeroException.
		_index %= characterLists.Count;
		if(_index < 0)
		{
			_index = _index + characterLists.Count;
		}
		return _index;
	}

    /// <summary>
    /// 设定是否可以升级
    /// </summary>
    /// <param name="_ok"></param>
	public void SetUpgradeGoing(bool _ok)
	{
		isUpgradeGoing = _ok;
	}

    /// <summary>
    /// 设定当前界面是否被激活
    /// </summary>
    /// <param name="_ok"></param>
    public void SetCurPanelActive(bool _ok)
    {
        isCurrentPanelActivce = _ok;
    }

    /// <summary>
    /// 设定教学是否结束
    /// </summary>
    /// <param name="_ok"></param>
    public void SetCharacterTutorialOver(bool _ok)
    {
        isTutorialOver = _ok;
    }


    /// <summary>
    /// 上一个、下一个角色横向坐标
    /// </summary>
    float lastItemX = -300;
    float nextItemX = +300;
    /// <summary>
    /// 横向间隔
    /// </summary>
    float itemInterval = 300;

    /// <summary>
    /// 横向偏移
    /// </summary>
    float itemOffset = 140;

    /// <summary>
    /// 角色固有Y坐标
    /// </summary>
    float characterEndPosY = 30;

    /// <summary>
    /// 检测鼠标运动
    /// </summary>
	void Update () {

        // No drag is handled while the upgrade panel is open, while the character panel is
        // inactive, or until the tutorial is over.
        if (isUpgradeGoing || !isCurrentPanelActivce||!isTutorialOver)
        {
            return;
        }

		if (Input.GetMouseButtonDown (0)) {//初始化动作
			
			// The press point is stored in world space; its y value then decides whether the
			// gesture counts as a carousel drag.
			initialPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		// A press above y = 170 leaves the carousel at rest, and the layout is rebuilt every frame
		// until a lower press replaces initialPos.
		if (initialPos.y > 170) {
			ResetAllocationLibrary();
			return;
		}

		if (Input.GetMouseButton(0) || Input.touchCount > 0) {

			movingPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// initialPos is overwritten after each move, so this is the movement since the
			// previous frame, not since the press.
			realMovingDistance = movingPos.x - initialPos.x;
			
			MovingCharacter(realMovingDistance);

			initialPos = movingPos;
		} else {//恢复行为：
			// This branch runs every frame the button is up, but MovingOver returns at once unless
			// a non-zero move has happened since the last snap.
			MovingOver();
		}
	}

	/// <summary>
	/// 移动角色
	/// </summary>
	/// <param name="_distance">Distance.</param>
	private void MovingCharacter(float _distance)
	{
		// The character two slots away is brought in before the bound check, so it is already
		// placed when it slides into view.
		AdvancePlayer (_distance);

		//滑动控制
		float t_posCurX = characterLists [GetNeedIndex (curDisplayIndex)].transform.localPosition.x;
		// Stops when the current character already sits at a side slot and the drag pushes further
		// out, so one gesture moves it at most one slot.
		if ( (t_posCurX <= lastItemX && _distance < 0) || (t_posCurX >= nextItemX && _distance > 0) ) {
			return;
		}
		//批处理，移动
		for(int i = 0; i < movingList.Count; i ++)
		{
			movingList[i].transform.Translate(_distance, 0, 0);
		}

		SetScaleChange (_distance);
        if(_distance != 0)
		    IsMovingOver = false;
	}

	/// <summary>
	/// 各角色运动的变化
	/// 2角色活动图层上升
	/// 2角色活动图层下降
	/// </summary>
	/// <param name="_distance">Distance.</param>
	private void AdvancePlayer(float _distance)
    {
		GameObject t_playerBefore = characterLists [GetNeedIndex (curDisplayIndex - 2)];
		GameObject t_playerAfter = characterLists [GetNeedIndex (curDisplayIndex + 2)];
		// Dragging right places index-2 one interval to the left of the left neighbour; dragging
		// left places index+2 one interval to the right of the right neighbour. For example, a
		// left neighbour at -250 puts it at -550. The Contains check stops a short list from
		// moving an entry again when index±2 is a neighbour already shown.
		if (_distance > 0 && !movingList.Contains (t_playerBefore)) {
			movingList.Add(t_playerBefore);
			t_playerBefore.SetActive(true);
			t_playerBefore.transform.localPosition = new Vector3((characterLists[GetNeedIndex(curDisplayIndex - 1)].transform.localPosition.x - itemInterval),
			                                                           characterEndPosY, 0);
		}else if (_distance < 0 && !movingList.Contains(t_playerAfter)) {
			movingList.Add(t_playerAfter);
			t_playerAfter.SetActive(true);
			t_playerAfter.transform.localPosition = new Vector3((characterLists[GetNeedIndex(curDisplayIndex + 1)].transform.localPosition.x + itemInterval),
			                                                          characterEndPosY,0);
		}
	}

	/// <summary>
	/// 滚动动作完成
	/// 做长距离 滑动动作（超过1/2切换角色）
	/// 和短距离 回归动作
	/// </summary>
    private bool isTutorialOver = true;
	private void MovingOver()
	{
		if (IsMovingOver)
			return;

        IsMovingOver = true;

		//滑动动作控制
        if (initialPos.y <= 170)
        {
		    float t_curItemX = characterLists[GetNeedIndex(curDisplayIndex)].transform.localPosition.x;
		    // Moves to the next character once the current one is at or left of -300 + 140 = -160,
		    // and to the previous one at or right of +160. For example, a release at -200 advances
		    // by one, while a release at -100 stays put.
		    if (t_curItemX <= lastItemX + itemOffset) {//前移动
			    curDisplayIndex = GetNeedIndex(curDisplayIndex + 1);
		    }else if (t_curItemX >= nextItemX - itemOffset) {//后移动
			    curDisplayIndex = GetNeedIndex(curDisplayIndex - 1);
		    }
        }
		// The layout is always rebuilt here, so a short drag springs back to the rest layout.
		ResetAllocationLibrary ();
	}

	/// <summary>
	/// 设置运动中比例间的缩放变化
	/// </summary>
	/// <param name="_distance">Distance.</param>
	private void SetScaleChange(float _distance)
	{
		curX = characterLists[GetNeedIndex(curDisplayIndex)].transform.localPosition.x;
		curLeftX = characterLists[GetNeedIndex(curDisplayIndex - 1)].transform.localPosition.x;
		curRightX = characterLists[GetNeedIndex(curDisplayIndex + 1)].transform.localPosition.x;
		// The centre character shrinks linearly from 0.7 at x = 0 to 0.5 at ±300. For example, at
		// x = 150 its scale is 0.7 - 150/300 × 0.2 = 0.6. lastX skips the work when the position
		// has not changed.
		if (curX != curItemX && curX >= lastItemX && curX <= nextItemX && lastX != curX) {//对主角色
			if(_distance > 0)
			{
				if(curX > curItemX)
				{
					varScale_Mid = maxScale.x - (curX - curItemX) / (nextItemX - curItemX) * (maxScale.x - originScale.x);
				}else{
					varScale_Mid = originScale.x + (curX - lastItemX) / (curItemX - lastItemX) * (maxScale.x - originScale.x);
				}
			}else if(_distance < 0)
			{
				if(curX < curItemX)
				{
					varScale_Mid = maxScale.x - (curItemX - curX) / (curItemX - lastItemX) * (maxScale.x - originScale.x);
				}else{
					varScale_Mid = originScale.x + (nextItemX - curX) / (nextItemX - curItemX) * (maxScale.x - originScale.x);
				}
			}
			// Clamped to [0.5, 0.7], so overshooting past a slot never scales beyond the rest
			// sizes.
			varScale_Mid = varScale_Mid <= originScale.x ? originScale.x : varScale_Mid;
			varScale_Mid = varScale_Mid >= maxScale.x ? maxScale.x : varScale_Mid;
			characterLists[GetNeedIndex(curDisplayIndex)].transform.localScale = new Vector3(varScale_Mid, varScale_Mid, 1);
			lastX = curX;
		}
		// The left neighbour scales by the same ratio, from 0.5 at -300 up to 0.7 at 0, but only
		// while it lies in (-300, 0]. For example, at -150 its scale is 0.6.
		if (curLeftX > lastItemX && curLeftX <= curItemX && curLeftX != lastLeftX) {//对左属角色
			if(_distance > 0)
			{
				varScale_Left = originScale.x + (curLeftX - lastItemX) / (curItemX - lastItemX) * (maxScale.x - originScale.x);
			}else if(_distance < 0)
			{
				varScale_Left = maxScale.x - (curItemX - curLeftX) / (curItemX - lastItemX) * (maxScale.x - originScale.x);
			}
			varScale_Left = varScale_Left >= maxScale.x ? maxScale.x : varScale_Left;

			varScale_Left = varScale_Left <= originScale.x ? originScale.x : varScale_Left;
			characterLists[GetNeedIndex(curDisplayIndex - 1)].transform.localScale = new Vector3(varScale_Left, varScale_Left, 1);
			lastLeftX = curLeftX;
		}
		// The right neighbour mirrors this over [0, +300): 0.7 at 0, falling to 0.5 at 300.
		if (curRightX < nextItemX && curRightX >= curItemX && lastRigthX != curRightX) {//对右属角色
			if(_distance < 0)
			{
				varScale_Right = originScale.x + (nextItemX - curRightX) / (nextItemX - curItemX) * (maxScale.x - originScale.x);
			}else if(_distance > 0)
			{
				varScale_Right = maxScale.x - (curRightX - curItemX) / (nextItemX - curItemX) * (maxScale.x - originScale.x);
			}
			varScale_Right = varScale_Right >= maxScale.x ? maxScale.x : varScale_Right;
			varScale_Right = varScale_Right <= originScale.x ? originScale.x : varScale_Right;
			characterLists[GetNeedIndex(curDisplayIndex + 1)].transform.localScale = new Vector3(varScale_Right, varScale_Right, 1);
			lastRigthX = curRightX;
		}
	}

	float varScale_Left;
	float varScale_Mid;
	float varScale_Right;

	/// <summary>
	/// 设定当前角色下标
	/// </summary>
	/// <param name="_bagid">Bagid.</param>
	public void SetCharacterIndex(int _bagid)
	{
		// The index is stored as given; GetNeedIndex wraps it wherever characterLists is indexed.
		curDisplayIndex = _bagid;
		ResetAllocationLibrary ();
	}

	float curX;
	float lastX;
	float curLeftX;
	float lastLeftX;
	float curRightX;
	float lastRigthX;

	/// <summary>
	/// 激活当前升级图层
	/// </summary>
	public void DisactiveAllCharacters()
	{
		// Hides every character and raises the info panel to z = -50 while the upgrade panel is
		// shown. RestoreLayer_Characters returns the panel to -290 and reactivates the three
		// slots.
		foreach (GameObject item in characterLists) {
			item.SetActive(false);
		}
		info_Parent.transform.localPosition = new Vector3 (info_Parent.transform.localPosition.x, info_Parent.transform.localPosition.y,
		                                                  -50f);
	}

	/// <summary>
	/// 回到角色界面
	/// </summary>
	public void RestoreLayer_Characters()
	{
		info_Parent.transform.localPosition = new Vector3 (info_Parent.transform.localPosition.x, info_Parent.transform.localPosition.y,
		                                                  -290f);
		ResetAllocationLibrary ();
	}

	/// <summary>
	/// 设定信息面板的层次
	/// </summary>
	public void SettingInfosLayer()
	{
		// Uses the same depth as DisactiveAllCharacters but leaves the characters visible.
		// ResetInfosLayer returns the panel to -290 without rebuilding.
		info_Parent.transform.localPosition = new Vector3 (info_Parent.transform.localPosition.x, info_Parent.transform.localPosition.y,
		                                                  -50f);
	}

	/// <summary>
	/// 恢复信息面板的层次
	/// </summary>
	public void ResetInfosLayer()
	{
		info_Parent.transform.localPosition = new Vector3 (info_Parent.transform.localPosition.x, info_Parent.transform.localPosition.y,
		                                                  -290f);
	}
}

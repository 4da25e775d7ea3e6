/*
 * Runs the chapter-select screen, which slides a strip of four area panels sideways and shows
 * which chapters are unlocked. Awake records the singleton, picks the starting area from the
 * player's chapter progress and places a simple map prefab under each map holder. Start puts the
 * progress marker on the current chapter and adds activity markers. Update turns a horizontal drag
 * into Invoke_NextArea or Invoke_LastArea, which change curSelectArea and set isChapterMoving and
 * direction; later frames slide obj_Area until it reaches the new area, then snap it there. The
 * map and animation helpers all act on curSelectArea, so call them after it has settled.
 */
using UnityEngine;



using System.Collections;

using System;

using System.Collections.Generic;



public class UIMenu_SelectChapter : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so the instance that woke last is the one other scripts reach.
    /// </summary>
    public static UIMenu_SelectChapter singleton;

    /// <summary>
    /// True from Invoke_NextArea or Invoke_LastArea until Update snaps the strip into place; while
    /// true, drags are ignored and no new area change starts.
    /// </summary>
    [System.NonSerialized]
    public bool isChapterMoving = false;
    [System.NonSerialized]
    public bool isChapterState = false;

    /// <summary>
    /// Set to Vector3.left when going to a higher area and Vector3.right when going back; Update
    /// compares against these exact values to choose its stop test.
    /// </summary>
    private Vector3 direction = new Vector3();
    private float newX = 0;
    /// <summary>
    /// X where the current press started; -1000 marks "no press yet", so a finger still held after
    /// a slide cannot trigger another until the next button down or up.
    /// </summary>
    private float mousePreX = 0;
    private float mouseCurX = 0;
    private float mouseMaxY = 0;
    private float mouseMinY = 0;

    public int moveSpeed = 3000;
    private int maxAreaCounts = 4;		 
    /// <summary>
    /// Spacing between area panels on the strip: area index n sits at strip x = -n * 800, so Area3
    /// (index 2) is at -1600.
    /// </summary>
    private int distance = 800;

    public GameObject obj_Area;     
    public List<GameObject> areas;
	public int maxChapterCounts = 19;	                      //总共Chapter数量
    public List<GameObject> obj_Chapters;
    public List<GameObject> area_Chapter_UnlockObj;
    public List<GameObject> area_Chapter_LockedObj;
    public SpriteText text_Area;   
 
    public GameObject btn_Right; 
    public GameObject btn_Left;
    public GameObject obj_StageProgress;          //进度游标
    
	[System.NonSerialized]
	public Area lastSelectArea;
	[System.NonSerialized]
	public Area curSelectArea;

    public List<GameObject> maps;
    public List<GameObject> pre_SimpleMap;

    public GameObject activityPrefab;
	/// <summary>
	/// Smallest horizontal drag in pixels that counts as a swipe.
	/// </summary>
	private float mouseInterval = 50f;

    public Animation anim_Area_1;
    public Animation anim_Area_2;
    public Animation anim_Area_3;
    public Animation anim_Area_4;
    public Animation anim_Zombie;

    void Awake()
    {
        UIMenu_SelectChapter.singleton = this;

        this.ConfirmCurArea();

        // Each prefab goes under the maps holder with the same index, with its own local offset
        // and depth.
        GameObject go = GameObject.Instantiate(pre_SimpleMap[0]) as GameObject;
        go.transform.parent = maps[0].transform;
        go.transform.localPosition = new Vector3(0,0,10);

        go = GameObject.Instantiate(pre_SimpleMap[1]) as GameObject;
        go.transform.parent = maps[1].transform;
        go.transform.localPosition = new Vector3(-2.3f,0,8);

        go = GameObject.Instantiate(pre_SimpleMap[2]) as GameObject;
        go.transform.parent = maps[2].transform;
        go.transform.localPosition = new Vector3(-2f,0,7);

        go = GameObject.Instantiate(pre_SimpleMap[3]) as GameObject;
        go.transform.parent = maps[3].transform;
        go.transform.localPosition = new Vector3(0,0,6);
    }

    void Start()
    {
		// chapterProgress is treated as the 1-based number of the current chapter, so the marker
		// goes on obj_Chapters[progress - 1]; past the last chapter the marker is hidden with zero
		// scale.
		if (GameRunningData.m_pIns.userInfo.chapterProgress <= obj_Chapters.Count) {
			obj_StageProgress.transform.localScale = Vector3.one;
			obj_StageProgress.transform.parent = obj_Chapters [GameRunningData.m_pIns.userInfo.chapterProgress - 1].transform;
			obj_StageProgress.transform.localPosition = new Vector3 (0, 85, -2);
			obj_StageProgress.animation.wrapMode = WrapMode.PingPong;
		} else {
			obj_StageProgress.transform.localScale = Vector3.zero;
		}

        //最近活动场景布置
        DateTime curTime = System.DateTime.Now;

        for (int i = 1; i <= maxChapterCounts; i++)
        {
            // Chapters whose EndTime has been reached get no activity marker; a chapter whose
            // BeginTime is still ahead gets one.
            if (GameRunningData.m_pIns.chapterConfig.ContainsKey(i))
            {
                DateTime beginTime = Convert.ToDateTime(GameRunningData.m_pIns.chapterConfig[i].BeginTime);
                DateTime endTime = Convert.ToDateTime(GameRunningData.m_pIns.chapterConfig[i].EndTime);

                if (curTime.CompareTo(endTime) >= 0)
                    continue;

                UIMenu_ChapterActivity activity = ((GameObject)GameObject.Instantiate(activityPrefab, new Vector3(0,0,0),Quaternion.identity)).GetComponent<UIMenu_ChapterActivity>();

                activity.transform.parent = obj_Chapters[i - 1].transform;
                activity.transform.localPosition = new Vector3(0,0,-1);

                activity.Init(i);
            }
        }
        
        // Integer division gives the vertical band that accepts drags; with a height of 700 it is
        // 100 to 600.
        mouseMaxY = Screen.height - Screen.height / 7;
        mouseMinY = Screen.height / 7;
    }

    /// <summary>
    /// Area1 also plays the zombie animation, and any area other than 1 to 3 plays anim_Area_4.
    /// </summary>
    public void SetChapterAnim()
    {
        if (curSelectArea == Area.Area1)
        {
            anim_Area_1.Play();
            anim_Zombie.Play();
        }
        else if (curSelectArea == Area.Area2)
        {
            anim_Area_2.Play();
        }
        else if (curSelectArea == Area.Area3)
        {
            anim_Area_3.Play();
        }
        else
        {
            anim_Area_4.Play();
        }

        StartCoroutine("RestoreAnimation");
    }

    /// <summary>
    /// Waits three lengths of anim_Area_1's clip for every area, then reads curSelectArea again, so
    /// if the area changed during the wait the new area's object is reset to the origin.
    /// </summary>
    IEnumerator RestoreAnimation()
    {
        yield return new WaitForSeconds(anim_Area_1.clip.length * 3f);

        if (curSelectArea == Area.Area1)
        {
            anim_Area_1.transform.localPosition = new Vector3(0, 0, 0);

        }
        else if (curSelectArea == Area.Area2)
        {
            anim_Area_2.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (curSelectArea == Area.Area3)
        {
            anim_Area_3.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            anim_Area_4.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
	
	/// <summary>
	/// Puts the strip straight on the current area without sliding, returns its map to its area
	/// panel and restores each map's x with y set to 0 and depth kept.
	/// </summary>
	public void Reset(){
        if (curSelectArea == Area.Area1)
        {
            btn_Left.SetActive(false);
        }

        // For Area3 this gives x = -1600 and the label "3".
        obj_Area.transform.localPosition = new Vector3(-(int)curSelectArea * distance, 0, 0);
        text_Area.Text = string.Empty + ((int)curSelectArea + 1);

        this.HideMap_BG();
        maps[0].transform.localPosition = new Vector3(0f, 0f, maps[0].transform.localPosition.z);
        maps[1].transform.localPosition = new Vector3(6f, 0f, maps[1].transform.localPosition.z);
        maps[2].transform.localPosition = new Vector3(-2f, 0f, maps[2].transform.localPosition.z);
        maps[3].transform.localPosition = new Vector3(0f, 0f, maps[3].transform.localPosition.z);
	}

    /// <summary>
    /// Progress 1 to 3 gives Area1, 4 to 7 Area2, 8 to 13 Area3, and 14 or more Area4; for example
    /// progress 8 selects Area3.
    /// </summary>
    void ConfirmCurArea()
    {
        if (GameRunningData.m_pIns.userInfo.chapterProgress > 13)
        {
            curSelectArea = Area.Area4;
        }
        else if (GameRunningData.m_pIns.userInfo.chapterProgress > 7)
        {
            curSelectArea = Area.Area3;
        }
        else if (GameRunningData.m_pIns.userInfo.chapterProgress > 3)
        {
            curSelectArea = Area.Area2;
        }
        else
        {
            curSelectArea = Area.Area1;
            btn_Left.active = false;
        }
    }

	void Update () 
	{
		// Drags count only while the stage panel is open in its normal stage-select state.
		if(UIMenuControl.singleton.Panel_Stage != null && UIMenuControl.singleton.Panel_Stage.activeSelf && UIMenu_Stage.singleton.GetBattleCurState() ==MapUIState.StageSelect_Normal)
		{
			// The pointer must be in the vertical band, no dialog, shop or reward panel may be
			// open, and no slide may be running.
			if(Input.mousePosition.y >= mouseMinY &&  Input.mousePosition.y <= mouseMaxY && !DialogManager.instance.dialogPanel.activeSelf && isChapterMoving == false && !ShopController.instance.ShopPanel.activeSelf && !UIMenuControl.singleton.Panel_Reward.activeSelf)
			{
				// The start point is taken on both press and release.
				if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonUp (0)) 
				{
					mousePreX = Input.mousePosition.x;
				}
				if (Input.GetMouseButton (0) && mousePreX != -1000) 
				{
					mouseCurX = Input.mousePosition.x;
                    // With two or more touches, the second touch's x is used.
                    if (Input.touchCount >= 2)
                    {
                        mouseCurX = Input.GetTouch(1).position.x;
                    }

					// A leftward drag, e.g. from 400 to 330 (-70 < -50), asks for the next area;
					// while the next area is still locked, it returns silently, using the same
					// thresholds as Invoke_NextArea but without its dialog.
					if (mouseCurX - mousePreX < -mouseInterval && curSelectArea != Area.Area4) 
					{	
						if (((int)curSelectArea == 0 && GameRunningData.m_pIns.userInfo.chapterProgress <= 3 )
							||(curSelectArea == Area.Area2 && GameRunningData.m_pIns.userInfo.chapterProgress <= 7)
							||(curSelectArea == Area.Area3 && GameRunningData.m_pIns.userInfo.chapterProgress <= 13)) 
							return;
                        this.Invoke_NextArea();
					}
					// A rightward drag past 50 pixels goes back, except from the first area.
					if (mouseCurX - mousePreX > mouseInterval && (int)curSelectArea != 0) 
					{
                        this.Invoke_LastArea();
					}
				}
			}
        }

        if (isChapterMoving == true) 
		{
            // At moveSpeed 3000 and 60 frames per second the strip moves 50 units a frame, so one
            // 800-unit step takes about 16 frames.
            obj_Area.transform.localPosition += direction * Time.deltaTime * moveSpeed;
            float newPosition = obj_Area.transform.localPosition.x;

            // Moving left, x is negative; once -x reaches index * distance it snaps to exactly
            // (-index * distance, 0, 0) so any overshoot is removed.
            if (-newPosition >= (int)curSelectArea * distance && direction == Vector3.left)
            {
                obj_Area.transform.localPosition = direction * (int)curSelectArea * distance;
                text_Area.Text = (int)curSelectArea + 1 + "";

                btn_Left.active = true;
                btn_Right.active = true;

                mousePreX = -1000f;
                isChapterMoving = false;
            }
            else if (newPosition >= -(int)curSelectArea * distance && direction == Vector3.right)
            {
                obj_Area.transform.localPosition = -direction * (int)curSelectArea * distance;
                text_Area.Text = (int)curSelectArea + 1 + "";
                btn_Left.active = true;
                btn_Right.active = true;

                // The first area has nothing to its left, so its button stays hidden.
                if ((int)curSelectArea == 0)
                {
                    btn_Left.active = false;
                }

                mousePreX = -1000f;
                isChapterMoving = false;
            }
        }
    }

    public void Area_ShowStageObj()
    {
        // Chapter indices below progress show as unlocked and the rest as locked; progress 5
        // unlocks indices 0 to 4 and locks 5 to 18.
        int chp_Progress = GameRunningData.m_pIns.userInfo.chapterProgress;

        for (int i = 0; i < chp_Progress; i++)
        {
			if(i >= maxChapterCounts)			// 做兼容措施防止旧账号超额
				break;

            area_Chapter_UnlockObj[i].active = true;
            area_Chapter_LockedObj[i].active = false;
        }
        // When progress is at or above maxChapterCounts this loop does not run.
        for (int i = chp_Progress; i < maxChapterCounts; i++)
        {
            area_Chapter_UnlockObj[i].active = false;
            area_Chapter_LockedObj[i].active = true;
        }
    }

    public void SetCurMapActive()
    {
        maps[(int)curSelectArea].SetActiveRecursively(true);
    }

    /// <summary>
    /// Moves the current map under the stage panel so it shows there; HideMap_BG returns it to its
    /// area panel.
    /// </summary>
    public void DisplayMap_BG()
    {
        maps[(int)curSelectArea].SetActiveRecursively(true);
        maps[(int)curSelectArea].transform.parent = UIMenuControl.singleton.Panel_Stage.transform;

        StartCoroutine("RestoreMapsPos");
    }
    /// <summary>
    /// After one length of anim_Area_1's clip, puts the current map's x back to its area value (0,
    /// 6, -2 or 0), the same values Reset uses.
    /// </summary>
    IEnumerator RestoreMapsPos()
    {
        yield return new WaitForSeconds(anim_Area_1.clip.length);

        if (curSelectArea == Area.Area1)
        {
            maps[0].transform.localPosition = new Vector3(0f, maps[0].transform.localPosition.y, maps[0].transform.localPosition.z);
        }
        else if (curSelectArea == Area.Area2)
        {
            maps[1].transform.localPosition = new Vector3(6f, maps[0].transform.localPosition.y, maps[1].transform.localPosition.z);
        }
        else if (curSelectArea == Area.Area3)
        {
            maps[2].transform.localPosition = new Vector3(-2f, maps[0].transform.localPosition.y, maps[2].transform.localPosition.z);
        }
        else
        {
            maps[3].transform.localPosition = new Vector3(0f, maps[0].transform.localPosition.y, maps[3].transform.localPosition.z);
        }
    }
    

    /// <summary>
    /// Uses curSelectArea, so call it before the area changes; otherwise it moves a different map
    /// than DisplayMap_BG did.
    /// </summary>
    public void HideMap_BG()
    {
        maps[(int)curSelectArea].transform.parent = areas[(int)curSelectArea].transform;
    }
	
	/// <summary>
	/// Nothing happens, not even a sound, while a global animation is running or tutorialProgress
	/// is above 0.
	/// </summary>
	void Invoke_NextArea()
	{
		if (GameRunningData.m_pIns.isAnimMoving || GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
            return;

        SoundController.m_pIns.PlaySoundByName("Select");

		// Leaving Area1 needs progress above 3, Area2 above 7 and Area3 above 13; otherwise a
		// locked-chapter dialog appears. In Area4, progress at or below 19 shows the not-yet-open
		// dialog, and a running-data chapterProgress other than 20 shows another.
		if (curSelectArea == Area.Area1)
        {
			if (GameRunningData.m_pIns.userInfo.chapterProgress <= 3)
            {
				DialogManager.instance.Init(GlobalText.Dialog_Title_LockChapter,
				                                        GlobalText.User_ChapterLockContent, null);
                return;
            } 
        }
		else if (curSelectArea == Area.Area2)
        {
			if (GameRunningData.m_pIns.userInfo.chapterProgress <= 7)
            {
				DialogManager.instance.Init(GlobalText.Dialog_Title_LockChapter,
				                                        GlobalText.User_ChapterLockContent, null);
                return;
            } 
        }
		else if (curSelectArea == Area.Area3)
        {
			if (GameRunningData.m_pIns.userInfo.chapterProgress <= 13)
            {
				DialogManager.instance.Init(GlobalText.Dialog_Title_LockChapter,
				                                        GlobalText.User_Chapter_Unopened, null);
                return;
            } 
        }
		else if (curSelectArea == Area.Area4)
        {
			if (GameRunningData.m_pIns.userInfo.chapterProgress <= 19)
            {
				DialogManager.instance.Init(GlobalText.Dialog_Title_LockChapter,
				                                        GlobalText.User_Chapter_Unopened, null);
                return;
            } 
			else if(GameRunningData.m_pIns.chapterProgress != 20)
			{
				DialogManager.instance.Init(GlobalText.Dialog_Social_NotExistAccount,GlobalText.User_Chapter_Continue, null);
				return;
			}   
        }
		
		// This check comes after the sound and lock dialogs, so a call during a slide still plays
		// the sound.
		if (isChapterMoving == true)
            return;

        // Both buttons stay hidden until Update finishes the slide.
        btn_Left.active = false;
        btn_Right.active = false;

		// Update slides the strip toward the new enum index on the following frames.
		curSelectArea += 1;

        isChapterMoving = true;
        direction = Vector3.left;
	}
	/// <summary>
	/// Has no lock or lower-bound check; Update only calls it when the index is above 0.
	/// </summary>
	void Invoke_LastArea()
	{
		if (GameRunningData.m_pIns.isAnimMoving || GameRunningData.m_pIns.userInfo.tutorialProgress > 0)
            return;

        SoundController.m_pIns.PlaySoundByName("Select");
        
		if (isChapterMoving == true)
            return;

        btn_Left.active = false;
        btn_Right.active = false;

		curSelectArea -= 1;

        isChapterMoving = true;
        direction = Vector3.right;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Character picker: each head frame button carries its own bag index; pic_Select marks the browsed
/// head and pic_Equiped the character in use.
/// </summary>
public class ManualSelectCharacters : MonoBehaviour 
{
    public static ManualSelectCharacters instance;
    /// <summary>
    /// 底部和顶部的光效
    /// </summary>
    public PackedSprite light_Bottom;
    public PackedSprite light_Top;
    /// <summary>
    /// 角色选择区的人物头像
    /// </summary>
    public List<GameObject> head_Characters = new List<GameObject>();
    /// <summary>
    ///  角色头像对应的按钮( 为了初始化 )
    /// </summary>
    public List<UIButton> head_Frames = new List<UIButton>();
    /// <summary>
    /// equiped picture
    /// </summary>
    public GameObject pic_Equiped;
    /// <summary>
    /// select picture
    /// </summary>
    public GameObject pic_Select;

	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        //初始化选择按钮的事件

        int _bagId = 0;
        foreach (UIButton item in head_Frames)
        {
            item.scriptWithMethodToInvoke = instance;
            // The frame's list order sets its bag index, so head_Frames must line up with
            // head_Characters.
            item.methodWithParam = "Invoke_SelectCharacter(" + (_bagId++) + ")";
        }

        //刷新标记 现在正在上阵的角色
        UpdateTickEquiped();
        
    }
   

    /// <summary>
    /// 刷新选择的角色
    /// </summary>
    /// <param name="_bagid"></param>
    public void UpdateSelectedCharacter(int _bagid)
    {
        // The slider is moved before the frame, so the frame always follows the slider's index.
        Character_Slider.instance.SetCharacterIndex(_bagid);

        //刷新框的位置
        UpdateSelectedFrame(_bagid);
    }
    
    //刷新选择头像的位置
    public void UpdateSelectedFrame(int _bagid)
    {
        //绑定父亲
        pic_Select.transform.parent = head_Characters[_bagid].transform;
        //设置位置
        pic_Select.transform.localPosition = Vector3.zero;
        
    }

    /// <summary>
    /// 刷新上阵标记的位置
    /// </summary>
    public void UpdateTickEquiped()
    {
        //绑定父亲
        pic_Equiped.transform.parent = head_Characters[GameRunningData.m_pIns.userInfo.character].transform;
        ///设置位置
        pic_Equiped.transform.localPosition = new Vector3(-80,120,-1);
    }

    #region 监听事件
    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="_index"></param>
    void Invoke_SelectCharacter(string _index)
    {
		SoundController.m_pIns.PlaySoundByName("Select");

        //判断不是空字符串
        try
        {
            //选择角色 并刷新
            UpdateSelectedCharacter(int.Parse(_index));
        }
        catch
        {
            // A bad or empty parameter falls back to the character currently in use.
            UpdateSelectedCharacter(
				GameRunningData.m_pIns.userInfo.character);
        }
    }

    /// <summary>
    /// 教程阶段改变lastcharacter为当前选择
    /// </summary>
    public void Tutorial_LastCharacter()
    {
        //选择角色 并刷新
        UpdateSelectedCharacter(head_Frames.Count - 1);
        // The last frame is treated as the tutorial character; the slider index is set twice here
        // on purpose, and both calls give the same value.
        Character_Slider.instance.SetCharacterIndex(head_Frames.Count - 1);
    }
    #endregion
    
}

/*
 * Runs the defeat sequence. GameOver flags the run as over and schedules AfterFenceBreak one
 * second later, which shows the failed picture and hands it GameOverCallBack for when its
 * animation ends. From there, a player with tutorialProgress of 0 or more taps to leave, while
 * others get a revive offer. Confirming the offer buys item 4, and refusing loops back to the
 * offer through a dialog. The shown exits all go through RealEnd, which loads the menu scene.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour {

	public GameObject Pic_Failed;//failed图片

	public GameObject mask;//灰色遮罩层

	public GameObject tipsPanel;
	
	public PackedSprite touchScreen;//点击屏幕按钮

	public Animation confirmPanel;//确认是否复活窗口
	
	public SpriteText describe;//描述
	public SpriteText needGemNum;//需要使用的钻石
	
	private bool isGameover;//游戏是否结束
	void Start()
	{
		tipsPanel.SetActive (false);
		touchScreen.gameObject.SetActive (false);
		Pic_Failed.SetActive (false);
		mask.SetActive (false);
	}

	//游戏结束逻辑
	public void GameOver ()
	{
		//停止所有音乐
		foreach (AudioSource _as in MusicController.m_pIns.audioSource)
		{
			_as.Stop();
		}
		//生成爆炸特效
		for (int i = 0; i < 5; i ++)
		{
			GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.Effect_Bomb);
			// Five blasts at FENCE_X-50, stacked 80 units apart from y=240 down to y=-80.
			effect.transform.position = new Vector3(Common.FENCE_X-50,240-80*i,0);
		}
		GameRunningData.m_pIns.isGameOver = true;
		SoundController.m_pIns.PlaySoundByName ("GameOver");

		Invoke ("AfterFenceBreak",1f);
	}
	
	/// <summary>
	/// 围墙破裂后的动作，所有敌人播放动画，下一首场景
	/// </summary>
	public void AfterFenceBreak ()
	{
		//敌人结束战斗
		foreach(EnemyBase enemy in EnemyManager.m_pInstance.aliveEnemyList)
			enemy.EnemyGameOver ();
		
		if (GameRunningData.m_pIns.userInfo.tutorialProgress >= 0)
		{
			tipsPanel.SetActive(false);
			Pic_Failed.transform.localPosition = new Vector3(0,0,-100);
		}
		Pic_Failed.SetActive (true);
		mask.SetActive (true);
		Pic_Failed.animation.Play ();
		
		//播放完毕以后调用这个方法，这个方法会被动画播放完毕以后调用，并传一个回调方法进去
		Pic_Failed.SendMessage("SetOnEndCallBack",new OnEndCallBack(GameOverCallBack));
	}
	
	/// <summary>
	/// 动画播放完毕后的回调方法，显示灰色遮罩层选择购买复活道具还没是不买了退出
	/// </summary>
	public void GameOverCallBack()
	{
		if (GameRunningData.m_pIns.userInfo.tutorialProgress >= 0)
		{
			isGameover = true;
			touchScreen.gameObject.SetActive (true);
		}
		else
		{
			describe.Text = GlobalText.ResurgenceWithRMB;
			needGemNum.gameObject.SetActive(false);
			confirmPanel.gameObject.SetActive (true);
			confirmPanel.Play ();
		}
	}

  /// <summary>
  /// 购买复活窗口中的确认按钮
  /// </summary>
	public void ConfirmCallBack ()
	{
		confirmPanel.gameObject.SetActive (false);
		Resurgence ();
	}

  /// <summary>
  /// 购买复活窗口中的取消按钮
  /// </summary>
	public void RefuseCallBack ()
	{
		confirmPanel.gameObject.SetActive (false);
		// The dialog gets two callbacks: one shows tipsPanel, and the other is GameOverCallBack,
		// which reopens the revive offer.
		DialogManager.instance.Init (string.Empty, GlobalText.Result_ConfirmEnd, () => 
		{
			tipsPanel.SetActive(true);
		}, GameOverCallBack);
	}

	/// <summary>
	/// 依据玩家框架显示购买道具窗口
	/// </summary>
	private void ShowShopPanel ()
	{
		ShopController.instance.ShowShopPanel(1,
			Resurgence,GameOverCallBack);
	}
	
	/// <summary>
	/// 购买复活道具并且复活
	/// </summary>
	public void Resurgence()
	{
		// Both purchase callbacks drop the item argument. A failed purchase ends in
		// RefuseCallBack, so the player sees the dialog again.
		PGIAPManager.m_pIns.BuyItemTrigger(4, (item) => ResurgenceSuccess(), (item) => ResurgenceFailed());
	}
	
	/// <summary>
	/// 购买复活道具成功复活的回调方法
	/// </summary>
	public void ResurgenceSuccess(params string[] str)
	{
	    Pic_Failed.SetActive (false);
        mask.SetActive (false);
		GameRunningData.m_pIns.isGameOver = false;
		// Sets time scale back to 1 so the game runs at normal speed before the enemies are
		// revived.
		Time.timeScale = 1;
		EnemyManager.m_pInstance.Resurgence ();
	}
	
	/// <summary>
	/// 购买复活道具没有成功唤醒的回调方法 
	/// </summary>
	public void ResurgenceFailed(params string[] str)
	{
		RefuseCallBack();
	}

	/// <summary>
	/// 最终出了战斗结算界面的逻辑
	/// </summary>
	public void RealEnd ()
	{
		BattleLogicManager.instance.ShowLoading ();
		GameRunningData.m_pIns.lastSceen = "battle";
		GameRunningData.m_pIns.lastSceen = "Battle";
		GameRunningData.m_pIns.currentScene = GameConstant_StandAlone.MenuSceneName;
		LoadingTipsManager.singleton.StartLoadingNextScene(GameConstant_StandAlone.MenuSceneName);	
		LoadingTipsManager.singleton.DoesGoNextScene();
	}

	public void Invoke_Lottry ()
	{
		// Each exit button stores its own GameOverSelect value, 1, 2 or 3, then takes the same
		// RealEnd path.
		GameRunningData.m_pIns.GameOverSelect = 1;
		RealEnd ();
	}
	
	public void Invoke_Strength ()
	{
		GameRunningData.m_pIns.GameOverSelect = 2;
		RealEnd ();
	}

	public void Invoke_Skip ()
	{
		GameRunningData.m_pIns.GameOverSelect = 3;
		RealEnd ();
	}
	
	private void Update()
	{
		if(isGameover)
		{
			if(Input.GetMouseButtonDown (0))
			{
				RealEnd ();
				// The flag is cleared right after RealEnd, so a second tap can't start loading
				// again.
				isGameover = false;
			}
			
			// Alpha follows cos(0.0785·frameCount), so the button pulses with a period of about 80
			// frames (2π/0.0785).
			touchScreen.SetColor(new Color(1,1,1,Mathf.Cos(0.0785f*Time.frameCount)));
		}
	}
	
	public int GetResurgenceNeedGem()
	{
		// Doubles with each revive: a reviveCount of 0 needs 1 gem, and 3 needs 8.
		return (int)Mathf.Pow(2,GameRunningData.m_pIns.reviveCount);
	}
}

/*
 * Credits a given amount to the player's gold, saves the profile, refreshes the gold display,
 * shows the earned-amount panel and reports the exchange as a SuccessTapjoyExchange event. The
 * panel starts hidden in Start and is hidden again through CloseTapJPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddCoins : MonoBehaviour {
	public GameObject panel_TapjoyEarned;
	public SpriteText earnCoins;
	
	// Use this for initialization
	void Start () {
		panel_TapjoyEarned.SetActive (false);
	}

	public void AddCoin(int coin){
		//添加玩家金币
        GameRunningData.m_pIns.userInfo.gold += coin;
		//存储玩家信息
        ProfileManager.GetSingleton().SaveUserInfo();
		//刷新关卡界面的金币数量
		GoldAndGemShow.m_pIns.DisplayGoldNum ();
		//显示添加的数量
		earnCoins.Text = coin.ToString ();
		panel_TapjoyEarned.SetActive (true);

        //收集tapjoy交易信息
        Dictionary<string,string> parameters = new Dictionary<string, string>();
        parameters.Add("PlayerID",""+GameRunningData.m_pIns.userInfo.userId);
        parameters.Add("GemsNum",""+coin);
        CollectInfoManager.onEvent("SuccessTapjoyExchange",parameters);
        parameters = null;
    }

    void Awake()
    {
        // Runs before Start, so the survive-mode flag on the shared run data is already cleared
        // when this scene's Start methods execute.
        GameRunningData.m_pIns.isSurviveMode = false;
    }
	
	public void CloseTapJPanel(){
		panel_TapjoyEarned.SetActive (false);
	}
}

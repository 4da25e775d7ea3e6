/*
 * Handles the menu panels inside the game scene: music and sound options, credits, quit
 * confirmation and the start button. Start arms WaitTouch. TouchScreen and Invoke_BackMain hide
 * the touch-screen object and the option group. Invoke_Start either resets saved progress and
 * sends TalentPlay to GameUIController when the Tutorial key is 1, or sends EnterStatus otherwise.
 * Handlers such as ShowBackground and StopRoll match the message names that
 * GameUIController.EnterTalent sends.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	
	public GameObject GameUIController ;
	
	public GameObject m_ComfirmGroup ;
	
	public GameObject m_CreditsRoot ;
	public GameObject m_CreditsBG ;
	public GameObject m_CreditsBack ;
	
	public GameObject m_TouchScreen ;
	public GameObject m_BackGround ;

	public GameObject m_LogoPanel ;
	public GameObject m_MainPanel;
	private bool WaitTouch = false ;
	public GameObject m_OptionGroup ;
	
	public GameObject m_MusicOff_Cover;
	public GameObject m_MusicOn_Cover;
	
	public GameObject m_SoundOff_Cover;
	public GameObject m_SoundOn_Cover;
	
	public GameObject[] m_BG_Group;
	
	/// <summary>
	/// Guards Invoke_Yes so that Application.Quit is requested once; only Start resets it.
	/// </summary>
	private bool Quiting = false ;
	
	// Use this for initialization
	void Awake() {

	}
	
	void Start () {
		Quiting = false ;
		
		WaitTouch = true ;
		
	}
	

	
	//按钮回调===============================
	void Invoke_OptionBack()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		ShowMenu();
	}
	
	void Invoke_MusicOn()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		AudioManager.m_pIns.SetMute(false);
		FreshCover();
	}
	
	void Invoke_MusicOff()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		AudioManager.m_pIns.SetMute(true);
		FreshCover();
	}
	
	void Invoke_SoundOn()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		SoundController.m_pIns.SetMute(false);
		FreshCover();
		
	}
	
	/// <summary>
	/// Unlike the other option buttons, this one plays no Select sound.
	/// </summary>
	void Invoke_SoundOff()
	{
		SoundController.m_pIns.SetMute(true);
		FreshCover();
	}
	
	//显示菜单
	void ShowMenu()
	{
		
	}
	
	void ReTeach()
	{
		
	}
	
	void HideMenu()
	{
	}
	

	void ProgressLogic() {
		
	}
	
	void FreshUI()
	{
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
	}
	
	void TouchScreen()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		Invoke_BackMain();
		WaitTouch = false ;
	}
	
	public void Invoke_BackMain()
	{
		m_TouchScreen.active = false ;
		
		m_OptionGroup.SetActiveRecursively(false);
		
	}
	
	
	//按钮回调
	public void Invoke_Option()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		m_OptionGroup.SetActiveRecursively(true) ;
		
		FreshCover();
	}
	
	void FreshCover()
	{
	}
	
	public void Invoke_QuitGame()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		ShowComfirm();
	}
	
	public void Invoke_Start()
	{
		Debug.Log(":   Invoke_Start ") ;
		SoundController.m_pIns.PlaySoundByName("Select");
		
		
		// Writes the same starting values as GameUIController.InitBattleTeach. SendMessage runs
		// TalentPlay immediately, between the stage reset and the TalentHP and JiTuiTime writes,
		// so the receiver sees stage 1 but the earlier TalentHP and JiTuiTime.
		if(PlayerPrefs.GetInt("Tutorial") == 1) {
			PlayerPrefs.SetInt("Stage",1);
			PlayerPrefs.SetInt("Coins",150);
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins")+PlayerPrefs.GetInt("TapjoyEarnedCoins"));
			PlayerPrefs.SetInt("TapjoyEarnedCoins",0);
			PlayerPrefs.SetInt("Gems",2) ;
			PlayerPrefs.SetInt("PlayerLevel",1);
			GameRunningData.m_pIns.m_CurrentStage = 1 ;
			GameUIController.SendMessage("TalentPlay");
			GameRunningData.m_pIns.TalentHP = 100 ;
			GameRunningData.m_pIns.JiTuiTime = 0.0f ; 
			PlayerPrefs.SetInt("TeachTalent",0);
			PlayerPrefs.SetInt("TeachMagic",0);
			PlayerPrefs.SetInt("TeachWeapon",0);
		
		} else {
			GameUIController.SendMessage("EnterStatus");
		}
		
		HideMenu() ;
		
	}
	
	void StopRoll() {
		// Forwards StopRoll to each background object; an empty array does nothing.
		for(int i = 0; i < m_BG_Group.Length; i++) {
			m_BG_Group[i].SendMessage("StopRoll");
		}
	}
	
	void StartRoll() {
		for(int i = 0; i < m_BG_Group.Length; i++) {
			m_BG_Group[i].SendMessage("StartRoll");
		}
	}
	
	void ShowBackground() {
		m_BackGround.SetActiveRecursively(true);
	}
	
	void HideBackground() {
		m_BackGround.SetActiveRecursively(false);
	}
	
	void Invoke_CreditsBack() {
		m_CreditsRoot.SetActiveRecursively(false);
		m_CreditsBG.active = false;		
		m_CreditsBack.active = false;
		
		SoundController.m_pIns.PlaySoundByName("Select");
		
		// Ends through TouchScreen, which hides the touch screen and option group and clears
		// WaitTouch.
		TouchScreen();
	}
	
	void Invoke_CreditsShow() {
		SoundController.m_pIns.PlaySoundByName("Select");
		
		ShowCredits();
	}
	
	void ShowCredits() {
		m_CreditsRoot.SetActiveRecursively(true);
		m_CreditsBG.active = true;	
		m_CreditsBack.active = true;
	}
	
	
	void Invoke_Yes()
	{
		if(!Quiting)
		{
			Quiting = true ;
			
			Application.Quit();
		}
		
	}
	
	void Invoke_No()
	{
		// Closes the confirmation group and returns to the main view through Invoke_BackMain.
		m_ComfirmGroup.SetActiveRecursively(false);
		SoundController.m_pIns.PlaySoundByName("Select");
		Invoke_BackMain();
	}
	
	void ShowComfirm()
	{
		m_ComfirmGroup.SetActiveRecursively(true);
	}
	
	//tapjoy
	void Invoke_OpenOfferwall() {
		if(GameRunningData.m_pIns.gLoading)
			return ;
	}
	
	public void Callback_TapjoyTipGroup_OK()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		Invoke_BackMain();
	}
	
	public void Callback_TapjoyRewardCoins()
	{
	}
	
	public void Callback_TapjoyRewardGroup_OK()
	{
		SoundController.m_pIns.PlaySoundByName("Select");
		Invoke_BackMain();
	}
}

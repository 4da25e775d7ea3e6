/*
 * Drives the main menu screen. Start arms WaitTouch, and OnGUI turns a Fire1 press made while
 * armed into TouchScreen, which hides the touch-screen object and disarms. Invoke_BackToLogo
 * re-arms it and shows that object again. Other handlers toggle the settings panel, avatar and
 * background tree, open legal pages in the browser, or quit. Invoke_Survive names Game as the next
 * scene and loads the Loading scene.
 */
using UnityEngine;

public class MainMenuUIController : MonoBehaviour
{
	public GameObject m_Loading ;
	public GameObject m_TouchScreen ;
	public GameObject AvatarObj ;
	
	private EasyMotion2D.SpriteAnimation		AvatarAnimation ;
	private EasyMotion2D.SpriteRenderer		AvatarRenderer ;
	
	public GameObject m_SettingsPanel ;
	public GameObject m_Avatar ;
	public GameObject m_BackTree ;
	
	private bool WaitTouch = false ;
	// Use this for initialization
	void Start ()
	{
		WaitTouch = true ;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Invoke_Option()
	{
		
	}
	
	public void Invoke_Resume()
	{
		
	}
	
	public void Invoke_Music()
	{
		
	}
	
	
	public void Invoke_Sound()
	{
		
	}
	
	void OpenPanel(string panelName)
	{
		
	}
	
	public void Invoke_Start()
	{

	}	
	
	public void Invoke_Shop()
	{

	}	
	
	public void Invoke_BackToLogo()
	{
		
		WaitTouch = true ;
		m_TouchScreen.active = true ;
	}
		
	public void Invoke_Survive()
	{
		
		// NextScene is set before Loading is requested, so the value is already in place when that
		// load starts.
		GameRunningData.m_pIns.NextScene = "Game" ;
		GameRunningData.m_pIns.LoadScene("Loading",false) ;
		m_Loading.active = true ;
		
	}
	
	public void Invoke_OptionPanel()
	{
		m_Avatar.active = true ;
		m_BackTree.active = true ;
	}
	public void Invoke_BackMain()
	{
		m_TouchScreen.active = false ;
	}
	
	public void Invoke_QuitGame()
	{
		Application.Quit() ;
	}

	public void Invoke_About()
	{
		m_Avatar.active = false ;
		m_BackTree.active = false ;
		m_SettingsPanel.active = false ;
		
		m_SettingsPanel.SetActiveRecursively(false) ;
	}

	public void Invoke_Credit()
	{
		m_Avatar.active = false ;
		m_BackTree.active = false ;
		m_SettingsPanel.active = false ;
		
		m_SettingsPanel.SetActiveRecursively(false) ;
	}
	
	public void Invoke_Setting()
	{
		// Flips the panel's own active flag, then applies the new value to all of its children.
		m_SettingsPanel.active = !m_SettingsPanel.active ;
		m_SettingsPanel.SetActiveRecursively(m_SettingsPanel.active); 
	}
	
	
	public void Invoke_EulaAction() {
		Debug.Log("Invoke_EulaAction");
		Application.OpenURL("http://legal.publisher.example/legalapp/mobileeula/US/en/GM/");
	}
	
	public void Invoke_PrivacyAction() {
		Debug.Log("Invoke_PrivacyAction");
		Application.OpenURL("http://legal.publisher.example/legalapp/WEBPRIVACY/US/en/PC/");
	}
	
	public void Invoke_TermsAction() {
		Debug.Log("Invoke_TermsAction");
		Application.OpenURL("http://legal.publisher.example/legalapp/WEBTERMS/US/en/PC/");
	}
	
	
	//接收点击
	void OnGUI(){
		// OnGUI can run several times in a frame while GetButtonDown stays true for that frame.
		// TouchScreen clears WaitTouch on the first call, so it runs only once per press.
		if(WaitTouch && Input.GetButtonDown("Fire1")) {
			TouchScreen();
		}
	}
	
	void TouchScreen()
	{
		Invoke_BackMain();
		WaitTouch = false ;
	}

}

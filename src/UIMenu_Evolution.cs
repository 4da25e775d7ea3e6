/*
 * Runs the weapon evolution screen: a weapon picked from the package list becomes checkWeaponIfo,
 * its required materials fill up to four slots, and CheckMaterials compares them with the
 * inventory to set leftNum, conditionRecord and the lists of materials to send and later remove.
 * The player evolves either with materials and gold, or through the cost panel with gems. Both
 * paths send a WeaponEvolution request whose success callback updates currency, replaces the
 * weapon and saves, while failure shows a dialog. isEvolution blocks repeated requests, and
 * tutorial steps run while tutorial progress equals the evolution starting node.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMenu_Evolution : MonoBehaviour
{
//Weapon
	public Evolution_SelectedWeapon SelectedWeaponScript;
	
//Materials
	public UIStateToggleBtn[] materialItem;
	public EasyMotion2D.SpriteAnimation[] materialAnims;
	public EasyMotion2D.SpriteRenderer[] materialRender;
	public SpriteText[] spriteTexts;
	public GameObject[] masks;
	
//Button
	public UIButton evolutionBtn;
	public GameObject evolutionBtnText;
	public GameObject evolutionBtnText2;
	public SpriteText needCoinText;
	public SpriteText needGemText;
	public SpriteText weaponLvText;
//Object
	public GameObject obj_Back;
	public GameObject obj_Mask;
	public GameObject obj_Package;
	public GameObject obj_SelectWeapon;
	public GameObject obj_DIsplayMaterials;
	public GameObject obj_QuickEvolutionBtn;
	public GameObject obj_StartingEvolutionBtn;
	
    public GameObject obj_TutorialScreenMask;
	
//Evolution Weapon Info
	public SpriteText attackText;
	public SpriteText speedText;
	public SpriteText capacityText;
	public SpriteText maxLvText;
	public GameObject[] arrows;
	
	/// <summary>
	/// Package index of the chosen weapon; -1 means none is chosen, which Invoke_Evolution and
	/// Invoke_Evolution_Gem answer with a select-a-weapon dialog.
	/// </summary>
	private int curSelectedWeaponIndex = -1;
	
//State Variables
	private const int MaxMaterailsNum = 4;
	private BackWayType backType;
	/// <summary>
	/// leftNum counts units still missing across all slots and totalNum counts all required units;
	/// each is priced with GetEvolutionNeedGem for one of the two gem routes.
	/// </summary>
	private int leftNum=0;
	private int totalNum=0;
	private int needCoin=0;
	private int needGem=0;
	private Weapon checkWeaponIfo;
	private List<MaterialBase> evolutionMaterials;
	/// <summary>
	/// Each entry is a material id followed by a count of at least two digits, serialized to JSON
	/// for the request.
	/// </summary>
	private List<string> useableMaterials;
	/// <summary>
	/// Material records whose Num is the amount EvolutionProcess subtracts from the inventory after
	/// success.
	/// </summary>
	private List<MaterialBase> needRemoveMaterial;
	/// <summary>
	/// True only when every slot has enough units; EvolutionNormal sends the request when true and
	/// plays warnings when false.
	/// </summary>
	private bool enableEvolution;
	private Dictionary<int,int> conditionRecord;// 0 = missing, 1 = not enough
	private bool isPlayAnim;// true = IsPlaying shaking anim
	private bool isTutorialEnding;
	private bool isShowWaring;
	/// <summary>
	/// Stays true while a request may be in flight so further presses return early; EvolutionEnd,
	/// EvolutionFailed and each refusal path clear it.
	/// </summary>
	private bool isEvolution;
	
	//public static
	public static UIMenu_Evolution singleton = null;
	
	/// <summary>
	/// Sets the static singleton and creates the working collections before any other method here
	/// uses them; the cost panel starts hidden.
	/// </summary>
	void Awake(){
		singleton = this;
		isTutorialEnding = false;
		evolutionMaterials = new List<MaterialBase>();
		useableMaterials = new List<string>();
		needRemoveMaterial = new List<MaterialBase>();
		conditionRecord = new Dictionary<int, int>();
		selectPanel.SetActive(false);
	}
	
	/// <summary>
	/// Returns the screen to its empty state and parks the package panel and back button off to the
	/// side; after ResetEvolutionData the selected-weapon view receives index -1.
	/// </summary>
	public void EnterToEvolution(){
		SelectedWeaponScript.InitTheSelectedWeapon(curSelectedWeaponIndex);
		Init();
		selectPanel.SetActive(false);
		UIMenu_Equip.singleton.transform.localPosition = new Vector3(0,0,0);
		obj_Back.SetActive(false);
		obj_Package.SetActive(false);
		obj_Mask.SetActive(false);
			
		obj_Package.transform.localPosition = new Vector3(-1000,0,0);
		obj_Back.transform.localPosition = new Vector3(-1318,140,0);
		
UIMenu_Equip.singleton.Root_Evolution.transform.localPosition = new Vector3(0,0,0);

		ScrollListManager.instance.packageList.HideWeaponScrollBtn();
		if(obj_TutorialScreenMask != null){
			obj_TutorialScreenMask.SetActive(false);
		}
		if(IsEvolutionAtTutorial()){//Can't ont in the IsEvolutionAtTutorial, because Init function would set to default state.
			GameTutorialManager.singleton.Evolution_SelectWeapon();
			UIMenu_Tutorial.singleton.Equip_Evolution_SelectWeapon();
		}
	}
	
	public void ResetEvolutionData(){
		curSelectedWeaponIndex = -1;
	}
	
	/// <summary>
	/// Greys all four slots, hides counts, masks and stat arrows, and empties every per-weapon list
	/// and counter so nothing from an earlier weapon reaches a request.
	/// </summary>
	private void Init(){
		for(int i=0;i<MaxMaterailsNum;i++){
			materialItem[i].SetState(2);//(0: Legend ; 1: Epic ; 2: Rare)
			materialItem[i].SetColor(new Color(0.45f, 0.45f, 0.45f, 0.7f));
			materialAnims[i].gameObject.SetActive(false);
			spriteTexts[i].gameObject.SetActive(false);
			masks[i].SetActive(false);
			arrows[i].SetActive(false);
		}
		evolutionBtn.SetColor(Color.white);
		evolutionBtnText.SetActive(false);
		evolutionBtnText2.SetActive(true);
		evolutionBtnText2.GetComponent<SpriteText>().SetColor(new Color(0.3882353f, 0f, 0f));
		weaponLvText.SetColor(Color.yellow);
		needCoinText.gameObject.SetActive(false);
		needGemText.gameObject.SetActive(false);
		//resetdata
		conditionRecord.Clear();
		evolutionMaterials.Clear();
		useableMaterials.Clear();
		needRemoveMaterial.Clear();
		enableEvolution = false;
		isPlayAnim = false;
 		isShowWaring = false;
		leftNum=0;
		totalNum = 0;
	}
	
	/// <summary>
	/// Takes the package index as a string. Weapons already at their star cap get a dialog and the
	/// selection is dropped. Otherwise each required material fills the next slot in the
	/// dictionary's order, with the frame chosen from its star count. The gold cost appears only
	/// when all materials are owned, while needGem is always priced from the missing units.
	/// </summary>
	public void BackToEvolutionPanel(string _weaponID){
		curSelectedWeaponIndex = int.Parse(_weaponID);
		checkWeaponIfo = GameRunningData.m_pIns.package.weapons[curSelectedWeaponIndex];
		if(CheckMaxStar()){
			DialogManager.instance.Init(GlobalText.Reward_TipHead,GlobalText.WeaponEvolution_MaxStar,null);
			curSelectedWeaponIndex=-1;
			checkWeaponIfo = null;
			return;
		}
		UIMenu_Equip.singleton.CommenChangeState(EquipUIState.State_Evolution);
		evolutionMaterials.Clear();
		totalNum = 0;
		int materialAnims_Index = 0;
		for(int i=0;i<MaxMaterailsNum;i++){
			materialItem[i].SetColor(new Color(0.45f, 0.45f, 0.45f, 0.7f));
			materialAnims[i].gameObject.SetActive(false);
			spriteTexts[i].gameObject.SetActive(false);
			materialRender[i].color = Color.white;
			masks[i].SetActive(false);
		}
		
		foreach(KeyValuePair<string,int> _m in checkWeaponIfo.materials){
			MaterialBase _material = MaterialReader.Instance().GetMaterialById(_m.Key);
			// Num is set to the required count here; CheckMaterials reads it back as the need for
			// this slot.
			_material.Num = _m.Value;
			totalNum += _m.Value;
			evolutionMaterials.Add(_material);
			materialItem[materialAnims_Index].SetColor(Color.white);
 			materialAnims[materialAnims_Index].gameObject.SetActive(true);
			if(_material.star <= 3){
				materialItem[materialAnims_Index].SetState(2);//(0: Legend ; 1: Epic ; 2: Rare)
			}else if(_material.star == 4){
				materialItem[materialAnims_Index].SetState(1);//(0: Legend ; 1: Epic ; 2: Rare)
			}else if(_material.star >= 5){
				materialItem[materialAnims_Index].SetState(0);//(0: Legend ; 1: Epic ; 2: Rare)
			}
		MaterialManager.instacne.CreateMaterial(materialAnims[materialAnims_Index],new UnityEngine.Vector3(0.3f,0.3f,1.0f),_material);
			materialAnims_Index++;
		}
		
		// Runs after the loop because CheckMaterials walks evolutionMaterials by slot index.
		enableEvolution = CheckMaterials(out leftNum);
		needGem = checkWeaponIfo.GetEvolutionNeedGem(leftNum);
		if(!enableEvolution){
			//checkbutton.setcolor -> gray
			//visible text 2
			evolutionBtn.SetColor(new Color(0.45f, 0.45f, 0.45f, 0.7f));
			evolutionBtnText.SetActive(false);
			evolutionBtnText2.SetActive(true);
			evolutionBtnText2.GetComponent<SpriteText>().SetColor(Color.black);
		}
		else{
			//visible text 1
			evolutionBtnText.SetActive(true);
			evolutionBtnText2.SetActive(false);
			needCoin = checkWeaponIfo.GetEvolutionNeedGold();
			needCoinText.gameObject.SetActive(true);
			needCoinText.Text = "x" + needCoin;
		}
		if(IsEvolutionAtTutorial()){
			GameTutorialManager.singleton.Evolution_Material();
			UIMenu_Tutorial.singleton.Equip_Evolution_Material();
		}
		checkEvolutionWeapon();
	}
	
	/// <summary>
	/// For damage, rate, capacity and maximum level, the arrow and green text appear only when the
	/// evolved weapon's value is strictly higher; equal or lower values stay white with no arrow.
	/// </summary>
	private void checkEvolutionWeapon(){
		Weapon _ew = checkWeaponIfo.GetEvolutionWeapon();
		if(_ew.damage > checkWeaponIfo.damage){
	    	attackText.SetColor(Color.green);
			arrows[0].SetActive(true);
		}else{
			attackText.SetColor(Color.white);
			arrows[0].SetActive(false);
		}

		if(_ew.rate > checkWeaponIfo.rate){
			speedText.SetColor(Color.green);
			arrows[1].SetActive(true);
		}else{
			speedText.SetColor(Color.white);
			arrows[1].SetActive(false);
		}
		if(_ew.capacity > checkWeaponIfo.capacity){
			capacityText.SetColor(Color.green);
		arrows[2].SetActive(true);
		}else{
			capacityText.SetColor(Color.white);
		arrows[2].SetActive(false);
		}
		if(_ew.GetMaxLv() > checkWeaponIfo.GetMaxLv()){
			maxLvText.SetColor(Color.green);
		arrows[3].SetActive(true);
		}else{
			maxLvText.SetColor(Color.white);
		arrows[3].SetActive(false);
		}
	}
	/// <summary>
	/// Example per slot: need 5 and own 2 gives white 2/5, record 1, leftnum +3, an entry ending in
	/// 02 and a removal of 2. Need 5 and own 7 gives green 7/5, an entry ending in 05 and a removal
	/// of 5. Need 5 and own none gives a masked slot, 0/5, record 0, leftnum +5 and no entry.
	/// Returns true only when no slot falls short.
	/// </summary>
	private bool CheckMaterials(out int _leftnum){
		bool isEnough = true;
		_leftnum = 0;
		conditionRecord.Clear();
		for(int i=0,j=evolutionMaterials.Count;i<j;i++){
			int _needNum = evolutionMaterials[i].Num;
			spriteTexts[i].gameObject.SetActive(true);
			if(GameRunningData.m_pIns.package.materials.ContainsKey(evolutionMaterials[i].id)){
				int _nowNum = GameRunningData.m_pIns.package.materials[evolutionMaterials[i].id].Num;
				spriteTexts[i].Text = _nowNum+"/"+_needNum;
				MaterialBase _material = MaterialReader.Instance().GetMaterialById(evolutionMaterials[i].id);
				if(_nowNum < _needNum){
					isEnough = false;
					conditionRecord.Add(i,1);
					_leftnum+=_needNum-_nowNum;
					spriteTexts[i].SetColor(Color.white);
					_material.Num = _nowNum;
					useableMaterials.Add(evolutionMaterials[i].id + (_nowNum < 10?"0"+_nowNum:""+_nowNum)); 
				}else{
					_material.Num = _needNum;
					spriteTexts[i].SetColor(Color.green);
					useableMaterials.Add(evolutionMaterials[i].id +(_needNum < 10?"0"+_needNum:""+_needNum));
				}
				needRemoveMaterial.Add(_material);
			}else{
				isEnough = false;
				materialItem[i].SetColor(new Color(0.45f, 0.45f, 0.45f, 0.7f));
				masks[i].SetActive(true);
				conditionRecord.Add(i,0);
				_leftnum+= evolutionMaterials[i].Num;
				spriteTexts[i].SetColor(Color.white);
				spriteTexts[i].Text = 0+"/"+_needNum;
			}
		}
		return isEnough;
	}
	
	private void PlayWarningAnim(GameObject _obj){
		StartCoroutine(WarningAnim(_obj.transform));
	}
	
	/// <summary>
	/// Grows the target by 10% of its x scale in equal steps over about 0.2 s of fixed updates,
	/// snaps back to the original scale, then waits 0.2 s more before clearing isPlayAnim. With a
	/// 0.02 s fixed step, times is 10 and each step adds 1% of the original x.
	/// </summary>
	private System.Collections.IEnumerator WarningAnim(Transform _trans){
		isPlayAnim = true;
		float tragetScale = _trans.localScale.x * 1.1f;
		Vector3 oriScale = _trans.localScale;
		int times = (int) (0.2 / Time.fixedDeltaTime);
		float scaleRatio = (tragetScale - _trans.localScale.x) / times;
		// Restarts from the original x so the loop adds the increments to it.
		tragetScale = oriScale.x;
		for(int i=0;i< times;i++){
			tragetScale +=scaleRatio;
			_trans.localScale = new Vector3(tragetScale,tragetScale,1);
			yield return new WaitForFixedUpdate();
		}
		_trans.localScale = oriScale;
		yield return new WaitForSeconds(0.2f);
		isPlayAnim = false;
	}
	#region Normal_Evolution
	/// <summary>
	/// With all materials owned it checks gold, then sends a UseMaterial request with price 0 and
	/// the usable list, masking the screen until a reply. Otherwise it plays the warning on the
	/// icon of each missing slot (record 0) or the count text of each short slot (record 1), unless
	/// a warning is already running.
	/// </summary>
	private void EvolutionNormal(){
		if(enableEvolution){
			if(needCoin>	GameRunningData.m_pIns.userInfo.gold){
				// Clearing the flag lets the player retry after visiting the shop.
				isEvolution = false;
				DialogManager.instance.Init(GlobalText.Dialog_Social_MyFriendsMax,GlobalText.User_Coin_NotEnough,delegate
				{
					CoinShopController.instance.ShowShopPanel();
				});
			}else{
				obj_Mask.SetActive(true);
				string _useableMaterials = EntityTool.Entity2JsonString<List<string>>(useableMaterials);
				C2SManager.m_pIns.WeaponEvolution(
				                           (int)RequestType.UseMaterial,
				                           curSelectedWeaponIndex,
				                           0,
				                           _useableMaterials,
				                           EvolutionSuccess,
				                           EvolutionFailed);
			}
		}else{
			isEvolution = false;
			if(isPlayAnim){
				return;
			}
			foreach(KeyValuePair<int,int> _record in conditionRecord){
				if(_record.Value == 0){
					PlayWarningAnim(materialAnims[_record.Key].gameObject);
				}else if(_record.Value == 1){
					PlayWarningAnim(spriteTexts[_record.Key].gameObject);
				}
			}
		}
	}
	#endregion
	#region ShortCut_Evolution
	/// <summary>
	/// With isUseMaterial the price covers only the missing units and the owned materials are sent;
	/// without it the price covers every required unit, an empty list is sent and
	/// needRemoveMaterial is emptied so nothing leaves the inventory. Example: 3 of 8 units missing
	/// sends 3 with the list, or 8 with []. The unit count, not the gem price, is sent; too few
	/// gems leads to the purchase tip with no request.
	/// </summary>
	private void EvolutionShortCut(bool isUseMaterial){
		selectPanel.SetActive(false);
		string _useableMaterials = "[]";
		int _totalPrice = 0;
		if(isUseMaterial){
			_totalPrice = leftNum;
		}else{
			_totalPrice = totalNum;
		}
		needGem = checkWeaponIfo.GetEvolutionNeedGem(_totalPrice);
		if(needGem > GameRunningData.m_pIns.userInfo.gem){
			GameConstant.DirectToBuyGemTips(needGem - GameRunningData.m_pIns.userInfo.gem);
			return;
		}
		if(isUseMaterial){
			_useableMaterials = EntityTool.Entity2JsonString<List<string>>(useableMaterials);
		}else{
			_useableMaterials = "[]";
			needRemoveMaterial.Clear();
		}
		isEvolution = true;
		C2SManager.m_pIns.WeaponEvolution(
   		                           (int)RequestType.RealMoney,
   		                           curSelectedWeaponIndex,
   		                           _totalPrice,
		  						   _useableMaterials,
		                           EvolutionSuccess,
		                           EvolutionFailed);
	}
	#endregion
	#region Common_Evolution_Operation
	
	/// <summary>
	/// The first reply string is split on '|', with fields 1 and 2 holding the new gem and gold
	/// totals. EvolutionProcess applies the local changes at once, while the door and evolution
	/// animations run in nested callbacks that finish by registering EvolutionEnd by name.
	/// checkWeaponIfo still holds the weapon before evolution, and that is what the animation
	/// receives.
	/// </summary>
	private void EvolutionSuccess(string[] param){
		obj_Mask.SetActive(false);
		ServerLoading.instance.Hidden();
		string[] _result = param[0].Split(new char[]{'|'});
		GameRunningData.m_pIns.userInfo.gem = int.Parse(_result[1]);
		GameRunningData.m_pIns.userInfo.gold =int.Parse(_result[2]);
		UIMenuControl.singleton.RefreshUserInfoData();
		for(int i = 0;i<MaxMaterailsNum;i++){
			materialAnims[i].gameObject.SetActive(false);
		}
		UIMenu_DetailWeaponInfo.singleton.CloseDoor(delegate {
			UIMenu_Equip.singleton.Root_Evolution.SetActive(false);
			UIMenu_DetailWeaponInfo.singleton.EvolutionAnim(checkWeaponIfo,delegate{
				UIMenu_DetailWeaponInfo.singleton.SetMaskMethod(this,"EvolutionEnd");
			});
		});
		
		EvolutionProcess();
		
		if(IsEvolutionAtTutorial()){
			UIMenu_Tutorial.singleton.Equip_Evolution_End();
			// isTutorialEnding turns true only when the server accepts the end node; EvolutionEnd
			// then finishes the tutorial.
			C2SManager.m_pIns.PostTeachingNode(GameConstant.Tutorial_Evolution_EndTeachNode,delegate(string[] succ) {
				isTutorialEnding = true;
				GameRunningData.m_pIns.userInfo.tutorialProgress = GameConstant.Tutorial_Evolution_EndTeachNode;
			},delegate(string[] fail) {
				
			});
		}else{
			isTutorialEnding = false;
		}
	}
	/// <summary>
	/// Puts the evolved weapon in the chosen one's place, subtracts the consumed materials from the
	/// inventory, removing an entry that drops to exactly zero, saves the profile and rebuilds the
	/// material list.
	/// </summary>
	private void EvolutionProcess(){
		GameRunningData.m_pIns.package.weapons[curSelectedWeaponIndex] = checkWeaponIfo.GetEvolutionWeapon();
		ScrollListManager.instance.UpdateOnWeapon(curSelectedWeaponIndex);
		foreach(MaterialBase _material in needRemoveMaterial){
			if(GameRunningData.m_pIns.package.materials.ContainsKey(_material.id)){
				int _nowNum = GameRunningData.m_pIns.package.materials[_material.id].Num;
				if(_nowNum == _material.Num){
					GameRunningData.m_pIns.package.materials.Remove(_material.id);
				}else{
					GameRunningData.m_pIns.package.materials[_material.id].Num -= _material.Num;
				}
			}
		}
		ProfileManager.GetSingleton().SaveMaterialInfo();
		ProfileManager.GetSingleton().SavePackageInfo();
		// Rebuilt after saving so the material list shows the reduced counts.
		ScrollListManager.instance.materialsList.RemoveAll();
		ScrollListManager.instance.InitWithMaterials();
		
		// checkWeaponIfo was not replaced above, so the event logs the pre-evolution weapon's
		// identifier and name.
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("ItemID", "" + checkWeaponIfo.GetWeaponIdentifier());
		flurryParams.Add("WeaponName",""+checkWeaponIfo.name);
		Analytics.onEvent("EvolutionSuccess",flurryParams);
	}
	
	/// <summary>
	/// Runs after the evolution animation; clearing isEvolution enables the buttons again before
	/// returning to the equip state.
	/// </summary>
	private void EvolutionEnd(){
		isEvolution = false;
		UIMenu_DetailWeaponInfo.singleton.RevertPosition();
		UIMenu_DetailWeaponInfo.singleton.ClearMaskMethod();
	    UIMenu_Equip.singleton.CommenChangeState(EquipUIState.Equip);
		if(isTutorialEnding){
			GameTutorialManager.singleton.Evolution_End();
		}
		
	}
	
	/// <summary>
	/// param[0] is a server code: -10, -5, -6 and -4 show the account message, -7 the
	/// not-enough-materials message, and any other code the connection error. Closing the dialog
	/// returns to the equip state.
	/// </summary>
	private void EvolutionFailed(string[] param){
		isEvolution = false;
		obj_Mask.SetActive(false);
		ServerLoading.instance.Hidden();
		string content = GlobalText.Connect_Error;
		if(param[0] == "-10"
			||param[0] == "-5"
			||param[0] == "-6"
			||param[0] == "-4"){
			content = GlobalText.LoginFailed_AccountException;
		}else if(param[0] == "-7"){
			content = GlobalText.WeaponEvolution_NotEnoughMaterial;
		}
		DialogManager.instance.Init(GlobalText.Dialog_Social_SomeFriendMax,content, delegate{
			UIMenu_Equip.singleton.CommenChangeState(EquipUIState.Equip);
		});
	}
	#endregion
	
	
	#region Function_Controll
	
	/// <summary>
	/// In the tutorial the weapon matching the first six characters of the tutorial weapon id is
	/// put first and scrolling is stopped. Otherwise weapons at their star cap are hidden, the
	/// equipped one is put first, and scroll buttons appear only for more than four entries.
	/// </summary>
	private void IntoEvolutionPackage(){
		obj_Package.SetActive(true);

		ScrollListManager.instance.UpdatePackageWeaponElements(WayToWeaponList.Equip_Evolution);
		if(IsEvolutionAtTutorial()){
			UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
			ScrollListManager.instance.OneWeaponSetToHead(GameConstant.Tutorial_Evolution_GiveWeaponID.Substring(0,6),
			                ScrollListManager.instance.packageList);
			ScrollListManager.instance.packageList.SettingScrolListStop();
			UIMenu_Tutorial.singleton.Bright_FIrstWeapon_Package();
			GameTutorialManager.singleton.ClosePlotStoryFrame();
			UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
			
		}else{
			ScrollListManager.instance.HiddenMaxStarWeapon(ScrollListManager.instance.packageList);
			ScrollListManager.instance.EquipedWeaponAtHead(ScrollListManager.instance.packageList);
			if(ScrollListManager.instance.packageList.spirits.Count > 4){
				UIMenuControl.singleton.normalWeaponSrollList.ShowWeaponScrollBtn();
			}else{
				UIMenuControl.singleton.normalWeaponSrollList.HideWeaponScrollBtn();
			}
		}
		ScrollListManager.instance.ShowPackageList(ScrollListManager.instance.packageList);
		
	}
	
	
	
	public bool IsEvolutionAtTutorial(){
		int _userProgress = GameRunningData.m_pIns.userInfo.tutorialProgress;
		if(_userProgress == GameConstant.Tutorial_Evolution_BeginningTeachNode){
			return true;
		}else{
			return false;
		}
	}
	
	#endregion
	
	
#region Tutorial_CheckPoint
	private void Tutorial_CheckInfo(){
		if(IsEvolutionAtTutorial()){
			UIMenu_Tutorial.singleton.Equip_Evolution_RestoreMaterial();
			GameTutorialManager.singleton.Evolution_OneKey();
			obj_TutorialScreenMask.SetActive(false);
		}else{
 			obj_TutorialScreenMask.SetActive(false);
		}
	}
#endregion
	
	
	
	#region EvolutionSelectCostPanel
	public GameObject selectPanel;
	public SpriteText costText1, costText2;
	public GameObject coinPic,gemPic;
	/// <summary>
	/// The first line prices the material route: gold when nothing is missing, otherwise gems for
	/// the missing units. The second line prices every required unit in gems for the gem-only
	/// route.
	/// </summary>
	public void selectPanelInit()
	{
		selectPanel.SetActive(true);
		if(leftNum <= 0)
		{
			coinPic.SetActive(true);
			gemPic.SetActive(false);
			costText1.Text = "x" + needCoin;
		}
		else
		{
			coinPic.SetActive(false);
			gemPic.SetActive(true);
			costText1.Text = "x" + needGem;
		}
		costText2.Text = "x" + checkWeaponIfo.GetEvolutionNeedGem(totalNum);
	}
	#endregion
	
	
	#region Btn_Functions
	
	/// <summary>
	/// backType Package makes Invoke_Back hide the package list and slide the evolution root back.
	/// </summary>
	private void Invoke_SelectedWeapon(){
		SoundController.m_pIns.PlaySoundByName("SelectCard");
		backType = BackWayType.Package;
		obj_Back.SetActive(true);
		obj_Back.transform.localPosition = new Vector3(-1345,140,0);
		UIMenu_Equip.singleton.CloseBackBtn();
		UIMenu_Equip.singleton.Root_Evolution.transform.localPosition = new Vector3(1000,0,0);
		IntoEvolutionPackage();
	}
	
	private void Invoke_SelectedWeaponDetail(string _weaponIndex){
		SettingBackBtnLogic();
		UIMenuControl.singleton.DisplayDetailWeaponInfo(
		GameRunningData.m_pIns.package.weapons[int.Parse(_weaponIndex)]);
	}	
	private void Invoke_EvolutionWeaponDetail(string _weaponID){
		SettingBackBtnLogic();
		UIMenuControl.singleton.DisplayDetailWeaponInfo(
		WeaponFactory.Instance().CreateWeapon(_weaponID));
	}
	
	/// <summary>
	/// Marks the back target as DetailInfo and slides the evolution root off-screen, so Invoke_Back
	/// slides it back and hides the info plane.
	/// </summary>
	private void SettingBackBtnLogic(){
		backType = BackWayType.DetailInfo;
        obj_Back.SetActive(true);
        obj_Back.transform.localPosition =new Vector3(-1345,140,0);
        UIMenu_Equip.singleton.CloseBackBtn();
        UIMenu_Equip.singleton.Root_Evolution.transform.localPosition = new Vector3(1000, 0, 0);
	}
	public Weapon CheckWeaponDetailInfo(){
		return checkWeaponIfo;
	}
	
	public void Invoke_CheckMaterialInfo(string _index){
		int index = int.Parse(_index);
		// Tapping a slot past the filled ones does nothing.
		if(index < evolutionMaterials.Count){
			SettingBackBtnLogic();
			UIMenu_DetailWeaponInfo.singleton.DisplayMaterialDeatilInfo(evolutionMaterials[index]);
			if(IsEvolutionAtTutorial()){
				GameTutorialManager.singleton.ClosePlotStoryFrame();
				UIMenu_Tutorial.singleton.ShieldBottomBtns();
			}
		}
	}
	
	/// <summary>
	/// The flag is taken before the checks so a double tap cannot start two requests; each refusal
	/// below releases it, and EvolutionNormal keeps it only once a request is sent.
	/// </summary>
	private void Invoke_Evolution(){
		if(isEvolution){
			return;
		}else{
			isEvolution = true;
		}
		if(curSelectedWeaponIndex== -1){
			DialogManager.instance.Init(GlobalText.WeaponEvolution_Title,GlobalText.WeaponEvolution_SelectWeapon,null);
			isEvolution = false;
		}else if(CheckMaxStar()){
			SoundController.m_pIns.PlaySoundByName("Locked");
			isEvolution = false;
		}else if(CheckMaxLv()){
			SoundController.m_pIns.PlaySoundByName("Locked");
			weaponLvText.SetColor(Color.red);
			isEvolution = false;
			if(!isPlayAnim){
				PlayWarningAnim(weaponLvText.gameObject);
			}
		}else{
			EvolutionNormal();
		}
			
	}
	
	/// <summary>
	/// Opens the cost panel instead of sending a request; in the tutorial it only advances the
	/// tutorial step. The panel's buttons check isEvolution themselves.
	/// </summary>
	private void Invoke_Evolution_Gem(){
		if(IsEvolutionAtTutorial()){
			UIMenu_Tutorial.singleton.Equip_Evolution_RestoreOneKey();
			GameTutorialManager.singleton.Evolution_Starting();
		}else if(curSelectedWeaponIndex == -1){
			DialogManager.instance.Init(GlobalText.WeaponEvolution_Title,GlobalText.WeaponEvolution_SelectWeapon,null);
		}else if(CheckMaxStar()){
			SoundController.m_pIns.PlaySoundByName("Locked");
		}else if(CheckMaxLv()){
			SoundController.m_pIns.PlaySoundByName("Locked");
			weaponLvText.SetColor(Color.red);
			if(!isPlayAnim){
				PlayWarningAnim(weaponLvText.gameObject);
			}
		}else{
			selectPanelInit();
		}
	}
	
	/// <summary>
	/// backType, set by the last navigation, decides which panel to undo.
	/// </summary>
	private void Invoke_Back(){
		SoundController.m_pIns.PlaySoundByName("Back");
		if(backType == BackWayType.BackToMain){
			UIMenu_Equip.singleton.CommenChangeState(EquipUIState.Equip);
		}else if(backType == BackWayType.DetailInfo){
			UIMenu_Equip.singleton.Root_Evolution.transform.localPosition = new Vector3(0,0,0);
			UIMenu_Equip.singleton.OpenBackBtn();
			UIMenuControl.singleton.WeaponInfoPlane.SetActive(false);
		}else if(backType == BackWayType.Package){
			UIMenu_Equip.singleton.Root_Evolution.transform.localPosition = new Vector3(0,0,0);
			ScrollListManager.instance.HidePackageList(ScrollListManager.instance.packageList);
			ScrollListManager.instance.packageList.HideWeaponScrollBtn();
			UIMenu_Equip.singleton.OpenBackBtn();
			obj_Package.SetActive(false);
		}
		if(IsEvolutionAtTutorial()){
			UIMenu_Tutorial.singleton.RestoreBottomBtns();
			GameTutorialManager.singleton.OpenPlotStoryFrame();
		}
	}
	
	private void Invoke_EvolutionWithMaterial(){
		if(isEvolution){
			return;
		}
		EvolutionShortCut(true);
	}
	private void Invoke_EvoltionWithGem(){
		if(isEvolution){
			return;
		}
		EvolutionShortCut(false);
	}
	private void Invoke_ClosePanel(){
		selectPanel.SetActive(false);
	}
	
	#endregion
	
	#region EvolutionCondition
	/// <summary>
	/// Star caps: Magnum stops at 3, Desert_Eagle at 4 and every other weapon at 5; at or above the
	/// cap evolution is refused.
	/// </summary>
	private bool CheckMaxStar(){
		if(checkWeaponIfo.WeaponName == WEAPON_NAME.Magnum && checkWeaponIfo.star >= 3){
			return true;
		}else if(checkWeaponIfo.WeaponName == WEAPON_NAME.Desert_Eagle && checkWeaponIfo.star >= 4){
			return true;
		}else if(checkWeaponIfo.star >= 5){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns true, which blocks evolution, while the weapon's level is below its maximum, and
	/// opens a dialog whose confirm leads to the strengthen menu. A weapon at its maximum level
	/// returns false and may evolve.
	/// </summary>
	private bool CheckMaxLv(){
		if(checkWeaponIfo.Level < checkWeaponIfo.GetMaxLv()){
			DialogManager.instance.Init(GlobalText.WeaponEvolution_Title,GlobalText.WeaponEvolution_NotEnoughLv,
			delegate{
				UIMenu_Equip.singleton.EnterStrengthMenu();
			},null);
			return true;
		}
		return false;
	}
	#endregion
}

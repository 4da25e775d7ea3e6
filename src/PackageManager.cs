/*
 * Shows every package weapon, starting at index 0, in package frames, and routes a tapped index
 * according to currentState, which SetCurrentState sets. The index goes to UIMenu_EquipControl as
 * Invoke_SelectWeapon, StrengthWeapon, EvolutionWeapon or DetailWeaponInfo for states 1 to 4, and
 * to UIMenu_SellControl as MakrUpTheWeapon for state 5. Any other state does nothing.
 */
using UnityEngine;

public class PackageManager : ListManager {

	private int currentState;
	public override void Init(){
		package 		= GameRunningData.m_pIns.package;
		ItemNumber 		= package.weapons.Count;
		originNumber	= 0;
		weaponFrame		= FrameType.PackageWeapon;
		curDataInfo		= DataSort.Package;
		
	}

	public override void Invoke_Item (string _str)
	{
		currentSelected 		= int.Parse(_str);

		GameObject _obj_Equip	= GameObject.Find("UIMenu_EquipControl");
		GameObject _obj_Sell	= GameObject.Find("UIMenu_SellControl");
		
		if(currentState == 1){

			// In state 1, a weapon already held in any of GameRunningData's three current weapon
			// slots is ignored and the list stays.
			if(GameRunningData.m_pIns.curPriWeaponIndex 	== currentSelected ||
				GameRunningData.m_pIns.curSecWeaponIndex 	== currentSelected || 
				GameRunningData.m_pIns.curThiWeaponIndex 	== currentSelected ){
				return;
			}

			if(_obj_Equip != null){
				_obj_Equip.SendMessage("Invoke_SelectWeapon", _str);
				RemoveItems();
			}else{
				Debug.LogError(" controller == null ");
			}
				
			
		}else if(currentState == 2){
			if(_obj_Equip != null){
				_obj_Equip.SendMessage("StrengthWeapon" , currentSelected);
				// States 1 to 3 clear the list after sending, while states 4 and 5 keep it shown.
				RemoveItems();
			}
		}else if(currentState == 3){
			if(_obj_Equip != null){
				_obj_Equip.SendMessage("EvolutionWeapon" , currentSelected);
				RemoveItems();
			}
		}else if(currentState == 4){
			if(_obj_Equip != null){
				_obj_Equip.SendMessage("DetailWeaponInfo" , currentSelected);
			}
		}else if(currentState == 5){
			if(_obj_Sell != null){
				_obj_Sell.SendMessage("MakrUpTheWeapon" , currentSelected);
			}
		}
		
		
	}
	
	public void SetCurrentState(int _state){
		currentState = _state;
	}
	
	public void SetCurWayToPackage(WayToPackage _way){
		// enterWay decides which level label SetWeaponInfo_2 shows.
		enterWay = _way;
	}
}

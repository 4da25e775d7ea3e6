/*
 * Sets the list to show every weapon in the global package with gashapon frames. A tap forwards
 * the index to UIMenu_GashaponControl and clears the list.
 */
using UnityEngine;

public class LotteryManager : ListManager {
	
	public override void Init(){
		package 		= GameRunningData.m_pIns.package;
		ItemNumber 		= package.weapons.Count;
		
		weaponFrame		= FrameType.GashaponWeapon;
		enterWay		= WayToPackage.None;
		
		curDataInfo		= DataSort.Package;
		
	}
	
	public override void Invoke_Item (string _str)
	{
		currentSelected = int.Parse(_str);
		GameObject _obj = GameObject.Find("UIMenu_GashaponControl");
		if(_obj != null){
			_obj.SendMessage("Invoke_SelectWeapon" , _str);
		}else{
			Debug.LogError(" controller == null ");
		}
		
		RemoveItems();
	}
}

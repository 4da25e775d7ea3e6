/*
 * The two cards of the evolution panel: the weapon chosen to evolve and what it becomes
 * (Weapon.GetEvolutionWeapon). InitTheSelectedWeapon takes the chosen weapon's bag id, -1 for none,
 * which leaves both cards empty and makes the chosen card pick a weapon (UIMenu_Evolution's
 * Invoke_SelectedWeapon). With a weapon, tapping a card opens the details of that weapon
 * (Invoke_SelectedWeaponDetail with the bag id, Invoke_EvolutionWeaponDetail with the evolved
 * weapon's identifier).
 */
using UnityEngine;

public class Evolution_SelectedWeapon : MonoBehaviour {

	public SmallWeaponInfo		curWeaponInfo;			// 进化前
	public SmallWeaponInfo		evolutionWeaponInfo;	// 进化后
	public UIButton				button_CurWeapon;
	public UIButton				button_EvolutionWeapon;

	public void InitTheSelectedWeapon (int _index)
	{
		button_CurWeapon.scriptWithMethodToInvoke = UIMenu_Evolution.singleton;
		button_EvolutionWeapon.scriptWithMethodToInvoke = UIMenu_Evolution.singleton;

		Weapon weapon = null;
		if (_index != -1) {
			GameRunningData.m_pIns.package.weapons.TryGetValue(_index, out weapon);
		}
		if (weapon == null) {
			curWeaponInfo.InitNullDetailInfo();
			evolutionWeaponInfo.InitNullDetailInfo();
			button_CurWeapon.methodWithParam = "Invoke_SelectedWeapon";
			button_EvolutionWeapon.methodWithParam = string.Empty;
			return;
		}

		curWeaponInfo.InitWeaponDetailInfo(weapon);
		button_CurWeapon.methodWithParam = "Invoke_SelectedWeaponDetail(" + _index + ")";

		// Null at the top star: the evolved card stays empty.
		Weapon evolved = weapon.GetEvolutionWeapon();
		if (evolved == null) {
			evolutionWeaponInfo.InitNullDetailInfo();
			button_EvolutionWeapon.methodWithParam = string.Empty;
		}
		else {
			evolutionWeaponInfo.InitWeaponDetailInfo(evolved);
			button_EvolutionWeapon.methodWithParam = "Invoke_EvolutionWeaponDetail(" + evolved.GetWeaponIdentifier() + ")";
		}
	}
}

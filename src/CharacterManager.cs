/*
 * Places the player's character, and a friend character when the stage allows one, and applies
 * level-based facades to them. PreInit chooses solo play when the current sub-stage is in the solo
 * stage list or no friend weapons are set. It then moves the characters to the matching positions
 * and calls each one's PreInit through SendMessage, which reaches the private PreInit methods by
 * name.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
	public GameObject Obj_MyCharactor;
	
	public GameObject Obj_FriendCharactor;
	
	public Transform Position_1P;
	
	public Transform Position_2P;
	
	public Transform Position_Solo;
	
	private bool hasFriend;
	
	private void Awake()
	{
	}
	
	private void Start()
	{
		// Start applies the player's facade; the friend's facade is applied in PreInit.
		this.ChangeFacade(this.Obj_MyCharactor, GameRunningData.m_pIns.userInfo.level);
	}
	
	private void Update()
	{
	}
	
	public void PreInit()
	{
		// Starts by assuming a friend; any match in the solo stage list, or an empty friend weapon
		// list, turns it off.
		this.hasFriend = true;
		for (int i = 0; i < CombatData.m_pIns.soloStages.Length; i++)
		{
			if (GameRunningData.m_pIns.currentSubStage == CombatData.m_pIns.soloStages[i])
			{
				this.hasFriend = false;
			}
		}
		if (GameRunningData.m_pIns.curFriendWeaponIndex.Length <= 0)
		{
			this.hasFriend = false;
		}
		this.Obj_MyCharactor.SetActive(true);
		this.Obj_MyCharactor.SendMessage("PreInit");
		if (this.hasFriend)
		{
			this.Obj_MyCharactor.transform.position = this.Position_1P.position;
			this.Obj_FriendCharactor.SetActive(true);
			this.Obj_FriendCharactor.transform.position = this.Position_2P.position;
			this.Obj_FriendCharactor.SendMessage("PreInit");
			this.ChangeFacade(this.Obj_FriendCharactor, GameRunningData.m_pIns.selectFriend.level);
		}
		else
		{
			this.Obj_MyCharactor.transform.position = this.Position_Solo.position;
			this.Obj_FriendCharactor.SetActive(false);
		}
	}
	
	public void ChangeFacade(GameObject _obj, int _userLevel)
	{
		// Below the first threshold nothing is sent and the default sprites remain. Levels from
		// Lv1 up to but not including Lv2 get facade 1, and Lv2 or higher get facade 2.
		if (_userLevel < GameConstant.ChangeFacadeLv1)
		{
			return;
		}
		if (_userLevel >= GameConstant.ChangeFacadeLv1 && _userLevel < GameConstant.ChangeFacadeLv2)
		{
			_obj.SendMessage("ChangeFacade", 1);
		}
		else if (_userLevel >= GameConstant.ChangeFacadeLv2)
		{
			_obj.SendMessage("ChangeFacade", 2);
		}
	}
}

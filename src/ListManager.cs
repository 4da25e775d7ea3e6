/*
 * Builds a two-row grid of weapon entries under Root_List and lets the player drag it sideways.
 * Awake measures the column and row steps from the placement markers, then calls the virtual Init,
 * which subclasses use to set the package, item count, frame type and data source. CreateItems
 * instantiates one Item per index from originNumber up to ItemNumber. It fills each item's child
 * pictures through the helper that weaponFrame selects, and gives each item a button that sends
 * "Invoke_Item(index)" for subclasses to handle. While isStartMoving is set, Update drives
 * MovePanel and Move, which clamp Root_List's x between dragMin and dragMax. RemoveItems destroys
 * tagged objects and then calls Reset, which clears state and calls Init again.
 */
using UnityEngine;

public class ListManager:MonoBehaviour{
	// the transform of object 'List'
	public GameObject	Root_List  ;
	
	public string 		x_______;
	// position of 'Panel_Origin'
	public Transform	Position_Panel_Origin  ;
	
	// position for creating items
	public Transform	Position_1st_Item  ;
	public Transform	Position_2nd_Item  ;
	public Transform	Position_3rd_Item  ;
	
	// control how many units can be moved
	public Transform	Position_Panel_Up;
	public Transform	Position_Panel_Down;
	public Transform	Position_Panel_Left;
	public Transform	Position_Panel_Right;
	
	/// <summary>
	/// Reference resolution that only Move uses to turn the bound markers' world coordinates into
	/// screen pixels.
	/// </summary>
	private int			resolution_Height = 480;
	private int			resolution_Width = 800;
	
	public string 		x_____;
	// the main camera
	public Camera		camera;
	public float		moveSpeed;
	
	public string       x______;
	// the item is prefab
	public GameObject	Item;
	
	// the picture display when create item
	// 1. background, 2. sprite contain 
	public GameObject[]	Pic_Components;
	
	public GameObject[]	Pic_Weapon;		
	
	// the prefab to hold sprite
	public GameObject	Sprite_Weapon;
	
	// the frame for enhance ui
	public GameObject   Frame_Weapon;
	
	public GameObject   Button_Item;
	
	public GameObject	Button_DetailInfo;
	
	// the number of items we wanted to create
	public int			ItemNumber;
	/// <summary>
	/// First index to create. When it is nonzero, CreateItems uses its own counter so the first
	/// created item still takes the first grid slot.
	/// </summary>
	public int			originNumber;
	
	public FrameType weaponFrame;
	public System.Collections.Generic.Dictionary<int , int> WeaponIndex;
	
	//the region of Move
	float spacingX, spacingY;
	Vector2 touchPos;
	Vector2 originPosition;
	/// <summary>
	/// Transforms of the first and last created items, set in CreateItems and read only to compute
	/// dragMin.
	/// </summary>
	Transform		Posstion_FirstItem;
	Transform		Posstion_LastItem;
	/// <summary>
	/// isMoving is true from the first in-bounds touch sample until release. isCreated blocks a
	/// second CreateItems until Reset clears it.
	/// </summary>
	bool			isMoving;
	float			offset;
	float			dragMax;
	float			dragMin;
	bool			isCreated;
	
	// select events
	public int 		currentSelected;
	
	public Package	package;
	public System.Collections.Generic.Dictionary<string , FriendInfo> friendsDic;
		
	public SpriteText spriteText;
	public SpriteText path;
		
	public WayToPackage enterWay;
	
	/// <summary>
	/// Pic_Tick objects gathered by SetWeaponInfo in creation order. They are cleared by Reset and
	/// at the start of each CreateItems.
	/// </summary>
	public System.Collections.Generic.List<GameObject> equip_Ticks;
	
	public DataSort curDataInfo;
	
	// Use this for initialization
	
	private void Awake(){
		// offset distance
		spacingX = Position_3rd_Item.transform.position.x - Position_1st_Item.transform.position.x;
		// Row step. It is positive when the second marker sits below the first, so CreateItems
		// subtracts it to put odd slots on the lower row.
		spacingY = Position_1st_Item.transform.position.y - Position_2nd_Item.transform.position.y;
		
		
		// the dictionary save objName and weapon info
		WeaponIndex = new System.Collections.Generic.Dictionary<int, int>();
		equip_Ticks = new System.Collections.Generic.List<GameObject>();
		
		friendsDic	= new System.Collections.Generic.Dictionary<string, FriendInfo>();
		
		// Init runs after the spacing and collections exist, so an override can rely on them.
		Init();
		
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	virtual public void Init(){}
	
	/// <summary>
	/// Invokes the item.
	/// </summary>
	/// <param name='_str'>
	/// _str.
	/// </param>
	virtual public void Invoke_Item(string _str){}
	
	/// <summary>
	/// do reset things.
	/// </summary>
	public void Reset(){
		
		// Clearing isStartMoving stops Update from calling MovePanel until CreateItems turns it
		// back on.
		isStartMoving	= false;
		isMoving		= false;
		isCreated		= false;
		// Snaps the list back to its origin so any scroll offset from before is dropped.
		Root_List.transform.position	= Position_Panel_Origin.transform.position;
		
		// reset select
		currentSelected					= -1;
		
		// reset equip ticks
		equip_Ticks.Clear();
		
		// Zero bounds pin Root_List at x 0 until CreateItems recomputes them for a longer list.
		dragMax 		= 0;
		dragMin			= 0;
		
		Init();
	}
	
	
	// Update is called once per frame
	virtual public void Update ()
	{
		if(isStartMoving == true){
			MovePanel();
		}
	}
	
	/// <summary>
	/// Returns false in every case, so MovePanel always goes on to read input.
	/// </summary>
	bool IsReturn(){
		
		
		
		return false;
	}
	
	/// <summary>
	/// Creates the items.
	/// </summary>
	public void CreateItems(){
		
		// Only Reset clears isCreated, so repeated calls add no duplicates.
		if(isCreated == true)
			return;
		
		isStartMoving = true;
		
		// When ItemNumber is four or fewer, dragging stays off.
		if(ItemNumber <= 4){
			isStartMoving = false;
		}
		
		// Writes the data path and item count into spriteText, and the streaming assets path into
		// path.
		spriteText.Text = Application.dataPath + " Friends = " + ItemNumber + " ";
		path.Text		= Application.streamingAssetsPath + string.Empty;
		
		GameObject _newItem , _newChild , _newButton;
		Vector3 _pos;
		float _value;
		int x = 0;
		
		equip_Ticks.Clear();
		
		// Slot layout when originNumber is 0: i=0 goes to column 0 top, i=1 to column 0 one row
		// down, i=2 to column 1 top, i=3 to column 1 bottom. i/2 is integer division, so two items
		// share each column.
		for(int i = originNumber ; i < ItemNumber ; ++ i){
			if(originNumber == 0){
				_value = 0;
				if(i % 2 != 0){
					_value = - spacingY;
				}
				
				_pos = new Vector3(Position_1st_Item.position.x + i/2 * spacingX , Position_1st_Item.position.y + _value, 0);
			}else{
				// Same layout driven by x, which starts at 0. For example, with originNumber 3,
				// i=3 takes column 0 top and i=4 takes column 0 bottom.
				_value = 0;
				if(x % 2 != 0){
					_value = - spacingY;
				}
			
				// x++ uses the old value in the division and then increments it, so the row test
				// above and the column here refer to the same slot.
				_pos = new Vector3(Position_1st_Item.position.x + (x ++ / 2) * spacingX , Position_1st_Item.position.y + _value, 0);
			}
			
			Weapon _weapon = new Weapon();
			
			// Both social cases keep a fresh Weapon. Package and Stage_FriendSelect index
			// package.weapons by i, so the list must hold more than ItemNumber-1 entries.
			switch(curDataInfo){
			case DataSort.Social_MyFriend:
				break;
			case DataSort.Package:
				_weapon = package.weapons[i];
				break;
			case DataSort.Social_FriendRequest:
				break;
			case DataSort.Stage_FriendSelect:
				_weapon = package.weapons[i];
				break;
			}
			
			
			_newItem = (GameObject)Instantiate(Item , _pos , Quaternion.identity);
			_newItem.transform.parent = Root_List.transform;
			// The item's name is its index as text, and the button's invoke string is built from
			// it.
			_newItem.name = (i) + string.Empty;
			
			// The first item is the one at originNumber and the last is at ItemNumber-1. dragMin
			// reads both only when more than four items are created.
			if(i == originNumber)
				Posstion_FirstItem	= _newItem.transform;
			else if(i == ItemNumber - 1)
				Posstion_LastItem	= _newItem.transform;
			
			// For the weapon frames, component 2 gets the stat bars and component 1 gets stars,
			// level and attribute; other indices are left as cloned. SellWeapon passes every
			// component to the lottery helper.
			for(int j = 0 ; j < Pic_Components.Length ; ++ j){
				_newChild = (GameObject)Instantiate(Pic_Components[j] , new Vector3(0 , 0 , 0) , Quaternion.identity);
				
				_newChild.transform.parent = _newItem.transform;
				// The prefab's own position becomes the local offset, so each clone sits in the
				// same place relative to its item.
				_newChild.transform.localPosition = new Vector3(Pic_Components[j].transform.position.x, Pic_Components[j].transform.position.y ,Pic_Components[j].transform.position.z);
				_newChild.transform.localScale = new Vector3(Pic_Components[j].transform.localScale.x, Pic_Components[j].transform.localScale.y, Pic_Components[j].transform.localScale.z);
				
				
				switch(weaponFrame){
				case FrameType.Stage_FriendWeapon:
				case FrameType.Social_FriendWeapon:
				case FrameType.PackageWeapon:
				case FrameType.GashaponWeapon:
					if(j == 2){
						SetWeaponInfo(_newChild, _weapon , i);
					}
					else if(j == 1){
						SetWeaponInfo_2(_newChild, _weapon);
					}
					
					break;
				case FrameType.SellWeapon:
				
					SetWeaponInfo_Lottery(_newChild, i);
					
					break;
				default:
					break;
				}
					
				
				
			}
			
			// Renames the referenced Sprite_Weapon object itself before cloning, then copies that
			// name onto the clone.
			Sprite_Weapon.transform.name = _weapon.WeaponName.ToString();
			_newChild = (GameObject)Instantiate(Sprite_Weapon , new Vector3(0 , 0 , 0) , Quaternion.identity);
			_newChild.transform.name = Sprite_Weapon.transform.name;
			// Child 0 is the clone of Pic_Components[0], since it was parented first.
			_newChild.transform.parent = _newItem.transform.GetChild(0).transform;
			_newChild.transform.localScale = new Vector3(.5f,.5f,.5f);
			_newChild.transform.localPosition = new Vector3(0,0,0);
			WeaponManager.Instance.ChangeStyle(_weapon , _newChild.GetComponent<EasyMotion2D.SpriteAnimation>()); 
			
			
			// The button is placed 10 units nearer in z than the item. The localPosition below
			// keeps that z and takes x and y from the prefab.
			_newButton = (GameObject)Instantiate(Button_Item , new Vector3(_newItem.transform.position.x, _newItem.transform.position.y ,_newItem.transform.position.z - 10),Quaternion.identity);
			_newButton.transform.parent = _newItem.transform;
			_newButton.transform.localPosition = new Vector3(Button_Item.transform.position.x, Button_Item.transform.position.y, _newButton.transform.localPosition.z);
			
			// For an item named "5" this gives "Invoke_Item(5)", which SetInvokeString receives
			// through SendMessage.
			string _str = "Invoke_Item(" + _newButton.transform.parent.transform.name + ")";
			_newButton.SendMessage("SetInvokeString" , _str);
			
			// place button_detail
			if(Button_DetailInfo != null){
				_newButton = (GameObject)Instantiate(Button_DetailInfo , new Vector3(0 , 0 , 0) , Quaternion.identity);
				_newButton.transform.parent = _newItem.transform;
				_newButton.transform.localPosition = new Vector3(Button_DetailInfo.transform.position.x, Button_DetailInfo.transform.position.y, Button_DetailInfo.transform.position.z);
			}
			
			// Set inside the loop, so if no index is created isCreated stays false.
			isCreated = true;
		}
		
		
		// Example: first item at x -300 and last at 500 give dragMin = -500 - (-300) - 80 = -280.
		// Root_List can then slide 280 units left of x 0 but never right of it.
		if(ItemNumber - originNumber > 4){
			dragMax 		= 0;
			dragMin			= - Posstion_LastItem.position.x - Posstion_FirstItem.position.x - 80;
		}
		
		
		
	}
	
	private void SetWeaponInfo_2(GameObject _obj , Weapon _weapon){
	
		GameObject _frame		= _obj.transform.FindChild("Pic_Frame").gameObject;
		
		//set star level
		Transform _star		= _obj.transform.FindChild("Rarity");
		// Turns on star1 up to starN for N = star. Stars above that are not turned off here.
		for(int i = 0 ; i < _weapon.star ; ++ i){
			_star.FindChild("star" + (i + 1)).gameObject.active = true;
		}
		
		//set rank
		if(weaponFrame == FrameType.Stage_FriendWeapon){
			SpriteText _title		= _obj.transform.FindChild("Tittle_WeaponRank").GetComponent<SpriteText>();
			_title.Text				= "Lv." + _weapon.Level;
		}else{
			Transform _level			= _obj.transform.FindChild("Rank");
			SpriteText _title			= _level.FindChild("Tittle_WeaponRank").GetComponent<SpriteText>();
			GameObject _title_package	= _level.FindChild("Tittle_WeaponRank_Package").gameObject;
			SpriteText _title_package1	= _level.FindChild("Tittle_WeaponRank_Package1").GetComponent<SpriteText>();
			
			// Entry from the package or social screens shows the number-only package label, while
			// the other listed ways show "Lv." text. Unlisted values leave both labels as they
			// were cloned.
			switch(enterWay){
			case WayToPackage.None:
			case WayToPackage.Click_Equipment:
			case WayToPackage.Click_Strength:
			case WayToPackage.Click_Evolution:
			case WayToPackage.Click_Sell:
				_title.Text = "Lv." + _weapon.Level;
				_title_package.active = false;
				_title_package1.gameObject.active = false;
				break;
			case WayToPackage.Click_Package:
			case WayToPackage.SocialElse:
				_title_package1.Text = _weapon.Level + string.Empty;
				_title_package.active = true;
				_title.gameObject.active = false;
				break;
			}
			
			
			// locked or unLocked
			if(_obj.transform.FindChild("Pic_Locked") != null && _obj.transform.FindChild("Pic_UnLocked") != null){
				GameObject _Lock 		= _obj.transform.FindChild("Pic_Locked").gameObject;
				GameObject _UnLock		= _obj.transform.FindChild("Pic_UnLocked").gameObject;
				
				if(_weapon.locked == 1){
					_Lock.active		= true;
					_UnLock.active		= false;
				}else if(_weapon.locked == 0){
					_Lock.active		= false;
					_UnLock.active		= true;
				}
			}
			
		}
		
		//set attribute
		EasyMotion2D.SpriteAnimation _attribute			= _obj.transform.FindChild("Weapon_Attribute").GetComponent<EasyMotion2D.SpriteAnimation>();
		// UIMenuControl.singleton maps the weapon's Color to the animation to play.
		_attribute.Play(UIMenuControl.singleton.GetWeaponAttribute(_weapon.Color));
		
		if(_obj.transform.FindChild("Tittle_FriendValue")!= null){
			SpriteText _friendValue			= _obj.transform.FindChild("Tittle_FriendValue").GetComponent<SpriteText>();
			// Random.Range with ints excludes the maximum, so the shown value runs from +5 to +49.
			_friendValue.Text					= "+" + Random.Range(5 , 50);
		}
		
	}
	
	/// <summary>
	/// Sets the weapon info.
	/// </summary>
	/// <param name='_obj'>
	/// _obj.
	/// </param>
	/// <param name='_weapon'>
	/// _weapon.
	/// </param>
	private void SetWeaponInfo(GameObject _obj , Weapon _weapon , int _index){
		UIProgressBar _attack		= _obj.transform.FindChild("Attack").FindChild("Bar_Attack").GetComponent<UIProgressBar>();
		// Bars take a stat divided by its GameConstant maximum.
		_attack.Value				= _weapon.damage / GameConstant.MaxAttack;
		
		UIProgressBar _speed		= _obj.transform.FindChild("FiringRate").FindChild("Bar_Rate").GetComponent<UIProgressBar>();
		_speed.Value				= _weapon.rate / GameConstant.MaxRate;
		
		UIProgressBar _capacity		= _obj.transform.FindChild("Capacity").FindChild("Bar_Capacity").GetComponent<UIProgressBar>();
		// Casting to float keeps the ratio from truncating. For example, capacity 30 with a
		// maximum of 120 gives 0.25.
		_capacity.Value				= ((float)_weapon.capacity) / ((float)GameConstant.MaxCapacity);
		
		SpriteText _name		= _obj.transform.FindChild("Tittle_Name").GetComponent<SpriteText>();
		_name.Text					= _weapon.WeaponName.ToString();
		
		if(_obj.transform.FindChild("Pic_YiJun")!= null && _obj.transform.FindChild("Pic_YouJun")!= null){
			// Random.Range(0, 2) yields 0 or 1, so each icon is shown about half the time.
			int _rarity				= Random.Range(0 , 2);
			if(_rarity == 0){
				_obj.transform.FindChild("Pic_YiJun").gameObject.active		= true;
				_obj.transform.FindChild("Pic_YouJun").gameObject.active	= false;
			}else{
				_obj.transform.FindChild("Pic_YiJun").gameObject.active		= false;
				_obj.transform.FindChild("Pic_YouJun").gameObject.active		= true;
			}
		}
		
		if(weaponFrame != FrameType.Stage_FriendWeapon){
			if(_obj.transform.FindChild("Pic_Equip") != null){
				GameObject _eqiup	= _obj.transform.FindChild("Pic_Equip").gameObject;
				
				bool _state			= false;
				// Compares the item index with the first three entries of package.currentEquips,
				// and shows the equip mark if any of them match.
				for(int i = 0; i < 3 ; ++ i){
					if(package.currentEquips[i] == _index)
						_state = true;
				}
				
				if(_state == true)
					_eqiup.active		= true;
				else
					_eqiup.active		= false;
			}
			
			if(_obj.transform.FindChild("Pic_Tick") != null){
				GameObject _tick		= _obj.transform.FindChild("Pic_Tick").gameObject;
				
				// The tick starts hidden and is kept in equip_Ticks in the same order as the
				// items.
				_tick.active			= false;
				equip_Ticks.Add(_tick);
			}
		}
			
	}
	
	/// <summary>
	/// Sets the weapon tick.
	/// </summary>
	public void SetWeaponTick(int _index){
		
	}
	
	/// <summary>
	/// Socials the set friend tick.
	/// </summary>
	/// <param name='_index'>
	/// _index.
	/// </param>
	public void Social_SetFriendTick(int _index){
		
	}
	
	/// <summary>
	/// Sets the lottery weapon info.
	/// </summary>
	/// <param name='_obj'>
	/// _obj.
	/// </param>
	private void SetWeaponInfo_Lottery(GameObject _obj , int _index){
		// set weaponInfo
		Weapon _weapon			= GameRunningData.m_pIns.package.weapons[_index];
		SpriteText _name		= _obj.transform.FindChild("Tittle_Name").GetComponent<SpriteText>();
		_name.Text				= _weapon.WeaponName.ToString();
		SpriteText _rank		= _obj.transform.FindChild("Tittle_Rank").GetComponent<SpriteText>();
		_rank.Text				= "Lv" + _weapon.Level;
		
		// set star
		Transform _star		= _obj.transform.FindChild("Rarity");
		// Activates star1 up to starN in the same way as SetWeaponInfo_2.
		for(int i = 0 ; i < _weapon.star ; ++ i){
			_star.FindChild("star" + (i + 1)).gameObject.active = true;
		}
		
		// set quality
		PackedSprite _quality	= _obj.transform.FindChild("Pic_Frame").GetComponent<PackedSprite>();
		
		// set top
		PackedSprite _top		= _obj.transform.FindChild("Pic_Top").GetComponent<PackedSprite>();
		
		
	}
	/// <summary>
	/// Refreshes the item UI.
	/// </summary>
	/// <param name='_obj'>
	/// _obj.
	/// </param>
	private void FreshItemUI(GameObject _obj){
	}
	
	
	/// <summary>
	/// Creates the single item.
	/// </summary>
	/// <param name='_weapon'>
	/// _weapon.
	/// </param>
	/// <param name='_parent'>
	/// _parent.
	/// </param>
	/// <param name='_pos'>
	/// _pos.
	/// </param>
	/// <param name='_scale'>
	/// _scale.
	/// </param>
	public void CreateSingleItem(Weapon _weapon , GameObject _parent , Vector3 _pos , Vector3 _scale){
		// Destroy takes effect at the end of the frame, so old children still exist while the new
		// sprite is added.
		if(_parent.transform.childCount > 0){
			foreach(Transform child in _parent.transform){
				Destroy(child.gameObject);
			}
		}
		
		GameObject _itemWeapon = (GameObject)Instantiate( Sprite_Weapon , new Vector3(0 , 0 ,0 ) , Quaternion.identity);
		_itemWeapon.transform.parent = _parent.transform;
		_itemWeapon.transform.localPosition = _pos;
		_itemWeapon.transform.localScale	= _scale;		
				
		EasyMotion2D.SpriteAnimation _image  = _itemWeapon.GetComponent<EasyMotion2D.SpriteAnimation>();
		
		// WeaponManager.Instance.ChangeStyle applies the weapon's look to the cloned sprite's
		// animation component.
		WeaponManager.Instance.ChangeStyle(_weapon , _image);
		
	}
	
	/// <summary>
	/// Creates the single weapon_ lottery.
	/// </summary>
	private void CreateSingleWeapon_Lottery(){
		
		// Builds one entry named "0" at the first slot. A frame sits 5 units behind it, and a
		// nested Item clone named Weapon holds the sprite at scale .56.
		GameObject _newItem = (GameObject)Instantiate( Item , Position_1st_Item.position , Quaternion.identity);
		_newItem.transform.parent = Root_List.transform;
		_newItem.name = "0";
		
		GameObject _Frame = (GameObject)Instantiate( Frame_Weapon , new Vector3(0 , 0 ,0) , Quaternion.identity);
		_Frame.transform.parent = _newItem.transform;
		_Frame.transform.localPosition = new Vector3(0 , 0 ,5);
		
		GameObject _newChild = (GameObject)Instantiate( Item , Position_1st_Item.position , Quaternion.identity);
		_newChild.transform.parent = _newItem.transform;
		_newChild.name = "Weapon";
		
		
		Weapon _weapon = GameRunningData.m_pIns.package.weapons[originNumber];
		
		Vector3 _pos = new Vector3(0 , 0 , 0);
		CreateSingleItem(_weapon , _newChild , _pos , new Vector3(.56f, .56f, .56f));
		
		
		
		_Frame = (GameObject)Instantiate(Button_Item , new Vector3(_newItem.transform.position.x, _newItem.transform.position.y ,_newItem.transform.position.z - 10),Quaternion.identity);
		_Frame.transform.parent = _newItem.transform;
		_Frame.transform.localPosition = new Vector3(Button_Item.transform.position.x, Button_Item.transform.position.y, _Frame.transform.localPosition.z);
		
		// The button sends originNumber, not the item name "0".
		string _str = "Invoke_Item(" + originNumber + ")";
		_Frame.SendMessage("SetInvokeString" , _str);
		
		isCreated = true;
		
	}
	
	
	/// <summary>
	/// Removes the items.
	/// </summary>
	public void RemoveItems(){
		// FindGameObjectsWithTag returns only active objects tagged Item anywhere in the scene,
		// not just those under Root_List.
		GameObject[] _items = GameObject.FindGameObjectsWithTag("Item");
		
		foreach(GameObject _gameObj in _items){
			Destroy(_gameObj);
		}
		
		Reset();
	}
	
	
	/// <summary>
	/// remove all item
	/// </summary>
	public void RemoveSingleItem(){
		// Destroys every active object tagged Weapon and leaves the list state as it is.
		GameObject[] _items = GameObject.FindGameObjectsWithTag("Weapon");
		
		foreach(GameObject _gameObj in _items){
			Destroy(_gameObj);
		}
	}
	
	/// <summary>
	/// move the panel
	/// </summary>
	
	bool isStartMoving;
	void MovePanel(){
		
		if(IsReturn()){
			Debug.LogError("Error");
			return ;
		}
		
		// if is editor , the input is form mouse
		if(Application.isEditor){
			if(Input.GetMouseButton(0)){
				touchPos	= new Vector2(Input.mousePosition.x , Input.mousePosition.y);
				
				Move();	
			}else if(Input.GetMouseButtonUp(0) == true && isMoving == true){
				isMoving = false;
				return;
			}
		}else{
			// On devices only the first touch steers the list.
			if(Input.touches.Length > 0){
				touchPos	= Input.touches[0].position;

				Move();	
			}else if(Input.touches.Length == 0 && isMoving == true){
				isMoving = false;
				return ;
			}
		}
	}
	
	void Move(){
		// Treats marker coordinates as offsets from the screen centre in an 800x480 space, scaled
		// to the real screen. For example, Down.y -100 on a 960-pixel-high screen gives
		// 960*(240-100)/480 = 280, so touches below 280 are ignored.
		if(touchPos.y < Screen.height * (resolution_Height / 2 + Position_Panel_Down.position.y) / resolution_Height || 
			 	touchPos.y > Screen.height * (resolution_Height / 2 + Position_Panel_Up.position.y) / resolution_Height ||
			 	touchPos.x < Screen.width * (resolution_Width / 2 + Position_Panel_Left.position.x) / resolution_Width ||
			 	touchPos.x > Screen.width * (resolution_Width / 2 + Position_Panel_Right.position.x) / resolution_Width){
			return;
		}
		
		// if first touch
		if(!isMoving){
			// The first in-bounds sample only records a reference point and does not move the
			// list.
			isMoving 		= true;
			originPosition	= camera.WorldToScreenPoint(touchPos);
		}else{
			// Takes the previous reference x minus the current one. For example, 300 to 320 gives
			// -20, and with deltaTime .02 and moveSpeed 50 it becomes +20, so the list follows the
			// finger.
			offset = originPosition.x - camera.WorldToScreenPoint(touchPos).x;
			
			offset *= - Time.deltaTime * moveSpeed;
			
			float _x = offset + Root_List.transform.position.x;
			
			// if root_list move out of bounds, set the value with the boundary value
			if(_x > dragMax)
				_x = dragMax;
			
			if(_x < dragMin)
				_x = dragMin;
			
			
			// reset the item's position per frame
			Root_List.transform.position = new Vector3(_x , Root_List.transform.position.y, Root_List.transform.position.z);
			// The reference is updated each frame, so the next step measures only new movement.
			originPosition	= camera.WorldToScreenPoint(touchPos);
		}
	}

}

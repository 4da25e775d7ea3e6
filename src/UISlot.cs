/*
 * Runs three reward reels in a menu scene: each Open method uses up a once-only free spin or
 * charges the player, draws a stop index, starts its reel coroutine and switches the view to the
 * plot state. Each coroutine scrolls its reel, stops it on that index, pays out gold, gems or a
 * weapon and then restores the UI. Start must run first, because it fills the item lists, builds
 * the reel items and lays them out before any reel can spin. The three running flags, the music
 * volume and the button masks are shared between reels, and a finishing reel restores music only
 * when no other reel is running. Reel numbers are crossed: object slot3 is driven by Move2 and
 * slot2IsRuning, and object slot2 by Move3 and slot3IsRuning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISlot : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts reach this component without a reference; if more than one
	/// instance wakes, the last one wins.
	/// </summary>
	public static UISlot m_pIns;
	public GameObject DialogPar;
	public SpriteText[] Text_GirlDialog;
	/// <summary>
	/// Index of the dialog line shown last; Start sets it to -1 so the first DialogShow call lands
	/// on 0.
	/// </summary>
	int clickTimes;
	/// <summary>
	/// Seconds the dialog has been visible, counted in Update and reset both when the dialog is
	/// shown and when it is hidden.
	/// </summary>
	private float Times;
	private bool isShowDialog;
	/// <summary>
	/// Number of times each reel has wrapped back to the top during the current spin; the stop
	/// phase begins at two. slot2Times belongs to Move2 and slot3Times to Move3.
	/// </summary>
	private float slot1Times, slot2Times, slot3Times;
	/// <summary>
	/// Stop indices drawn before each spin: y for slot1, z for slot3 and m for slot2. A reel comes
	/// to rest at vertical position -index*83.
	/// </summary>
	private int y;
	private int z;
	private int m;
	/// <summary>
	/// Payout of the last spin per reel; these fields are written only inside the payout switches
	/// and keep their values between spins.
	/// </summary>
	private int Gold;
	private int Gem;
	private int _Gold;
	private int _Gem;
    /// <summary>
    /// True from the start of a reel until its coroutine has paid out and waited two more seconds;
    /// read by DoesPlotMoving and by the music and shop logic of the other reels.
    /// </summary>
    public bool slot1IsRuning = false;
    public bool slot2IsRuning = false;
    public bool slot3IsRuning = false;
	/// <summary>
	/// Set only after the full AK animation sequence in Move2 ends, so Invoke_CloseAkGet cannot
	/// close the reward panel mid-animation.
	/// </summary>
	private bool effectAKisOver = false;

	/// <summary>
	/// Shown while the matching reel spins: BtnMask1 goes with slot1, BtnMask3 with slot3 and
	/// BtnMask2 with slot2.
	/// </summary>
	public GameObject BtnMask1;
	public GameObject BtnMask2;
	public GameObject BtnMask3;

	public GameObject Pic_SlotFree1;
	public GameObject Pic_SlotFree2;
	public GameObject Pic_SlotFree3;
	public GameObject slot1Price;
	public GameObject slot2Price;
	public GameObject slot3Price;
	public int Sum;
	public GameObject[] SlotBar;
	public System.DateTime slotCurTime;

	/// <summary>
	/// Profile-backed free-spin flags: 0 means the free spin is still available, and 1 means it has
	/// been used and the price is shown instead.
	/// </summary>
	public int isSlot1Free;
	public int isSlot2Free;
	public int isSlot3Free;

	public Animation SlotEffect1;
	public Animation SlotEffect2;
	public Animation SlotEffect3;

	public Animator Effect_AK1;
	public ParticleSystem goldEffect1;
	public ParticleSystem goldEffect2;
	public ParticleSystem gemEffect1;
	public ParticleSystem gemEffect2;

	public GameObject AK_GetPanel;

    #region ui item
    public ItemBase sprite;
    public List<ItemInfo> info1;

    List<ItemBase> item1;
    public List<ItemInfo> info2;

    List<ItemBase> item2;
    public List<ItemInfo> info3;
    List<ItemBase> item3;


    public GameObject slot1;
    public GameObject slot2;
    public GameObject slot3;

    /// <summary>
    /// Vertical spacing Layout puts between consecutive items on a reel.
    /// </summary>
    public int ItemHight;

    /// <summary>
    /// Distance per second passed to Translate each step; a spin can only end once the reel has
    /// moved below its wrap threshold.
    /// </summary>
    public int slotSpeed;

    #endregion

    void Awake() {
		m_pIns = this;
    }

	/// <summary>
	/// Order matters: JustForTest fills the info lists, Init builds one item per entry and Layout
	/// positions those items, so each step needs the one before it.
	/// </summary>
	void Start () {
        info1 = new List<ItemInfo>();
        item1 = new List<ItemBase>();

        info2 = new List<ItemInfo>();
        item2 = new List<ItemBase>();

        info3 = new List<ItemInfo>();
        item3 = new List<ItemBase>();

        JustForTest();
        Init();
        Layout();
		BtnMask1.SetActive (false);
		BtnMask2.SetActive (false);
		BtnMask3.SetActive (false);
		DialogPar.SetActive (false);
		Text_GirlDialog [0].Text = GlobalText_StandAlone.Text_SlotGirlDialog1;
		Text_GirlDialog [1].Text = GlobalText_StandAlone.Text_SlotGirlDialog2;
		Text_GirlDialog [2].Text = GlobalText_StandAlone.Text_SlotGirlDialog3;
		for (int i=0; i<3; i++) {
			Text_GirlDialog [i].gameObject.SetActive (false);
		}
		clickTimes = -1;

		isShowDialog = false;
		SlotEffect1.gameObject.SetActive (false);
		SlotEffect2.gameObject.SetActive (false);
		SlotEffect3.gameObject.SetActive (false);

		goldEffect1.Stop ();
		goldEffect2.Stop ();
		gemEffect1.Stop ();
		gemEffect2.Stop ();

		AK_GetPanel.SetActive (false);
	}

	/// <summary>
	/// Hides the dialog once it has been visible for more than two seconds of frame time, and
	/// resets Times for the next DialogShow.
	/// </summary>
	void Update () {
		if (isShowDialog) {
			Times += Time.deltaTime;
			if (Times > 2) {
				DialogPar.SetActive (false);
				isShowDialog = false;
				Times = 0;
			}
		}
	}

	/// <summary>
	/// Refreshes the reel screen: stops leftover payout particles, hides the win animations and
	/// shows either the free badge or the price for each reel, based on its stored flag.
	/// </summary>
	public void StartSlot(){

		goldEffect1.Stop ();
		goldEffect2.Stop ();
		gemEffect1.Stop ();
		gemEffect2.Stop ();

		SlotEffect1.gameObject.SetActive (false);
		SlotEffect2.gameObject.SetActive (false);
		SlotEffect3.gameObject.SetActive (false);

		isSlot1Free = ProfileManager.GetSingleton ().GetInt ("isSlot1Free");
		isSlot2Free = ProfileManager.GetSingleton ().GetInt ("isSlot2Free");
		isSlot3Free = ProfileManager.GetSingleton ().GetInt ("isSlot3Free");
		if (isSlot1Free == 0) {
			Pic_SlotFree1.SetActive (true);
			slot1Price.SetActive (false);
		} else {
			Pic_SlotFree1.SetActive (false);
			slot1Price.SetActive (true);
		}
		if (isSlot2Free == 0) {
			Pic_SlotFree2.SetActive (true);
			slot2Price.SetActive (false);
		} else {
			Pic_SlotFree2.SetActive (false);
			slot2Price.SetActive (true);
		}
		if (isSlot3Free == 0) {
			Pic_SlotFree3.SetActive (true);
			slot3Price.SetActive (false);
		} else {
			Pic_SlotFree3.SetActive (false);
			slot3Price.SetActive (true);
		}
	}

    /// <summary>
    /// Clones the item prefab once per info entry, parents the clone under its reel object and
    /// passes the entry to InitItem; clones start at the origin and get their places from Layout.
    /// </summary>
    public void Init() {

        foreach (ItemInfo i in info1) {
            var tmp =(ItemBase)GameObject.Instantiate(sprite, Vector3.zero, Quaternion.identity);
            tmp.transform.parent = slot1.transform;
            tmp.InitItem(i);
            item1.Add(tmp);
        }

        foreach (ItemInfo i in info2) {
            var tmp = (ItemBase)GameObject.Instantiate(sprite, Vector3.zero, Quaternion.identity);
            tmp.transform.parent = slot2.transform;
            tmp.InitItem(i);
            item2.Add(tmp);
        }

        foreach (ItemInfo i in info3) {
            var tmp = (ItemBase)GameObject.Instantiate(sprite, Vector3.zero, Quaternion.identity);
            tmp.transform.parent = slot3.transform;
            tmp.InitItem(i);
            item3.Add(tmp);
        }
    }

    /// <summary>
    /// Fills each of the three reels with eleven fixed entries. Entries without a type keep the
    /// default type of ItemInfo, and the AK entry on the third list has no Num.
    /// </summary>
    void JustForTest() {
        info1.Add(new ItemInfo() { Num = 100000 });
        info1.Add(new ItemInfo() { Num = 500 });
        info1.Add(new ItemInfo() { Num = 600 });
        info1.Add(new ItemInfo() { Num = 800 });
        info1.Add(new ItemInfo() { Num = 1200 });
        info1.Add(new ItemInfo() { Num = 1500 });
        info1.Add(new ItemInfo() { Num = 100000 });
        info1.Add(new ItemInfo() { Num = 5000 });
        info1.Add(new ItemInfo() { Num = 10000 });
        info1.Add(new ItemInfo() { Num = 2000 });
        info1.Add(new ItemInfo() { Num = 500 });

        info2.Add(new ItemInfo() { Num = 5000 });
        info2.Add(new ItemInfo() { Num = 1000 });
        info2.Add(new ItemInfo() { Num = 1500 });
        info2.Add(new ItemInfo() { Num = 5000 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 1 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 3 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 5 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 10 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 50 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 100 });
        info2.Add(new ItemInfo() { type = Item_Type.Gem, Num = 3 });

        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 999 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 2 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 3 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 4 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 6 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 8 });
        info3.Add(new ItemInfo() { type = Item_Type.AK});
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 50 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 100 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 10 });
        info3.Add(new ItemInfo() { type = Item_Type.Gem, Num = 2 });
    }

    /// <summary>
    /// Stacks each reel's items vertically, ItemHight apart, with a per-reel x and y offset; for
    /// item index 2 on the first reel the local y is 2*ItemHight - 83. The loop counts item1 but
    /// also indexes item2 and item3 with the same i, so those lists need at least as many items.
    /// </summary>
    public void Layout() {

        for (int i = 0, count = item1.Count; i < count; ++i) {
            item1[i].transform.localPosition = new Vector3(-91, ItemHight * i -83,-81);

            item2[i].transform.localPosition = new Vector3(62, ItemHight * i -88, -81);
            item3[i].transform.localPosition = new Vector3(239, ItemHight * i -92, -81);

        }
    }

    /// <summary>
    /// Starts the gold reel. A stored free spin is used first and saved as used; otherwise 1000
    /// gold is charged. Music is muted before either branch.
    /// </summary>
    void OpenGoldSlot() {

        if (AudioManager.m_pIns.musicVolume != 0) AudioManager.m_pIns.UpdateMusicVolume(0);

		isSlot1Free = ProfileManager.GetSingleton ().GetInt ("isSlot1Free");
		if (isSlot1Free == 0) {

			GameRunningData.m_pIns.slot1Press = true;
			isSlot1Free = 1;
			ProfileManager.GetSingleton ().SetInt ("isSlot1Free", isSlot1Free);
			Pic_SlotFree1.SetActive (false);
			slot1Price.SetActive (true);

			NewMenuUIController.m_pIns.RefreshSlotNum();
		} else {
			// With too little gold the shop opens, unless some reel is already spinning, in which
			// case the press is ignored; in both cases this reel does not start.
			if (GameRunningData.m_pIns.userInfo.gold < 1000)
            {
				if (slot1IsRuning || slot2IsRuning || slot3IsRuning) {
					return;
				}
				SoundController.m_pIns.PlaySoundByName ("Select");
				NewMenuUIController.m_pIns.Invoke_Shop ();
				return;
			}
			GoldAndGemShow.m_pIns.SubGold (1000);

            // Only paid spins are reported; the free branch above sends no event.
            var data = new Dictionary<string, string>();
            data.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
            data.Add("SlotID", "" + (1));
            CollectInfoManager.onEvent("SpinSuccess", data);
		}


        // This reel's ad picture stays hidden during the spin and is shown again at the end of
        // Move.
        NewMenuUIController.m_pIns.SlotAdPic1.SetActive(false);
		SoundController.m_pIns.PlaySoundByName ("Music");
		BtnMask1.SetActive (true);
		slot1IsRuning = true;

		// The bar moves to y 1.32 for the spin and goes back to 14.81981 when the coroutine ends.
		SlotBar [0].transform.localPosition = new Vector3 (SlotBar [0].transform.localPosition.x, 1.32f, SlotBar [0].transform.localPosition.z);
		// The stop index is drawn before the coroutine starts, so Move only animates toward a
		// result that is already known.
		y = SlotProbLogic.GetSlotOneProb ();
		StartCoroutine (Move ());

        Debug.Log("StartCoroutine");
        // The view switches to the plot state right after the coroutine starts; BackToMain is the
        // path back to the main menu state.
        State_ViewPanel.instance.SetStateTransition(Context.State_Plot);
    }

	/// <summary>
	/// Scrolls slot1 from y 0 and wraps it back to 0 each time it passes below -664. After the
	/// second wrap it slides down at 300 units per second until it reaches -y*83, then snaps there.
	/// Example: y = 3 stops the reel at -249 and pays 1200 gold.
	/// </summary>
	IEnumerator Move(){
		slot1.transform.position = new Vector3 (slot1.transform.position.x, 0f, slot1.transform.position.z);
		while (true) {
			slot1.transform.Translate (new Vector3 (0, slotSpeed * Time.deltaTime, 0));
			if (slot1.transform.position.y < -664) {
				slot1.transform.position = new Vector3 (slot1.transform.position.x, 0f, slot1.transform.position.z);
				slot1Times++;
				if (slot1Times >= 2.0f) {
					// The step size depends on frame time, so this slide can pass the target; the
					// assignment after the loop sets the exact stop position.
					while (slot1.transform.position.y > (-y)*83) {
						slot1.transform.position = new Vector3 (slot1.transform.position.x, slot1.transform.position.y+ -300f * Time.deltaTime, slot1.transform.position.z);
						yield return new WaitForSeconds (0.001f);
					}
					slot1.transform.position = new Vector3 (slot1.transform.position.x, -y * 83, slot1.transform.position.z);
					slot1Times = 0f;
					SoundController.m_pIns.PlaySoundByName ("BossDropGold");

					GameRunningData.m_pIns.slot1Press = false;
					SoundController.m_pIns.StopSound ("Music");
					SlotEffect1.gameObject.SetActive (true);
					SlotEffect1.Play ();
					goldEffect1.Stop ();
					goldEffect1.Play ();
					BackToMain ();
					break;
				}
			}
			yield return new WaitForSeconds (Time.fixedDeltaTime);

		}
			
		// Maps stop index 0 to 8 to a gold amount that is credited below.
		switch (y) {
		
		case 0:
			Gold = 500;
			break;
		case 1:
			Gold = 600;
			break;
		case 2:
			Gold = 800;
			break;
		case 3:
			Gold = 1200;
			break;
		case 4:
			Gold = 1500;
			break;
		case 5:
			Gold = 100000;
			break;
		case 6:
			Gold = 5000;
			break;
		case 7:
			Gold = 10000;
			break;
		case 8:
			Gold = 2000;
			break;
		}
		GoldAndGemShow.m_pIns.AddGold (Gold);
		// The button mask stays up for two seconds after the payout, so this reel cannot be
		// pressed again during that time.
		yield return new WaitForSeconds (2f);
		BtnMask1.SetActive (false);
		// Restores music only if it was on: the volume goes back to 0.5 when neither other reel is
		// spinning and stays at 0 while one still is.
		if (AudioManager.m_pIns.musicVolume != 0 || NewMenuUIController.m_pIns.isMusic == 0.5f) {
			if (slot2IsRuning || slot3IsRuning) {
				AudioManager.m_pIns.UpdateMusicVolume (0f);
			} else {
				AudioManager.m_pIns.UpdateMusicVolume (0.5f);
			}
		}

		slot1IsRuning = false;
        NewMenuUIController.m_pIns.SlotAdPic1.SetActive(true);
		SomeTipsManager.m_pIns.RefreshData ();
		SlotBar [0].transform.localPosition = new Vector3 (SlotBar [0].transform.localPosition.x, 14.81981f, SlotBar [0].transform.localPosition.z);
	}

	/// <summary>
	/// Starts the reel on object slot3, which costs 5 gems or the free spin stored under
	/// isSlot3Free. Paid spins log SlotID 3, and the reel sets slot2IsRuning.
	/// </summary>
	void OpenGemSlot(){
		if (AudioManager.m_pIns.musicVolume != 0) AudioManager.m_pIns.UpdateMusicVolume(0);
        NewMenuUIController.m_pIns.SlotAdPic3.SetActive(false);
		isSlot3Free = ProfileManager.GetSingleton ().GetInt ("isSlot3Free");
		if (isSlot3Free == 0) {
			GameRunningData.m_pIns.slot2Press = true;
			isSlot3Free = 1;
			ProfileManager.GetSingleton ().SetInt ("isSlot3Free", isSlot3Free);
			Pic_SlotFree3.SetActive (false);
			slot3Price.SetActive (true);

			NewMenuUIController.m_pIns.RefreshSlotNum();
		} else {
			if (GameRunningData.m_pIns.userInfo.gem< 5) {
				if (slot1IsRuning || slot2IsRuning || slot3IsRuning) {
					return;
				}
				SoundController.m_pIns.PlaySoundByName ("Select");
				NewMenuUIController.m_pIns.Invoke_Shop ();
				return;
			}
			GoldAndGemShow.m_pIns.SubGem (5);

            var data = new Dictionary<string, string>();
            data.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
            data.Add("SlotID", "" + (3));
            CollectInfoManager.onEvent("SpinSuccess", data);
		}


        NewMenuUIController.m_pIns.SlotAdPic3.SetActive(false);
		SoundController.m_pIns.PlaySoundByName ("Music");
		BtnMask3.SetActive (true);
		slot2IsRuning = true;
		SlotBar [2].transform.localPosition = new Vector3 (SlotBar [2].transform.localPosition.x, 1.32f, SlotBar [2].transform.localPosition.z);
		z = SlotProbLogic.GetSlotthreeProb();
		StartCoroutine (Move2 ());
        State_ViewPanel.instance.SetStateTransition(Context.State_Plot);
    }

	/// <summary>
	/// Uses the same scrolling scheme as Move, with a wrap threshold of -649 and stop index z.
	/// Index 5 pays 300 gems if weapon 13 is already purchased; otherwise it plays the AK reward
	/// sequence and adds an entry to the weapon list.
	/// </summary>
	IEnumerator Move2(){
		slot3.transform.position = new Vector3 (slot3.transform.position.x, 0f, slot3.transform.position.z);
		while (true) {
			slot3.transform.Translate (new Vector3 (0, slotSpeed * Time.deltaTime, 0));
			if (slot3.transform.position.y < -649) {
				slot3.transform.position = new Vector3 (slot3.transform.position.x, 0f, slot3.transform.position.z);
				slot2Times++;
				if (slot2Times >= 2f) {
					while (slot3.transform.position.y > (-z)*83) {
						slot3.transform.position = new Vector3 (slot3.transform.position.x, slot3.transform.position.y + -300f * Time.deltaTime, slot3.transform.position.z);
						yield return new WaitForSeconds (0.001f);
					}
					slot3.transform.position = new Vector3 (slot3.transform.position.x, -z * 83, slot3.transform.position.z);
					slot2Times = 0f;
					SoundController.m_pIns.PlaySoundByName ("BossDropGold");
					GameRunningData.m_pIns.slot2Press = false;
					SoundController.m_pIns.StopSound ("Music");
					SlotEffect2.gameObject.SetActive (true);
					SlotEffect2.Play ();
					BackToMain ();
					break;
				}
			}
			yield return new WaitForSeconds (Time.fixedDeltaTime);
		}
		
		switch (z) {
		
		case 0:
			Gem = 2;
			break;
		case 1:
			Gem = 3;
			break;
		case 2:
			Gem = 4;
			break;
		case 3:
			Gem = 6;
			break;
		case 4:
			Gem = 8;
			break;
		case 5:
			if (GameRunningData.m_pIns.package.weapons [13].IsWeaponPurchased ()) {
				GoldAndGemShow.m_pIns.AddGem (300);
				gemEffect1.Stop ();
				gemEffect1.Play ();
			} else {
				// Plays the AK animation four times, moving its parent to a new local position
				// between plays and waiting one clip length each time. The coroutine stays
				// suspended meanwhile, so the payout, mask and flag updates below wait for the
				// sequence.
				AK_GetPanel.SetActive (true);
				Effect_AK1.gameObject.SetActive (true);
				Effect_AK1.animation.Play ();
				Debug.LogError ("ak effect");
				yield return new WaitForSeconds (Effect_AK1.animation.clip.length);
				Effect_AK1.animation.Stop ();
				Effect_AK1.gameObject.transform.parent.localPosition = new Vector3 (194.7035f, 113.7724f, 59.57471f);
				Effect_AK1.animation.Play ();
				yield return new WaitForSeconds (Effect_AK1.animation.clip.length);
				Effect_AK1.animation.Stop ();
				Effect_AK1.gameObject.transform.parent.localPosition = new Vector3 (-201.5379f, -115.3793f, 59.57471f);
				Effect_AK1.animation.Play ();
				yield return new WaitForSeconds (Effect_AK1.animation.clip.length);
				Effect_AK1.animation.Stop ();
				Effect_AK1.gameObject.transform.parent.localPosition = new Vector3 (59.44008f, 150.3736f, 59.57471f);
				Effect_AK1.animation.Play ();
				yield return new WaitForSeconds (Effect_AK1.animation.clip.length);
				Effect_AK1.animation.Stop ();
				Effect_AK1.gameObject.transform.parent.localPosition = new Vector3 (-241.3215f, 108.999f, 59.57471f);
				Effect_AK1.gameObject.SetActive (false);
				// From here on Invoke_CloseAkGet may close the reward panel.
				effectAKisOver = true;
				WeaponListManager.instance.InsertItem ();
			}
			break;
		case 6:
			Gem = 50;
			break;
		case 7:
			Gem = 100;
			break;
		case 8:
			Gem = 10;
			break;
		}
		// Index 5 has already played its own effect or the AK sequence above.
		if (z != 5) {
			gemEffect1.Stop ();
			gemEffect1.Play ();
		}
		GoldAndGemShow.m_pIns.AddGem (Gem);
		yield return new WaitForSeconds (2f);
		BtnMask3.SetActive (false);
		slot2IsRuning = false;
		if (AudioManager.m_pIns.musicVolume != 0 || NewMenuUIController.m_pIns.isMusic == 0.5f) {
			if (slot1IsRuning || slot3IsRuning) {
				AudioManager.m_pIns.UpdateMusicVolume (0f);
			} else {
				AudioManager.m_pIns.UpdateMusicVolume (0.5f);
			}
		}

        NewMenuUIController.m_pIns.SlotAdPic3.SetActive(true);
		SomeTipsManager.m_pIns.RefreshData ();
		SlotBar[2].transform.localPosition = new Vector3 (SlotBar [2].transform.localPosition.x, 14.81981f, SlotBar [2].transform.localPosition.z);
	}

	/// <summary>
	/// Starts the mixed reel on object slot2, which costs 2 gems or the free spin stored under
	/// isSlot2Free. Paid spins log SlotID 2, the reel sets slot3IsRuning and it draws m from
	/// GetSlotTwoprob.
	/// </summary>
	void OpenGoldAndGemSlot(){
		if (AudioManager.m_pIns.musicVolume != 0) AudioManager.m_pIns.UpdateMusicVolume(0);

		isSlot2Free = ProfileManager.GetSingleton ().GetInt ("isSlot2Free");
		if (isSlot2Free == 0) {
			GameRunningData.m_pIns.slot3Press = true;
			isSlot2Free = 1;
			ProfileManager.GetSingleton ().SetInt ("isSlot2Free", isSlot2Free);
			Pic_SlotFree2.SetActive (false);
			slot2Price.SetActive (true);

			NewMenuUIController.m_pIns.RefreshSlotNum();
		} else {
			if (GameRunningData.m_pIns.userInfo.gem< 2) {
				
				if (slot1IsRuning || slot2IsRuning || slot3IsRuning) {
					return;
				}
				SoundController.m_pIns.PlaySoundByName ("Select");
				NewMenuUIController.m_pIns.Invoke_Shop ();
				return;
			}
			GoldAndGemShow.m_pIns.SubGem (2);

            var data = new Dictionary<string, string>();
            data.Add("PlayerID", "" + GameRunningData.m_pIns.userInfo.userId);
            data.Add("SlotID", "" + (2));
            CollectInfoManager.onEvent("SpinSuccess", data);
		}
        NewMenuUIController.m_pIns.SlotAdPic2.SetActive(false);
		SoundController.m_pIns.PlaySoundByName ("Music");
		BtnMask2.SetActive (true);
		slot3IsRuning = true;
		SlotBar [1].transform.localPosition = new Vector3 (SlotBar [1].transform.localPosition.x, 1.32f, SlotBar [1].transform.localPosition.z);
		m = SlotProbLogic.GetSlotTwoprob();
		StartCoroutine (Move3 ());
        State_ViewPanel.instance.SetStateTransition(Context.State_Plot);
    }

	/// <summary>
	/// Uses the same scrolling scheme as Move on object slot2 with stop index m. Indices 0 to 2 pay
	/// gold and 3 to 8 pay gems, and the particle effect chosen at the stop follows the same split.
	/// Example: m = 2 stops at -166 and pays 5000 gold, while m = 4 stops at -332 and pays 3 gems.
	/// </summary>
	IEnumerator Move3(){
		slot2.transform.position = new Vector3 (slot2.transform.position.x, 0f, slot2.transform.position.z);
		while (true) {
			slot2.transform.Translate (new Vector3 (0, slotSpeed * Time.deltaTime, 0));
			if (slot2.transform.position.y < -664) {
				slot2.transform.position = new Vector3 (slot2.transform.position.x, 0f, slot2.transform.position.z);
				slot3Times++;
				if (slot3Times >= 2f) {
					while (slot2.transform.position.y > (-m)*83) {
						slot2.transform.position = new Vector3 (slot2.transform.position.x, slot2.transform.position.y + -300f * Time.deltaTime, slot2.transform.position.z);
						yield return new WaitForSeconds (0.001f);
					}
					slot2.transform.position = new Vector3 (slot2.transform.position.x, -m * 83, slot2.transform.position.z);
					slot3Times = 0f;
					SoundController.m_pIns.PlaySoundByName ("BossDropGold");
					GameRunningData.m_pIns.slot3Press = false;
					SoundController.m_pIns.StopSound ("Music");
					SlotEffect3.gameObject.SetActive (true);
					SlotEffect3.Play ();
					if (m < 3) {
						goldEffect2.Stop ();
						goldEffect2.Play ();
					} else {
						gemEffect2.Stop ();
						gemEffect2.Play ();
					}
					BackToMain ();
					break;
				}
			}
			yield return new WaitForSeconds (Time.fixedDeltaTime);
		}
		switch (m) {
		
		case 0:
			_Gold = 1000;
			break;
		case 1:
			_Gold = 1500;
			break;
		case 2:
			_Gold = 5000;
			break;
		case 3:
			_Gem = 1;
			break;
		case 4:
			_Gem = 3;
			break;
		case 5:
			_Gem = 5;
			break;
		case 6:
			_Gem = 10;
			break;
		case 7:
			_Gem = 50;
			break;
		case 8:
			_Gem = 100;
			break;
		}
		// Same split as the effect choice at the stop, so the effect shown matches the currency
		// credited.
		if (m < 3) {
			GoldAndGemShow.m_pIns.AddGold (_Gold);
		} else {
			GoldAndGemShow.m_pIns.AddGem (_Gem);
		}
		yield return new WaitForSeconds (2f);
		BtnMask2.SetActive (false);
		slot3IsRuning = false;
		if (AudioManager.m_pIns.musicVolume != 0 || NewMenuUIController.m_pIns.isMusic == 0.5f) {
			if (slot2IsRuning || slot1IsRuning) {
				AudioManager.m_pIns.UpdateMusicVolume (0f);
			} else {
				AudioManager.m_pIns.UpdateMusicVolume (0.5f);
			}
		}

        NewMenuUIController.m_pIns.SlotAdPic2.SetActive(true);
		SomeTipsManager.m_pIns.RefreshData ();
		SomeTipsManager.m_pIns.RefreshData ();
		SlotBar[1].transform.localPosition = new Vector3 (SlotBar [1].transform.localPosition.x, 14.81981f, SlotBar [1].transform.localPosition.z);
	}

	void DialogShow(){
		DialogPar.SetActive (true);
		clickTimes++;
		if (clickTimes>2) {
			clickTimes = 0;
		}
		Text_GirlDialog [clickTimes].gameObject.SetActive (true);
		if (clickTimes >= 1) {
			Text_GirlDialog [clickTimes - 1].gameObject.SetActive (false);
		} 
		if (clickTimes == 0) {
			Text_GirlDialog [2].gameObject.SetActive (false);
		}
		isShowDialog = true;
		Times = 0;
	}

	void FreeCoin(){
		SoundController.m_pIns.PlaySoundByName ("Select");
	}


    /// <summary>
    /// Switches back to the main menu state only when no reel is flagged as running.
    /// </summary>
    void BackToMain() {
        if (DoesPlotMoving()) return;

		State_ViewPanel.instance.SetStateTransition (Context.State_ManiMenu);
    }

    /// <summary>
    /// True while any of the three reels is in its spin, including the two-second hold after the
    /// payout.
    /// </summary>
    public bool DoesPlotMoving() {
        return slot1IsRuning || slot2IsRuning || slot3IsRuning;
    }

	void Invoke_CloseAkAd(){
		SoundController.m_pIns.PlaySoundByName ("Back");
		NewMenuUIController.m_pIns.AK_AdPanel.SetActive (false);
	}

	/// <summary>
	/// Ignores the close request until Move2 has finished the AK sequence, then hides the panel and
	/// clears the flag for the next win.
	/// </summary>
	void Invoke_CloseAkGet(){
		if (!effectAKisOver) {
			return;
		}
		AK_GetPanel.SetActive (false);
		effectAKisOver = false;
	}
}

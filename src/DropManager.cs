using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
/// <summary>
/// Singleton drop controller: each Drop call plays the drop animation at a point, then flies a box
/// of the given rarity to the next of four fixed slots.
/// </summary>
public class DropManager : MonoBehaviour {
	
	
	/// <summary>
	/// 用单例模式保证游戏过程中只有一个掉箱管理器
	/// </summary>
	public static DropManager instance;
	/// <summary>
	/// 掉箱的动画
	/// </summary>
	public SpriteAnimation dropAnimation;
	/// <summary>
	/// 掉箱动画中的箱子
	/// </summary>
	public SpriteRenderer spriteRenderer;
	/// <summary>
	/// 普通品质的箱子
	/// </summary>
	public GameObject normalBox;
	/// <summary>
	/// 金色品质的箱子
	/// </summary>
	public GameObject goldBox;
	/// <summary>
	/// 银色品质的箱子
	/// </summary>
	public GameObject silveryBox;
	/// <summary>
	/// 箱子停靠的位置
	/// </summary>
	private Vector2[] dropItemPositions;
	/// <summary>
	/// 每一个箱子播放掉落动画的时候的背景
	/// 
	/// 该背景是背景图片，加上标题特效，加上掉落来的箱子组成
	/// </summary>
	public GameObject dropBg;
	/// <summary>
	/// 存储的背景图片，因为可以同时掉落4个箱子，当4个都掉落时，后面的也就看不到了
	/// </summary>
	private List<GameObject> dropBgList;
		
	public GameObject[] positionObjs;
	
	// Use this for initialization
	void Start () {
		instance = this;
		dropBgList = new List<GameObject>();
		// Exactly four slots are read, so positionObjs must hold at least four entries or Start
		// throws.
		dropItemPositions = new Vector2[4];
		for(int i = 0; i < 4; i ++)
		{
			dropItemPositions[i] = positionObjs[i].transform.position;
		}
	}
	/// <summary>
	/// 箱子掉落的时候调用这个方法
	/// </summary>
	/// <param name='_po'>
	/// _po 掉落动画播放的位置
	/// </param>
	/// <param name='_rarity'>
	/// _rarity 箱子的品质，1是普通，2是银色，3是金色
	/// </param>
	public int currentNum = -1;
	/// <summary>
	/// currentNum is never reset here, so a fifth drop indexes slot 4 and DropAnim throws out of
	/// range.
	/// </summary>
	public void Drop (Vector2 _po,int _rarity)
	{
		SoundController.m_pIns.PlaySoundByName ("DropBox");
		currentNum ++;
		// position and rarity are shared fields; DropAnim copies them before its first wait,
		// so each box keeps the values of its own Drop call.
		position = _po;
		rarity = _rarity;

		dropAnimation.gameObject.transform.position = position;
		RefreshDepth ();
		// A rarity outside 1 to 3 plays no animation and leaves box null in DropAnim.
		switch (rarity)
		{
		case 1:
			dropAnimation.Play("normal");
			break;
		case 2:
			dropAnimation.Play("silvery");
			break;
		case 3:
			dropAnimation.Play("gold");
			break;
		}

		StartCoroutine (DropAnim (currentNum));
	}
	
	
	private int rarity;
	private Vector2 position;
	/// <summary>
	/// 掉落动画的过程
	/// </summary>
	/// <returns>
	/// The drop animation.
	/// </returns>
	/// <param name='num'>
	/// 一个背景动画可以掉落一个箱子，这个变量是当前掉落箱子的个数，用来确定箱子放置的位置
	/// </param>
	public IEnumerator DropAnim (int num)
	{
		// The wait always uses the length of the "normal" clip, whatever rarity was played.
		int rarity = this.rarity;
		Vector2 position = this.position;
		yield return new WaitForSeconds (dropAnimation.animationStates ["normal"].endTime);

		// The background is parked far off screen at 1000,1000 until the box lands, then moved
		// under its slot.
		GameObject bg = Instantiate (dropBg,new Vector3(1000,1000,5),Quaternion.identity) as GameObject;
		dropBgList.Add (bg);
		int speed = 200;
		//box初始的位置，根据类型需要在掉落动画的位置上生成箱子
		GameObject box = null;
		switch (rarity)
		{
		case 1:
			GameObject normalboxobj = Instantiate (normalBox, position, Quaternion.identity) as GameObject;
			normalboxobj.transform.parent = normalBox.transform.parent;
			box = normalboxobj;
			break;
		case 2:
			GameObject silverboxobj = Instantiate (silveryBox, position, Quaternion.identity) as GameObject;
			silverboxobj.transform.parent = silveryBox.transform.parent;
			box = silverboxobj;
			break;
		case 3:
			GameObject goldboxobj = Instantiate (goldBox, position, Quaternion.identity) as GameObject;
			goldboxobj.transform.parent = goldBox.transform.parent;
			box = goldboxobj;
			break;
		}
		
		
		
		Vector2 direction = (dropItemPositions[num]- new Vector2(box.transform.position.x,box.transform.position.y)).normalized;
		// The loop stops once the box is within five frames of travel at the current speed, then
		// snaps it onto the slot, so fast frames cannot overshoot forever.
		while ((new Vector2(box.transform.position.x,box.transform.position.y) - dropItemPositions [num]).magnitude > (5 * speed * Time.deltaTime) )
		{
			box.transform.Translate(direction * speed * Time.deltaTime);
			// Speed starts at 200 and grows by 10 per step, e.g. 250 after five steps, so the box
			// accelerates toward its slot.
			speed += 10;
			yield return new WaitForSeconds (0.01f);
		}
		bg.transform.position = new Vector3 (dropItemPositions [num].x, dropItemPositions [num].y - 15, 10);
		box.transform.position = dropItemPositions [num];
	}
	
	public virtual void RefreshDepth ()
	{
		if(null!=spriteRenderer)
		{
			// Depth comes from this manager's own y, not the animation's, e.g. y = 230 gives 23 +
			// 100 = 123.
			spriteRenderer.depth=(int)(transform.position.y/10)+100;
		}
	}
	
	/// <summary>
	/// 当战斗没结束的时候结束时，或者当动画播放完毕后调用这个方法销毁背景图片
	/// </summary>
	public void DestoryDropBg ()
	{
		// The list is not cleared, so destroyed entries stay in it after this call.
		foreach (GameObject obj in dropBgList)
		{
			Destroy (obj);
		}
	}
}

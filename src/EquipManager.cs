/*
 * Dresses the character's skeleton renderers with one sprite set, and other scripts reach it
 * through the static instance. A set is applied only when its length matches skeleton. Null
 * entries leave their slot as it was, and entries 6 and 3 also go to the two othersSkeleton
 * renderers.
 */
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class EquipManager : MonoBehaviour {
	
	public static EquipManager instance;
	public SpriteRenderer[] skeleton;
	public SpriteRenderer[] othersSkeleton;
	public Sprite[] equip1,equip2,equip3,equip4,equip5,equip6,equip7,equip8;
	
	void Awake()
	{
		instance = this;
	}
	public void ChangeEquipmentByStar (int _star)
	{
		// The saved character id picks the set, not _star: ids 0 to 5 map to equip1, equip5,
		// equip2, equip6, equip7 and equip8, and any other id falls back to equip1.
		switch (GameRunningData.m_pIns.userInfo.character)
		{
		case 0:
			ChangeEquipment (equip1);
			break;
		case 1:
			ChangeEquipment (equip5);
			break;
		case 2:
			ChangeEquipment (equip2);
			break;
		case 3:
			ChangeEquipment (equip6);
			break;
		case 4:
			ChangeEquipment (equip7);
			break;
		case 5:
			ChangeEquipment (equip8);
			break;
		default:
			ChangeEquipment (equip1);
			break;	
		}
	}
	
	private void ChangeEquipment (Sprite[] equips)
	{
		
		if(equips.Length == skeleton.Length)
		{
			for(int i=0; i<skeleton.Length; i++)
			{

				if (equips [i] != null)
				{
					skeleton[i].Clear();
					skeleton[i].AttachSprite(equips[i]);
				}
			}
			
			othersSkeleton[0].Clear();
			othersSkeleton[0].AttachSprite(equips[6]);
			
			
			othersSkeleton[1].Clear();
			othersSkeleton[1].AttachSprite(equips[3]);
		}
	}
}

/*
 * At start, fills the scroll list with itemCount copies of itemObject, each holding (i + 1) × 10
 * as data, and selects item 0. CurSelectWeapon logs the selected item's data.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {
	public UIScrollList list = null;
	public GameObject itemObject = null;
	public int itemCount = 0;
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < itemCount; i++) 
		{
			UIListItem item = (UIListItem)list.CreateItem(itemObject, i * 500);
			item.Data = (i + 1) * 10;
		}

		list.SetSelectedItem (0);
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void CurSelectWeapon()
	{
		int index = (int)list.SelectedItem.Data;
		
		Debug.Log (index);
	}
}

/*
 * Stand-in for the UI kit's scroll list: UIScrollList holds its items (copies of a prefab made
 * children of the list) and the selected one; UIListItem is a button that also selects itself in
 * its list; IUIListObject is what the list hands out.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject
{
	object Data { get; set; }
}

public class UIListItem : UIButton, IUIListObject
{
	public UIScrollList list;

	object m_Data;

	public object Data
	{
		get { return m_Data; }
		set { m_Data = value; }
	}

	protected override void OnTap()
	{
		if (list != null)
			list.SelectedItem = this;
		base.OnTap();
	}
}

public class UIScrollList : MonoBehaviour
{
	List<UIListItem> m_Items = new List<UIListItem>();
	IUIListObject m_Selected;

	public IUIListObject SelectedItem
	{
		get { return m_Selected; }
		set { m_Selected = value; }
	}

	/// <summary>Makes a copy of the prefab a child of the list and puts it at position (or last).</summary>
	public IUIListObject CreateItem(GameObject prefab, int position)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Vector3 local = prefab.transform.localPosition;
		go.transform.parent = transform;
		go.transform.localPosition = local;
		UIListItem item = go.GetComponent<UIListItem>();
		if (item == null)
			item = go.AddComponent<UIListItem>();
		item.list = this;
		if (position < 0 || position > m_Items.Count)
			position = m_Items.Count;
		m_Items.Insert(position, item);
		return item;
	}

	/// <summary>Empties the list; destroy also destroys the items' objects.</summary>
	public void ClearList(bool destroy)
	{
		foreach (UIListItem item in m_Items)
		{
			if (item == null) continue;
			item.list = null;
			if (destroy)
				Object.Destroy(item.gameObject);
			else
				item.transform.parent = null;
		}
		m_Items.Clear();
		m_Selected = null;
	}

	public void SetSelectedItem(int index)
	{
		m_Selected = index >= 0 && index < m_Items.Count ? m_Items[index] : null;
	}
}

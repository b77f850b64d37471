/*
 * Builds a drop-down from a list of strings. InitComboBox copies the list, clones one entry per
 * string under Items from the hidden Items/Item template, and wires DropDown and each entry to
 * this component. OnDropDown toggles Items open and shut. OnItem maps the tapped entry back to its
 * index by name, closes the list, updates Label and calls the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A drop-down list: DropDown opens the entries (copies of the inactive Items/Item, named after their
/// text), picking one shows it in Label and calls back with its index.
/// </summary>
public class SimpleComboBox : MonoBehaviour
{
	private List<string> _itemList = new List<string>();
	private Action<int> _onSelect;
	private int _selectIndex;

	private UILabel _label;
	private Transform _items;
	private GameObject _itemPrefab;

	public void InitComboBox(List<string> items, Action<int> onSelect, int selectIndex)
	{
		// The list is copied, so later changes to the caller's list can't shift the indices OnItem
		// reports.
		_itemList = new List<string>(items);
		_onSelect = onSelect;
		_selectIndex = selectIndex;

		_label = transform.Find("Label").GetComponent<UILabel>();
		_items = transform.Find("Items");
		_itemPrefab = _items.Find("Item").gameObject;
		_itemPrefab.SetActive(false);

		SceneDirector.BuildButtonMessage(transform.Find("DropDown").gameObject, this, "OnDropDown");

		// Entries from an earlier Init are dropped; the template stays.
		foreach (Transform child in GetChildren(_items))
		{
			if (child.gameObject != _itemPrefab)
			{
				Destroy(child.gameObject);
			}
		}

		for (int i = 0; i < _itemList.Count; ++i)
		{
			GameObject item = NGUITools.AddChild(_items.gameObject, _itemPrefab);
			item.name = _itemList[i];
			item.SetActive(true);
			item.transform.Find("Label").GetComponent<UILabel>().text = _itemList[i];
			SceneDirector.BuildButtonMessage(item, this, "OnItem");
		}

		_items.gameObject.SetActive(false);
		UpdateLabel();
	}

	private static List<Transform> GetChildren(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			list.Add(parent.GetChild(i));
		}
		return list;
	}

	private void UpdateLabel()
	{
		// An index outside the list, as on an empty list, leaves Label as it was.
		if (0 <= _selectIndex && _selectIndex < _itemList.Count)
		{
			_label.text = _itemList[_selectIndex];
		}
	}

	private void OnDropDown(UIButton btn)
	{
		_items.gameObject.SetActive(!_items.gameObject.activeSelf);
	}

	private void OnItem(UIButton btn)
	{
		// The index is found by name, so with equal texts the first one wins: in A, B, B either B
		// gives 1.
		_selectIndex = _itemList.IndexOf(btn.gameObject.name);
		_items.gameObject.SetActive(false);
		UpdateLabel();

		if (null != _onSelect)
		{
			_onSelect(_selectIndex);
		}
	}
}

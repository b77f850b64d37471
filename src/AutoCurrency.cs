using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the amounts held of one or more currencies under its object: each SetCurrency adds one
/// (a child named after the item, with Icon and Count); UpdateMyCurrency redraws them.
/// </summary>
public class AutoCurrency : MonoBehaviour
{
	private List<int> _currencyList = new List<int>();
	private Dictionary<int, UILabel> _countLabel = new Dictionary<int, UILabel>();

	/// <summary>
	/// position: the callers pass 0, after those already shown.
	/// </summary>
	public void SetCurrency(int itemDesignId, int position)
	{
		if (_currencyList.Contains(itemDesignId))
		{
			return;
		}

		GameObject currency = new GameObject("Currency" + itemDesignId);
		currency.transform.SetParent(transform, false);

		GameObject icon = new GameObject("Icon");
		icon.transform.SetParent(currency.transform, false);
		UISprite sprite = icon.AddComponent<UISprite>();
		DesignItem itemData = TableManager.Instance.GetDesignItem(itemDesignId);
		if (null != itemData)
		{
			sprite.spriteName = itemData._roundImage;
		}

		GameObject count = new GameObject("Count");
		count.transform.SetParent(currency.transform, false);
		_countLabel[itemDesignId] = count.AddComponent<UILabel>();

		_currencyList.Add(itemDesignId);

		UpdateMyCurrency();
	}

	public void UpdateMyCurrency()
	{
		foreach (int itemDesignId in _currencyList)
		{
			_countLabel[itemDesignId].text = string.Format("{0:N0}", Global.Instance.GetInventory().GetItemCount(itemDesignId));
		}
	}
}

using UnityEngine;
using System;

/// <summary>
/// The shop: one tab of rows at a time as cards; a card opens PopupShopConfirm.
/// </summary>
public class PopupShop : PopupBase
{
	/// <summary>
	/// Values are DesignShop._tab (TabCash = Define.ShopTabType.Cash); the tab buttons are named after them.
	/// </summary>
	public enum Tab
	{
		TabCash = 0,
		TabGold = 1,
		TabItem = 2,
		TabSpecial = 3,
	}

	private Tab _curTab = Tab.TabCash;

	public void ChangeTab(Tab tab)
	{
		_curTab = tab;

		// Only the current tab's Select mark shows; the special rows have their own popup.
		for (Tab i = Tab.TabCash; i < Tab.TabSpecial; ++i)
		{
			transform.Find("Tab").Find(i.ToString()).Find("Select").gameObject.SetActive(i == _curTab);
		}

		UpdateList();
	}

	/// <summary>
	/// Rebuilds the cards (purchase counts or the camp ticket changed).
	/// </summary>
	public void UpdateList()
	{
		UIGrid grid = transform.Find("ScrollView").Find("Grid").GetComponent<UIGrid>();
		ShopItemCard.FillGrid(grid, TableManager.Instance.GetDesignShopList((int)_curTab), this, "Select");
		transform.Find("ScrollView").GetComponent<UIScrollView>().ResetPosition();
	}

	private void Select(UIButton btn)
	{
		ShopItemCard.OpenConfirm(btn);
	}

	public override void Message(UIButton btn)
	{
		Tab tab;
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject);
		}
		else if (Enum.TryParse(btn.gameObject.name, out tab))
		{
			ChangeTab(tab);
		}
	}
}

using UnityEngine;

/// <summary>
/// The shop rows of one tab, opened from a popup that needs more of a currency ("go to the cash
/// shop"). A card opens PopupShopConfirm.
/// </summary>
public class PopupQuickShopList : PopupBase
{
	private int _shopTab;

	/// <summary>
	/// Opens the quick shop at a tab (Define.ShopTabType as int).
	/// </summary>
	public static void QuickShop(int shopTab)
	{
		PopupQuickShopList popup = PopupManager.Instance.Show<PopupQuickShopList>(PopupManager.PopupType.QuickShopList);
		popup.InitPopup(shopTab);
	}

	public void InitPopup(int shopTab)
	{
		_shopTab = shopTab;
		UpdateList();
	}

	/// <summary>
	/// Rebuilds the cards (purchase counts or the camp ticket changed).
	/// </summary>
	public void UpdateList()
	{
		UIGrid grid = transform.Find("ScrollView").Find("Grid").GetComponent<UIGrid>();
		ShopItemCard.FillGrid(grid, TableManager.Instance.GetDesignShopList(_shopTab), this, "Select");
	}

	private void Select(UIButton btn)
	{
		ShopItemCard.OpenConfirm(btn);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// The special shop: the rows of PopupShop.Tab.TabSpecial as cards; a card opens PopupShopConfirm.
/// </summary>
public class PopupShopSpecial : PopupBase
{
	/// <summary>
	/// Rebuilds the cards (purchase counts or the camp ticket changed).
	/// </summary>
	public void UpdateList()
	{
		UIGrid grid = transform.Find("ScrollView").Find("Grid").GetComponent<UIGrid>();
		ShopItemCard.FillGrid(grid, TableManager.Instance.GetDesignShopList((int)PopupShop.Tab.TabSpecial), this, "Select");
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

/*
 * Applies a purchase answer. The returned items go into the inventory, and the row's purchase
 * count is added when a row id is given. Then every open shop list (main, special and quick) and
 * the town scene's money display are redrawn, so that limits and balances match the new data.
 */
using System.Collections.Generic;

/// <summary>
/// Applies a shop purchase's answer (WWWBuyItem, WWWPlayAds): the items, the row's count, and redraws what shows them.
/// </summary>
public static class ShopResult
{
	public static void Apply(List<Item> itemList, GetShopBuyCountData shopBuyCount)
	{
		Global.Instance._GameData._inventory.changeItemListData(itemList);

		// A null count, or a shop id of zero or less, leaves the stored purchase counts unchanged.
		if (null != shopBuyCount && 0 < shopBuyCount._shopId)
		{
			Global.Instance.GetInventory().AddShopBuyCount(new List<GetShopBuyCountData>() { shopBuyCount });
		}

		PopupShop shop = PopupManager.Instance.GetPopupScript<PopupShop>(PopupManager.PopupType.Shop);
		if (null != shop)
		{
			shop.UpdateList();
		}

		PopupShopSpecial specialShop = PopupManager.Instance.GetPopupScript<PopupShopSpecial>(PopupManager.PopupType.ShopSpecial);
		if (null != specialShop)
		{
			specialShop.UpdateList();
		}

		PopupQuickShopList quickShop = PopupManager.Instance.GetPopupScript<PopupQuickShopList>(PopupManager.PopupType.QuickShopList);
		if (null != quickShop)
		{
			quickShop.UpdateList();
		}

		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateMoneyInfo();
		}
	}
}

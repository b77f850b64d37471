using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shop row as a card (Prefab/Object/Prefab_ShopItemCard): image, name, count given, purchase
/// limit left and price. The card's name is the row's id; tapping it opens PopupShopConfirm.
/// </summary>
public class ShopItemCard : MonoBehaviour
{
	public DesignShop _designShop;

	/// <summary>
	/// Fills a grid with one card per row; each card's button calls target.method(UIButton).
	/// </summary>
	public static void FillGrid(UIGrid grid, List<DesignShop> list, MonoBehaviour target, string method)
	{
		GameObject cardPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ShopItemCard");

		Util.RemoveChild(grid.transform);

		foreach (DesignShop designShop in list)
		{
			GameObject card = NGUITools.AddChild(grid.gameObject, cardPrefab);
			// The card name holds the row id so OpenConfirm can read it back with int.Parse.
			card.name = designShop._id.ToString();
			card.GetComponent<ShopItemCard>().SetData(designShop);
			SceneDirector.BuildButtonMessage(card, target, method);
		}

		grid.Reposition();
	}

	/// <summary>
	/// Opens the buy confirmation for the tapped card's row, with a copy of the card.
	/// </summary>
	public static void OpenConfirm(UIButton btn)
	{
		DesignShop designShop = TableManager.Instance.GetDesignShop(int.Parse(btn.gameObject.name));
		if (null == designShop)
		{
			return;
		}

		PopupShopConfirm popup = PopupManager.Instance.Show<PopupShopConfirm>(PopupManager.PopupType.ShopConfirm);
		popup.InitPopup(designShop, btn.gameObject);
	}

	public void SetData(DesignShop designShop)
	{
		_designShop = designShop;

		transform.Find("Icon").GetComponent<UISprite>().spriteName = _designShop._image;
		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(_designShop._name);
		transform.Find("Count").GetComponent<UILabel>().text = string.Format("x{0:N0}", _designShop._itemValue);

		// Store rows show no cost item; ad rows neither.
		UISprite costIcon = transform.Find("Cost").Find("Icon").GetComponent<UISprite>();
		DesignItem costItem = 0 < _designShop._sellType ? TableManager.Instance.GetDesignItem(_designShop._sellType) : null;
		costIcon.gameObject.SetActive(null != costItem);
		if (null != costItem)
		{
			costIcon.spriteName = costItem._roundImage;
		}
		transform.Find("Cost").Find("Label").GetComponent<UILabel>().text = string.Format("{0:N0}", _designShop._price);

		UILabel limit = transform.Find("Limit").GetComponent<UILabel>();
		if (DesignShop.LimitedType.Count == _designShop._limitedType
			|| DesignShop.LimitedType.TimeCount == _designShop._limitedType)
		{
			int curCount = 0;
			GetShopBuyCountData countData = Global.Instance.GetInventory().GetShopBuyCount(_designShop._id);
			if (null != countData)
			{
				curCount = countData._count;
			}
			limit.text = string.Format("{0} / {1}", curCount, _designShop._limitedCount);
			limit.gameObject.SetActive(true);
		}
		else
		{
			limit.gameObject.SetActive(false);
		}
	}
}

/*
 * Confirms buying one town theme. InitPopup(id) stores the theme row and builds a single card that
 * shows only its Cost state, along with the gold and cash counters and a long description. Buy
 * runs CheckBuy against the inventory, and only when enough of the needed item is held does it
 * send WWWBuyTownThema with the theme's index and the pressed button. InitPopup must run before
 * Buy, because CheckBuy and the request both read the row it stores.
 */
using UnityEngine;

/// <summary>
/// Confirms buying one town theme, showing its card and price, and sends the purchase.
/// </summary>
public class PopupShopTownThemaConfirm : PopupBase
{
	/// <summary>
	/// Set by InitPopup and null until then, so CheckBuy and the Buy request rely on InitPopup
	/// having run first.
	/// </summary>
	private DesignTownThema _designTownThema;

	public void InitPopup(int buyThemaId)
	{
		_designTownThema = TableManager.Instance.GetTownThema(buyThemaId);

		DesignItem itemDataForBuy = TableManager.Instance.GetDesignItem(_designTownThema._needItemType);

		// AddComponent puts a new AutoCurrency on Currency each time InitPopup is called.
		AutoCurrency currency = transform.Find("Currency").gameObject.AddComponent<AutoCurrency>();
		currency.SetCurrency((int)Item.eCode.GOLD, 0);
		currency.SetCurrency((int)Item.eCode.CASH, 0);
		currency.UpdateMyCurrency();

		GameObject itemPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ShopFacilityThemaItem");
		GameObject itemObj = NGUITools.AddChild(transform.Find("PositionCard").gameObject, itemPrefab);

		UISprite sprite = itemObj.transform.Find("Image").GetComponent<UISprite>();
		sprite.atlas = ResManager.GetAtlas(_designTownThema._folder, _designTownThema._atlas);
		sprite.spriteName = _designTownThema._image;

		UILabel label = itemObj.transform.Find("Name").GetComponent<UILabel>();
		label.text = string.Format(TableManager.String(52311), TableManager.String(_designTownThema._name));

		Transform stateTransform = itemObj.transform.Find("State");
		// Every state child is hidden first and then only Cost is shown, so the confirm card never
		// shows the in-use state.
		Util.ActiveChild(stateTransform, false);
		stateTransform.Find("Cost").gameObject.SetActive(true);

		sprite = stateTransform.Find("Cost").Find("Icon").GetComponent<UISprite>();
		sprite.atlas = ResManager.GetAtlas(itemDataForBuy._roundFolder, itemDataForBuy._roundAtlas);
		sprite.spriteName = itemDataForBuy._roundImage;

		label = stateTransform.Find("Cost").Find("Label").GetComponent<UILabel>();
		label.text = string.Format(TableManager.String(52312), _designTownThema._needItemValue);

		label = transform.Find("LongDesc").GetComponent<UILabel>();
		label.text = string.Format(TableManager.String(52318), TableManager.String(_designTownThema._name));
	}

	/// <summary>
	/// As the facility theme: cash short asks to go to the cash shop, anything else short gives 53690.
	/// </summary>
	bool CheckBuy()
	{
		long haveItemCount = Global.Instance.GetInventory().GetItemCount(_designTownThema._needItemType);
		// Needing 500 while holding 300 stops here, and holding exactly 500 passes.
		if (haveItemCount < _designTownThema._needItemValue)
		{
			// Only a cash shortfall offers the two-button box that can lead to the cash shop.
			if ((int)Item.eCode.CASH == _designTownThema._needItemType)
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 60010, callbackCashShop);
			else
				InstanceMsg.Instance.AddMsg(53690, InstanceMsg.Position.Top);
			return false;
		}

		return true;
	}

	void callbackCashShop(GameObject obj, UIButton btn)
	{
		// Only Yes leaves for the cash tab of the quick shop, closing this popup first; the
		// message box is closed whichever button was pressed.
		if (btn.gameObject.name.Equals("Yes"))
		{
			PopupManager.Instance.Close(gameObject);
			PopupQuickShopList.QuickShop((int)Define.ShopTabType.Cash);
		}

		MsgBox.Instance.Close(obj);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject);
		}
		else if (btn.gameObject.name.Equals("Buy"))
		{
			// A failed check has already shown its message, so no request is sent.
			if (false == CheckBuy())
				return;

			WWWBuyTownThema www = WebConnector.Instance.Add<WWWBuyTownThema>();
			www._inputParam._townThemaId = _designTownThema._index;
			www._reqButton = btn;
			www.Req();
		}
	}
}

/*
 * Confirms buying one facility theme: InitPopup draws the theme card with its price and the gold
 * and cash balances, and Buy sends WWWBuyFacilityThema only after CheckBuy finds enough of the
 * needed item. A cash shortage offers the quick cash shop through callbackCashShop. The popup is
 * not closed after the request is sent.
 */
using UnityEngine;
using System;

public class PopupShopFacilityThemaConfirm : PopupBase 
{
	Town _townFacility;
    DesignFacilityImage _designFacilityImage;

	/// <summary>
	/// slot picks the town facility and buyThemaId the theme row; the card reuses the list prefab
	/// with only its Cost state shown.
	/// </summary>
	public void InitPopup(short slot, int buyThemaId)
	{
		_townFacility = Global.Instance.GetInventory().GetTownFacility(slot);
		_designFacilityImage = TableManager.Instance.GetFacilityImage(buyThemaId);


        DesignItem itemDataForBuy = TableManager.Instance.GetDesignItem(_designFacilityImage._needItemType);

        UISprite sprite = null;
        UILabel label = null;

        AutoCurrency currency = transform.Find("Currency").gameObject.AddComponent<AutoCurrency>();
        // One AutoCurrency is given both gold and cash before it reads the balances.
        currency.SetCurrency((int)Item.eCode.GOLD, 0);
        currency.SetCurrency((int)Item.eCode.CASH, 0);        
        currency.UpdateMyCurrency();
        
        GameObject itemPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ShopFacilityThemaItem");

        GameObject itemObj = NGUITools.AddChild(transform.Find("PositionCard").gameObject, itemPrefab);

        sprite = itemObj.transform.Find("Image").GetComponent<UISprite>();
        sprite.atlas = ResManager.GetAtlas(_designFacilityImage._folder, _designFacilityImage._atlas);
        sprite.spriteName = _designFacilityImage._image;

        label = itemObj.transform.Find("Name").GetComponent<UILabel>();
        label.text = string.Format(TableManager.String(52311), TableManager.String(_designFacilityImage._name));

        Transform stateTransform = itemObj.transform.Find("State");
        Util.ActiveChild(stateTransform, false);

        stateTransform.Find("Cost").gameObject.SetActive(true);

        sprite = stateTransform.Find("Cost").Find("Icon").GetComponent<UISprite>();
        sprite.atlas = ResManager.GetAtlas(itemDataForBuy._roundFolder, itemDataForBuy._roundAtlas);
        sprite.spriteName = itemDataForBuy._roundImage;

        label = stateTransform.Find("Cost").Find("Label").GetComponent<UILabel>();
        label.text = string.Format(TableManager.String(52312), _designFacilityImage._needItemValue);

		label = transform.Find("LongDesc").GetComponent<UILabel>();
        label.text = string.Format(TableManager.String(52318), TableManager.String(_designFacilityImage._name));
    }

	bool CheckBuy()
	{		
		// Only one item type is counted; a cash shortage is sent to the cash shop offer, any other shortage
		// gets a plain message.
		long haveItemCount = Global.Instance.GetInventory().GetItemCount(_designFacilityImage._needItemType);
		if(haveItemCount < _designFacilityImage._needItemValue)
		{
            if((int)Item.eCode.CASH == _designFacilityImage._needItemType)
            {
                MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 60010, callbackCashShop);
            }
            else
            {
                InstanceMsg.Instance.AddMsg(53690, InstanceMsg.Position.Top);
            }
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Yes closes this popup and opens the quick cash shop; the box closes either way.
    /// </summary>
    void callbackCashShop(GameObject obj, UIButton btn)
    {
        if(btn.gameObject.name.Equals("Yes"))
        {
			PopupManager.Instance.Close(gameObject);
            PopupQuickShopList.QuickShop((int)Define.ShopTabType.Cash);
        }

        MsgBox.Instance.Close(obj);        
    }

    public override void Message(UIButton btn)
    {
		if(btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject);
		}
        else if(btn.gameObject.name.Equals("Buy"))
        {
			if(false == CheckBuy())
			{
				return ;
			}
            // The request carries only the theme id; the pressed button is handed to it.
            WWWBuyFacilityThema www = WebConnector.Instance.Add<WWWBuyFacilityThema>();
			www._inputParam._facilityThemaId = _designFacilityImage._id;
            www._reqButton = btn;
            www.Req();
        }
    }
}

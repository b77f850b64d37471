using UnityEngine;
using System.Collections.Generic;

public class BuyItemParamInput : WWWParamInput
{
	public int _shopId;
	public int _buyCount;
}

/// <summary>
/// _itemList: new totals of the items that changed, the price paid included; _shopBuyCount: the row's purchase count.
/// </summary>
public class BuyItemParamOutput : WWWParamOutput
{
	public List<Item> _itemList = new List<Item>();
	public GetShopBuyCountData _shopBuyCount = new GetShopBuyCountData();
}

/// <summary>
/// Buys a shop row paid with an item or a currency (PopupShopConfirm, _sellType > 0).
/// </summary>
public class WWWBuyItem : WWWData
{
	private string _baseURL = "content/item/buyItem/";

	public BuyItemParamInput _inputParam = new BuyItemParamInput();
	public BuyItemParamOutput _outputParam = new BuyItemParamOutput();

	public WWWBuyItem()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<BuyItemParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		ShopResult.Apply(_outputParam._itemList, _outputParam._shopBuyCount);
		InstanceMsg.Instance.AddMsg(60020, InstanceMsg.Position.Top, 1.0f);

		return _outputParam;
	}
}

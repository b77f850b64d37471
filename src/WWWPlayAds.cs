/*
 * Requests the reward for a watched ad. Req stamps the user id, builds the request with Ack as its
 * reply callback and passes it to the base Req. Ack parses the reply, clears the ad flag on the
 * shop confirm popup, and on success applies the items and buy counts, shows a message and redraws
 * the popup's money.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAdsParamInput : WWWParamInput
{
	// AdsIntegration.eType as int.
	public int _type;
	public int _shopId;
}

public class PlayAdsParamOutput : WWWParamOutput
{
	public List<Item> _itemList = new List<Item>();
	public GetShopBuyCountData _shopBuyCount = new GetShopBuyCountData();
}

/// <summary>
/// Asks for the reward of a watched ad (PopupShopConfirm, _sellType -1). Whatever the answer, the
/// confirm popup may close again.
/// </summary>
public class WWWPlayAds : WWWData
{
	private string _baseURL = "content/item/playAds/";

	public PlayAdsParamInput _inputParam = new PlayAdsParamInput();
	public PlayAdsParamOutput _outputParam = new PlayAdsParamOutput();

	public WWWPlayAds()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;

		// No isLock argument is given, so the default true applies and WebConnector sends nothing
		// else while this request is out.
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<PlayAdsParamOutput>(response);

		PopupShopConfirm popup = PopupManager.Instance.GetPopupScript<PopupShopConfirm>(PopupManager.PopupType.ShopConfirm);
		if (null != popup)
		{
			popup.setIsAds(false);
		}

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// Only a successful reply gets here: the item list and buy counts go through ShopResult
		// before the popup redraws its money.
		ShopResult.Apply(_outputParam._itemList, _outputParam._shopBuyCount);
		InstanceMsg.Instance.AddMsg(60021, InstanceMsg.Position.Top, 1.0f);

		if (null != popup)
		{
			popup.UpdateMoneyInfo();
		}

		return _outputParam;
	}
}

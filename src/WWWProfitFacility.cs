using UnityEngine;
using System.Collections.Generic;

public class ProfitFacilityParamInput : WWWParamInput
{
	public GetTownPramOutPutData _data = new GetTownPramOutPutData();
}

public class ProfitFacilityParamOutput : WWWParamOutput
{
	public List<Item> _itemList = new List<Item>();
}

/// <summary>
/// Collects a facility's profit; the reply holds the new totals of the gold or items received.
/// </summary>
public class WWWProfitFacility : WWWData
{
	protected string _baseURL = "content/Town/profitFacility/";

	public ProfitFacilityParamInput _inputParam = new ProfitFacilityParamInput();
	public ProfitFacilityParamOutput _outputParam = new ProfitFacilityParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<ProfitFacilityParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);
		Global.Instance.GetInventory().GetTownFacility(_inputParam._data._slot)._profit = 0;

		// The card's reward bubble is hidden by FacilityMenu when its effect ends.
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateMoneyInfo();
			townScene.UpdateExtendAble();
		}

		return _outputParam;
	}
}

/*
 * Requests a facility build with the slot record in _inputParam._data. On success it stores the
 * new item totals and the returned facility, recomputes the town stats and refreshes an open
 * TownScene. On failure nothing local changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildFacilityParamInput : WWWParamInput
{
	public GetTownPramOutPutData _data = new GetTownPramOutPutData();
}

public class BuildFacilityParamOutput : WWWParamOutput
{
	public GetTownPramOutPutData _data = new GetTownPramOutPutData();
	public List<Item> _itemList = new List<Item>();
}

/// <summary>
/// Builds a facility in a slot; the reply holds the new facility and what was paid for it.
/// </summary>
public class WWWBuildFacility : WWWData
{
	protected string _baseURL = "content/Town/buildFacility/";

	public BuildFacilityParamInput _inputParam = new BuildFacilityParamInput();
	public BuildFacilityParamOutput _outputParam = new BuildFacilityParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<BuildFacilityParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// Item totals are stored before the town record and before the scene refresh, so
		// UpdateMoneyInfo reads the amounts left after payment.
		Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);
		Global.Instance._GameData._inventory.SetTown(_outputParam._data);

		// The new facility changes the town's state.
		PopupTownStatInfo.Calculation();

		// The refreshes run only when the town is the current scene; elsewhere only the data is
		// updated.
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateFacilityList();
			townScene.UpdateMoneyInfo();
			townScene.UpdateExtendAble();
		}

		return _outputParam;
	}
}

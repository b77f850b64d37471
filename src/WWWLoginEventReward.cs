using UnityEngine;
using System.Collections.Generic;

public class LoginEventRewardParamInput : WWWParamInput
{
	public byte _day;		// 0 = the final reward
}

public class LoginEventRewardParamOutput : WWWParamOutput
{
	public byte _day;
	public int _rewardType;
	public int _rewardValue;
	public List<Item> _itemList = new List<Item>();
}

/// <summary>
/// Claims one day of the login event, or with day 0 the final reward.
/// </summary>
public class WWWLoginEventReward : WWWData
{
	private string _baseURL = "content/loginEvent/reward/";

	public LoginEventRewardParamInput _inputParam = new LoginEventRewardParamInput();
	public LoginEventRewardParamOutput _outputParam = new LoginEventRewardParamOutput();

	public WWWLoginEventReward()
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
		_outputParam = JsonUtility.FromJson<LoginEventRewardParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		Global.Instance.GetInventory().SetLoginEventReward(_inputParam._day);

		if (_outputParam._itemList != null)
			Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);

		// The open event popup's final reward follows the new count at once.
		PopupDailyLoginEvent eventPopup = PopupManager.Instance.GetPopupScript<PopupDailyLoginEvent>(PopupManager.PopupType.DailyLoginEvent);
		if (eventPopup != null)
			eventPopup.UpdateSuccessReward();

		// The claimed day shows claimed once this popup is closed.
		PopupDailyLoginEventGetReward popup = PopupManager.Instance.Show<PopupDailyLoginEventGetReward>(PopupManager.PopupType.DailyLoginEventGetReward, Define.PopupAnimation.Open, true);
		popup.InitPopup(_inputParam._day, _outputParam._rewardType, _outputParam._rewardValue);

		return _outputParam;
	}
}

using UnityEngine;

public class IntergrationParamInput : WWWParamInput
{
	public byte _requestType;
	public ConnectParamInput.LoginType _loginType;
	public string _loginId = string.Empty;
}

/// <summary>
/// _baseKey: the guest id of the account that already owns the platform id
/// (STATE_ALREADY_PLATFORM_INTERGRATION and ..._SELF).
/// </summary>
public class IntergrationParamOutput : WWWParamOutput
{
	public string _baseKey = string.Empty;
}

/// <summary>
/// Links the platform id being signed in (Global._intergrationID / _intergrationType) to this account.
/// Every answer goes to PopupOption.IntergrationAck.
/// </summary>
public class WWWIntergration : WWWData
{
	private string _baseURL = "content/account/intergration/";

	public IntergrationParamInput _inputParam = new IntergrationParamInput();
	public IntergrationParamOutput _outputParam = new IntergrationParamOutput();

	public WWWIntergration()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_inputParam._loginType = Global.Instance._intergrationType;
		_inputParam._loginId = Global.Instance._intergrationID;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<IntergrationParamOutput>(response);

		PopupOption popup = PopupManager.Instance.GetPopupScript<PopupOption>(PopupManager.PopupType.Option);
		if (null != popup)
		{
			popup.IntergrationAck(_outputParam);
		}

		return _outputParam;
	}
}

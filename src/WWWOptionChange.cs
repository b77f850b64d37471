using UnityEngine;

public class OptionChangeParamInput : WWWParamInput
{
	public byte _pushEnable;
	public byte _pushWorldBossEnable;
}

/// <summary>
/// Sends the push settings kept on the server (PopupOption); the popup stores them in the game data itself.
/// </summary>
public class WWWOptionChange : WWWData
{
	private string _baseURL = "content/account/optionChange/";

	public OptionChangeParamInput _inputParam = new OptionChangeParamInput();
	public WWWParamOutput _outputParam = new WWWParamOutput();

	public WWWOptionChange()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<WWWParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
		}

		return _outputParam;
	}
}

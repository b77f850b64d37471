/*
 * Sends a new town name and, once the server answers with success, copies that name into the
 * cached town state and redraws an open TownScene's town info.
 */
using UnityEngine;

public class ChangeTownNameParamInput : WWWParamInput
{
	public string _townName = string.Empty;
}

public class ChangeTownNameParamOutput : WWWParamOutput
{
}

/// <summary>
/// Renames the town; the name sent is kept once the server accepts it.
/// </summary>
public class WWWChangeTownName : WWWData
{
	protected string _baseURL = "content/Town/changeTownName/";

	public ChangeTownNameParamInput _inputParam = new ChangeTownNameParamInput();
	public ChangeTownNameParamOutput _outputParam = new ChangeTownNameParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<ChangeTownNameParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The reply carries no name, so the name kept is the one that was sent; a failed reply
		// leaves the old name in place.
		Global.Instance.GetInventory().GetTownState(true)._townName = _inputParam._townName;

		// UpdateTownInfo runs after the name is stored, so it shows the new name.
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateTownInfo();
		}

		return _outputParam;
	}
}

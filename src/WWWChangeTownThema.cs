/*
 * Requests a theme change, then replaces the cached town state with the reply before refreshing
 * the theme shop popup and the town scene, each only if it is present.
 */
using UnityEngine;

/// <summary>
/// Applies an owned town theme (params in WWWTown.cs); the reply is the town state.
/// </summary>
public class WWWChangeTownThema : WWWData
{
	protected string _baseURL = "content/Town/changeTownThema/";

	public ChangeTownThemaParamInput _inputParam = new ChangeTownThemaParamInput();
	public ChangeTownThemaParamOutput _outputParam = new ChangeTownThemaParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<ChangeTownThemaParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The whole town state is replaced, so everything in the reply overwrites the cache before
		// the popup and the scene below read it.
		Global.Instance.GetInventory().SetTownState(_outputParam._data);

		PopupShopTownThema popup = PopupManager.Instance.GetPopupScript<PopupShopTownThema>(PopupManager.PopupType.ShopTownThema);
		if (null != popup)
		{
			popup.UpdateInfo();
		}

		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateThema();
		}

		// The top message appears only on success, after both refreshes.
		InstanceMsg.Instance.AddMsg(52315, InstanceMsg.Position.Top, 1.0f);

		return _outputParam;
	}
}

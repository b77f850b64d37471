/*
 * Request and reply types for removing one agit facility. Req fills in the user id and sends the
 * input through WebConnector with Ack as the callback. On success, Ack drops the facility with the
 * sent _idx from the stored agit and refreshes the agit scene when it is the current one.
 */
using UnityEngine;

public class AgitFacilityDestroyParamInput : WWWParamInput
{
	public long _idx;
	public long _guildId;
	public int _facilityId;
}

public class AgitFacilityDestroyParamOutput : WWWParamOutput
{
}

/// <summary>
/// Removes an expired agit facility (guild owner only).
/// </summary>
public class WWWAgitFacilityDestroy : WWWData
{
	private string _baseURL = "content/agit/facilityDestroy/";

	public AgitFacilityDestroyParamInput _inputParam = new AgitFacilityDestroyParamInput();
	public AgitFacilityDestroyParamOutput _outputParam = new AgitFacilityDestroyParamOutput();

	public WWWAgitFacilityDestroy()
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
		_outputParam = JsonUtility.FromJson<AgitFacilityDestroyParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The match uses the _idx sent in the request, so _inputParam must still hold it when the
		// reply arrives.
		Global.Instance._GameData._agit._facilities.RemoveAll(facility => facility._idx == _inputParam._idx);

		GuildAgitScene scene = SceneDirector.GetCurScene() as GuildAgitScene;
		if (scene != null)
			scene.UpdateFacilityList();

		return _outputParam;
	}
}

/*
 * Sends a guild agit facility move or turn, and only after the server accepts it rewrites the
 * cached agit records in GameData._agit and asks an open GuildAgitScene to redraw its facilities.
 * Req stamps the user id and queues the request, and Ack is the callback that applies the result.
 */
using UnityEngine;

public class AgitFacilityMoveParamInput : WWWParamInput
{
	public long _guildId;
	public short _beforeSlot;
	public short _afterSlot;		// 0 = stays, only the direction changes
	public byte _direction;
}

public class AgitFacilityMoveParamOutput : WWWParamOutput
{
}

/// <summary>
/// Moves an agit facility to another slot (swapping with what is there) or flips it in place.
/// </summary>
public class WWWAgitFacilityMove : WWWData
{
	private string _baseURL = "content/agit/facilityMove/";

	public AgitFacilityMoveParamInput _inputParam = new AgitFacilityMoveParamInput();
	public AgitFacilityMoveParamOutput _outputParam = new AgitFacilityMoveParamOutput();

	public WWWAgitFacilityMove()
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
		_outputParam = JsonUtility.FromJson<AgitFacilityMoveParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		AgitData agit = Global.Instance._GameData._agit;
		AgitFacilityPramOutPutData before = agit.GetFacility(_inputParam._beforeSlot);
		if (_inputParam._afterSlot == 0)
		{
			before._direction = _inputParam._direction;
		}
		else
		{
			// The target record is looked up before either _slot changes, so this lookup still
			// finds the facility that stood in the target slot.
			AgitFacilityPramOutPutData after = agit.GetFacility(_inputParam._afterSlot);
			// A move swaps the two slot numbers and keeps each record's direction; for example,
			// facilities in slots 2 and 7 end up in slots 7 and 2.
			before._slot = _inputParam._afterSlot;
			after._slot = _inputParam._beforeSlot;
		}

		GuildAgitScene scene = SceneDirector.GetCurScene() as GuildAgitScene;
		if (scene != null)
			scene.UpdateFacilityList();

		return _outputParam;
	}
}

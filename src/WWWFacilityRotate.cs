/*
 * Requests a turn of one slot's facility and, on success, flips the stored direction before asking
 * an open TownScene to redraw that slot.
 */
using UnityEngine;

public class FacilityRotateParamInput : WWWParamInput
{
	public int _facilityId;
	public short _slot;
}

public class FacilityRotateParamOutput : WWWParamOutput
{
}

/// <summary>
/// Flips the facility of a slot (its _direction between 0 and 1).
/// </summary>
public class WWWFacilityRotate : WWWData
{
	protected string _baseURL = "content/Town/facilityRotate/";

	public FacilityRotateParamInput _inputParam = new FacilityRotateParamInput();
	public FacilityRotateParamOutput _outputParam = new FacilityRotateParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<FacilityRotateParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		Town town = Global.Instance.GetInventory().GetTownFacility(_inputParam._slot);
		// Only a record with a positive _idx is flipped. Any direction other than 0 becomes 0, so
		// 1 gives 0, 0 gives 1 and 2 gives 0.
		if (0 < town._idx)
			town._direction = (0 == town._direction) ? (byte)1 : (byte)0;

		// FacilityRotate re-reads _direction, so the record is changed first.
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			// This call runs even when nothing was flipped because the slot's _idx was not
			// positive.
			townScene.FacilityRotate(_inputParam._slot);
		}

		return _outputParam;
	}
}

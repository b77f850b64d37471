/*
 * Asks the server to move a town facility. On success it swaps the two slot records in the
 * inventory, then tells an open TownScene to rebuild its list and passes both slots to its
 * FacilityMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacilityMoveParamInput : WWWParamInput
{
	public short _beforeSlot;
	public short _afterSlot;
}

public class FacilityMoveParamOutput : WWWParamOutput
{
}

/// <summary>
/// Moves the facility of _beforeSlot to _afterSlot; a facility standing there takes the old slot.
/// </summary>
public class WWWFacilityMove : WWWData
{
	protected string _baseURL = "content/Town/facilityMove/";

	public FacilityMoveParamInput _inputParam = new FacilityMoveParamInput();
	public FacilityMoveParamOutput _outputParam = new FacilityMoveParamOutput();

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));

		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<FacilityMoveParamOutput>(response);
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		Inventory inventory = Global.Instance.GetInventory();
		Town before = inventory.GetTownFacility(_inputParam._beforeSlot);
		Town after = inventory.GetTownFacility(_inputParam._afterSlot);

		// Both records are copied out before either SetTown call, so each write uses the state
		// from before the move.
		GetTownPramOutPutData beforeData = new GetTownPramOutPutData();
		GetTownPramOutPutData afterData = new GetTownPramOutPutData();
		before.Copy(ref beforeData);
		after.Copy(ref afterData);

		// Each record takes the other's slot; an empty record empties the slot.
		beforeData._slot = _inputParam._afterSlot;
		// Example: moving slot 3 to slot 5 stores the old slot 5 record as slot 3 and the old slot
		// 3 record as slot 5.
		afterData._slot = _inputParam._beforeSlot;
		inventory.SetTown(afterData);
		inventory.SetTown(beforeData);

		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null != townScene)
		{
			townScene.UpdateFacilityList();
			// The list is rebuilt first, then FacilityMove gets the two slots in the order before,
			// after.
			townScene.FacilityMove(new List<short>() { _inputParam._beforeSlot, _inputParam._afterSlot });
		}

		return _outputParam;
	}
}

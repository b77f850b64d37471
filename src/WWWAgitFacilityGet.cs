using UnityEngine;
using Newtonsoft.Json;

public class AgitFacilityGetParamInput : WWWParamInput
{
	public long _idx;
	public long _guildId;
	public short _slot;
	public int _facilityId;
}

public class AgitFacilityGetParamOutput : WWWParamOutput
{
	public AgitFacilityPramOutPutData _data = new AgitFacilityPramOutPutData();
}

/// <summary>
/// Fetches an agit facility's details and shows its info popup.
/// </summary>
public class WWWAgitFacilityGet : WWWData
{
	private string _baseURL = "content/agit/facilityGet/";

	public AgitFacilityGetParamInput _inputParam = new AgitFacilityGetParamInput();
	public AgitFacilityGetParamOutput _outputParam = new AgitFacilityGetParamOutput();

	public WWWAgitFacilityGet()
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
		// The reply carries dates as text, which JsonUtility leaves out.
		_outputParam = JsonConvert.DeserializeObject<AgitFacilityGetParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		AgitFacilityPramOutPutData facility = Global.Instance._GameData._agit.GetFacility(_inputParam._slot);
		if (_outputParam._data != null && _outputParam._data._idx == facility._idx)
		{
			facility._isActive = _outputParam._data._isActive;
			facility._timeActive = _outputParam._data._timeActive;
			facility._timeLimit = _outputParam._data._timeLimit;
		}

		PopupFacilityInfo popup = PopupManager.Instance.Show<PopupFacilityInfo>(PopupManager.PopupType.FacilityInfo);
		popup.InitPopup(_inputParam._facilityId, _inputParam._slot);
		// Agit facilities have no level; the popup's Level is read from the town's slot.
		popup.transform.Find("Level").gameObject.SetActive(false);

		return _outputParam;
	}
}

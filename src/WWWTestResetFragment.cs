/*
 * Sends the test/resetFragment request with the caller's clear flag, event id and stage, then
 * mirrors the reset in local fragment data. On success, Ack always sets the focus stage to 1 and
 * the after-scenario value to 0. What else changes depends on the input the request was sent with,
 * which is still held in _inputParam.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using ConditionalExpression;

public class ResetFragmentParamInput : WWWParamInput
{
	public bool _isClear;
	public int  _fragmentEventID;
	public short _stage;

	public ResetFragmentParamInput()
	{
	}
}

public class ResetFragmentParamOutput : WWWParamOutput
{

	public ResetFragmentParamOutput()
	{
	}
}

public class WWWTestResetFragment : WWWData 
{
	protected string _baseURL = "test/resetFragment/";
	
	public ResetFragmentParamInput _inputParam = new ResetFragmentParamInput();
	public ResetFragmentParamOutput _outputParam = new ResetFragmentParamOutput();
	
	
	public WWWTestResetFragment()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ), true);
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<ResetFragmentParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// These two resets happen on every success, before any branch on the input.
		Global.Instance._GameData._focusDimensionFragmentStage = 1;
		Global.Instance._GameData._dimensionFragmentAfterScenario = 0;

		// When _isClear is set, only the two fields above change, and _dimensionFragmentInfo is
		// kept.
		if(_inputParam._isClear)
		{

		}
		else
		{
			// Stage 0 empties the whole fragment info map. Any other stage removes just that
			// stage's entry, for example stage 3 removes key 3. If the key is absent, nothing is
			// removed.
			if(_inputParam._stage == 0)
			{
				Global.Instance._GameData._dimensionFragmentInfo.Clear();
			}
			else
			{
				if(Global.Instance._GameData._dimensionFragmentInfo.ContainsKey(_inputParam._stage))
				{
					Global.Instance._GameData._dimensionFragmentInfo.Remove(_inputParam._stage);
				}
			}
		}

		return _outputParam;
	}
}

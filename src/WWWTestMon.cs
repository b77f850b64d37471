/*
 * Asks the server for the current user's monster list and loads it into the inventory. Req puts
 * the user id from global game data into the input, registers Ack as the result callback, and
 * hands off to base.Req. Ack parses the JSON reply and logs and returns early on any non-success
 * result. Otherwise it turns each raw first-met timestamp into a DateTime and passes the whole
 * list to setMonsterListData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestMonParamInput : WWWParamInput
{
	public TestMonParamInput()
	{
	}
}

public class TestMonParamOutput : WWWParamOutput
{
	public List<GetMonsterPramOutPutData> _listData = new List<GetMonsterPramOutPutData>();

	public TestMonParamOutput()
	{
	}
}

public class WWWTestMon : WWWData 
{
	protected string _baseURL = "test/testMon/";
	
	public TestMonParamInput _inputParam = new TestMonParamInput();
	public TestMonParamOutput _outputParam = new TestMonParamOutput();
	
	
	public WWWTestMon()
	{
	}
	
	public override void Req()
	{
		// The user id is filled in before getWebFormat runs, so the input it receives already
		// carries the id.
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ));
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TestMonParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		foreach(GetMonsterPramOutPutData data in _outputParam._listData)
		{
			// Values below 1 count as unset and become default(DateTime). Anything else is read as
			// milliseconds after the Unix epoch: 1500 becomes the epoch plus 1.5 seconds, while
			// 0.5 becomes the default.
			if(1d > data._firstmetTimeDouble)
			{
				data._firstmetTime = default(DateTime);
			}
			else
			{
				data._firstmetTime = new DateTime(1970, 1, 1).AddMilliseconds(data._firstmetTimeDouble);
			}
		}

		// This runs after the conversion loop, so the inventory gets entries whose _firstmetTime
		// is already filled in.
		Global.Instance._GameData._inventory.setMonsterListData(_outputParam._listData, false);
		
		return _outputParam;
	}
}

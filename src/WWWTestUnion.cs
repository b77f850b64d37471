/*
 * Sends the test/testUnion request with a target id, a current value and a reset flag, then passes
 * each returned union entry to UnionManager. On a non-success result, Ack logs and returns without
 * adding anything.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestUnionParamInput : WWWParamInput
{
	/// <summary>
	/// These three inputs are set by the caller; Req adds only the user id.
	/// </summary>
	public int  _targetId;
	public long _curValue;
	public bool _isReset;
	
	public TestUnionParamInput()
	{
	}
}

public class TestUnionParamOutput : WWWParamOutput
{
	public List<UnionDataParam> _listData = new List<UnionDataParam>();
	
	public TestUnionParamOutput()
	{
	}
}

public class WWWTestUnion : WWWData 
{
	protected string _baseURL = "test/testUnion/";
	
	public TestUnionParamInput _inputParam = new TestUnionParamInput();
	public TestUnionParamOutput _outputParam = new TestUnionParamOutput();
	
	
	public WWWTestUnion()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ));
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TestUnionParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// Each entry is passed to UnionManager.Instance.Add in list order, and an empty list adds
		// nothing.
		foreach(UnionDataParam data in _outputParam._listData)
		{
			UnionManager.Instance.Add(data);
		}
		
		return _outputParam;
	}
}

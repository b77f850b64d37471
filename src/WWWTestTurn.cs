/*
 * Sends the test/testTurn request with the current user id and the caller's _turn value. Ack logs
 * a non-success result. In both cases it returns the parsed output without changing local game
 * state.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestTurnParamInput : WWWParamInput
{
	/// <summary>
	/// The caller sets this before Req; nothing in this class assigns it.
	/// </summary>
	public int _turn;
	
	public TestTurnParamInput()
	{
	}
}

public class TestTurnParamOutput : WWWParamOutput
{
	public TestTurnParamOutput()
	{
	}
}

public class WWWTestTurn : WWWData 
{
	protected string _baseURL = "test/testTurn/";
	
	public TestTurnParamInput _inputParam = new TestTurnParamInput();
	public TestTurnParamOutput _outputParam = new TestTurnParamOutput();
	
	
	public WWWTestTurn()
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
		_outputParam = JsonUtility.FromJson<TestTurnParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		return _outputParam;
	}
}

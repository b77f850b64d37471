/*
 * Sends the test/testPvpPoint request with the current user id and the caller's _input value, then
 * parses the reply. Ack only logs a non-success result. In either case it returns the parsed
 * output and changes no game state.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestPvpPointParamInput : WWWParamInput
{
	/// <summary>
	/// The caller sets this before Req; Req fills in only the user id.
	/// </summary>
	public int _input;
	
	public TestPvpPointParamInput()
	{
	}
}

public class TestPvpPointParamOutput : WWWParamOutput
{

	public TestPvpPointParamOutput()
	{
	}
}

public class WWWTestPvpPoint : WWWData 
{
	protected string _baseURL = "test/testPvpPoint/";
	
	public TestPvpPointParamInput _inputParam = new TestPvpPointParamInput();
	public TestPvpPointParamOutput _outputParam = new TestPvpPointParamOutput();
	
	
	public WWWTestPvpPoint()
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
		_outputParam = JsonUtility.FromJson<TestPvpPointParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		return _outputParam;
	}

}

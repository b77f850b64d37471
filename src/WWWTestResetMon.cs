/*
 * Sends the test/testResetMon request for the current user and, on success, re-initialises the
 * WebConnector and moves to the Title scene. A non-success result is logged and returned without
 * touching the connector or the scene.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetMonParamInput : WWWParamInput
{

	public TestResetMonParamInput()
	{
	}
}

public class TestResetMonParamOutput : WWWParamOutput
{
	public TestResetMonParamOutput()
	{
	}
}

public class WWWTestResetMon : WWWData 
{
	protected string _baseURL = "test/testResetMon/";
	
	public TestResetMonParamInput _inputParam = new TestResetMonParamInput();
	public TestResetMonParamOutput _outputParam = new TestResetMonParamOutput();
	
	
	public WWWTestResetMon()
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
		_outputParam = JsonUtility.FromJson<TestResetMonParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
        // No local monster data is edited here; after a success the client goes back through the
        // Title scene.
        WebConnector.Instance.init();
        SceneDirector.ChangeScene("Title");

		return _outputParam;
	}
}

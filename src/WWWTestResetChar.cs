/*
 * Sends the test/testResetChar request for the current user and, on success, restarts the client
 * at the title. Ack logs and returns on a non-success result, leaving the scene unchanged. On
 * success it calls WebConnector.Instance.init() and then switches to the Title scene.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetCharParamInput : WWWParamInput
{

	public TestResetCharParamInput()
	{
	}
}

public class TestResetCharParamOutput : WWWParamOutput
{
	public TestResetCharParamOutput()
	{
	}
}

public class WWWTestResetChar : WWWData 
{
	protected string _baseURL = "test/testResetChar/";
	
	public TestResetCharParamInput _inputParam = new TestResetCharParamInput();
	public TestResetCharParamOutput _outputParam = new TestResetCharParamOutput();
	
	
	public WWWTestResetChar()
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
		_outputParam = JsonUtility.FromJson<TestResetCharParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
        // init runs before ChangeScene, so the connector has already been reset when the Title
        // scene is requested.
        WebConnector.Instance.init();
        SceneDirector.ChangeScene("Title");

		return _outputParam;
	}
}

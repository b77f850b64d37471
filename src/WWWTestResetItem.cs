/*
 * Sends the test/testResetItem request for the current user and, on success, re-initialises the
 * WebConnector and moves to the Title scene. A non-success result is only logged, and the parsed
 * output is returned with the scene unchanged.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetItemParamInput : WWWParamInput
{
	public TestResetItemParamInput()
	{
	}
}

public class TestResetItemParamOutput : WWWParamOutput
{
	public TestResetItemParamOutput()
	{
	}
}

public class WWWTestResetItem : WWWData 
{
	protected string _baseURL = "test/testResetItem/";
	
	public TestResetItemParamInput _inputParam = new TestResetItemParamInput();
	public TestResetItemParamOutput _outputParam = new TestResetItemParamOutput();
	
	
	public WWWTestResetItem()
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
		_outputParam = JsonUtility.FromJson<TestResetItemParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
        // The connector reset comes first and the scene change second.
        WebConnector.Instance.init();
        SceneDirector.ChangeScene("Title");

		return _outputParam;
	}
}

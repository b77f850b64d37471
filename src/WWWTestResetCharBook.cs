/*
 * Sends the test/testResetCharBook request for the current user and, on success, sends the client
 * back to the title. A non-success result is logged and returned with nothing else done. A success
 * re-initialises the WebConnector and then changes to the Title scene, in that order.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetCharBookParamInput : WWWParamInput
{
	public TestResetCharBookParamInput()
	{
	}
}

public class TestResetCharBookParamOutput : WWWParamOutput
{

	public TestResetCharBookParamOutput()
	{
	}
}

public class WWWTestResetCharBook : WWWData 
{
	protected string _baseURL = "test/testResetCharBook/";
	
	public TestResetCharBookParamInput _inputParam = new TestResetCharBookParamInput();
	public TestResetCharBookParamOutput _outputParam = new TestResetCharBookParamOutput();
	
	
	public WWWTestResetCharBook()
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
		_outputParam = JsonUtility.FromJson<TestResetCharBookParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
	    // No local state is patched here; after a success the client re-enters through the Title
	    // scene.
	    WebConnector.Instance.init();
    	SceneDirector.ChangeScene("Title");

		return _outputParam;
	}
}

/*
 * Sends the test/testSuppressor request with a world id, stability level, stability point and
 * material value that the caller sets. Req adds only the user id. On success, Ack re-initialises
 * the WebConnector and switches to the Title scene. On failure it logs and returns.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestSuppressorParamInput : WWWParamInput
{
	/// <summary>
	/// These four values are sent as the caller left them; Req fills in only _userId.
	/// </summary>
	public int _worldId;
	public int _stabilityLevel;
	public int _stabilityPoint;
	public int _setMaterial;

	public TestSuppressorParamInput()
	{
	}
}

public class TestSuppressorParamOutput : WWWParamOutput
{
	public TestSuppressorParamOutput()
	{
	}
}

public class WWWTestSuppressor : WWWData 
{
	protected string _baseURL = "test/testSuppressor/";
	
	public TestSuppressorParamInput _inputParam = new TestSuppressorParamInput();
	public TestSuppressorParamOutput _outputParam = new TestSuppressorParamOutput();
	
	
	public WWWTestSuppressor()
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
		_outputParam = JsonUtility.FromJson<TestSuppressorParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
        WebConnector.Instance.init();
        SceneDirector.ChangeScene("Title");

		return _outputParam;
	}
}

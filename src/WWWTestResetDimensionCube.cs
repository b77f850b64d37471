/*
 * Sends the test/testResetDimensionCube request for the current user and applies the reset locally
 * once the server confirms it. On success, Ack copies the returned AP value into game data and
 * empties the dimension completion list. On failure it logs and returns with nothing changed.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetDimensionCubeParamInput : WWWParamInput
{

	public TestResetDimensionCubeParamInput()
	{
	}
}

public class TestResetDimensionCubeParamOutput : WWWParamOutput
{
	public int _dimensionCubeAP;
	
	public TestResetDimensionCubeParamOutput()
	{
	}
}

public class WWWTestResetDimensionCube : WWWData 
{
	protected string _baseURL = "test/testResetDimensionCube/";
	
	public TestResetDimensionCubeParamInput _inputParam = new TestResetDimensionCubeParamInput();
	public TestResetDimensionCubeParamOutput _outputParam = new TestResetDimensionCubeParamOutput();
	
	
	public WWWTestResetDimensionCube()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		// This call passes an extra true argument to getWebFormat, as the fragment and tutorial
		// reset requests also do.
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ), true);
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TestResetDimensionCubeParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The AP comes from the server reply rather than from a fixed value, so the client holds
		// exactly what the server reports after the reset.
		Global.Instance._GameData._dimensionCubeAP = _outputParam._dimensionCubeAP;
		Global.Instance._GameData._dimensionCompleteList.Clear();

		return _outputParam;
	}
}

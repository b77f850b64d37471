/*
 * Sends the test/testResetCollection request for the current user and, on success, empties the
 * local collection data to match. Req fills the user id and registers Ack. Ack logs and returns on
 * a non-success result; otherwise it clears both collection containers in global game data.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetCollectionParamInput : WWWParamInput
{

	public TestResetCollectionParamInput()
	{
	}
}

public class TestResetCollectionParamOutput : WWWParamOutput
{

	public TestResetCollectionParamOutput()
	{
	}
}

public class WWWTestResetCollection : WWWData 
{
	protected string _baseURL = "test/testResetCollection/";
	
	public TestResetCollectionParamInput _inputParam = new TestResetCollectionParamInput();
	public TestResetCollectionParamOutput _outputParam = new TestResetCollectionParamOutput();
	
	
	public WWWTestResetCollection()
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
		_outputParam = JsonUtility.FromJson<TestResetCollectionParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The rewards and the collections are cleared only after a success, so a failed reset
		// leaves the client's collection state as it was.
		Global.Instance._GameData._collectionRewards.Clear();
		Global.Instance._GameData._collections.Clear();

		return _outputParam;
	}
}

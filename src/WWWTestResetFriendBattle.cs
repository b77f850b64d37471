/*
 * Sends the test/testResetFriendBattleTime request for the current user and then refreshes friend
 * battle times from the server. Ack logs and returns on a non-success result. On success it does
 * not edit local data itself; it adds a WWWGetFriendsBattleTime request through the WebConnector
 * and sends it.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestResetFriendBattleTimeParamInput : WWWParamInput
{
	public TestResetFriendBattleTimeParamInput()
	{
	}
}

public class TestResetFriendBattleTimeParamOutput : WWWParamOutput
{

	public TestResetFriendBattleTimeParamOutput()
	{
	}
}

public class WWWTestResetFriendBattleTime : WWWData 
{
	protected string _baseURL = "test/testResetFriendBattleTime/";
	
	public TestResetFriendBattleTimeParamInput _inputParam = new TestResetFriendBattleTimeParamInput();
	public TestResetFriendBattleTimeParamOutput _outputParam = new TestResetFriendBattleTimeParamOutput();
	
	
	public WWWTestResetFriendBattleTime()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(this.Ack));
		
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TestResetFriendBattleTimeParamOutput>(response);
		if(_outputParam._result != WWWData.STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The follow-up request is created and sent only after a success, so the client reloads
		// battle times from the server instead of guessing them.
		WWWGetFriendsBattleTime reqGetFriendsBattleTime = WebConnector.Instance.Add<WWWGetFriendsBattleTime>();
		reqGetFriendsBattleTime.Req();

		return _outputParam;
	}
}

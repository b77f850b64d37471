/*
 * Reads the player's current title id from content/title/getTitle and stores it in global game
 * data. Req fills in the user id and registers Ack. Ack logs and returns on a non-success result.
 * Otherwise it copies _titleId into _GameData and makes no UI changes.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class GetTitleParamInput : WWWParamInput
{
	public GetTitleParamInput()
	{
	}
}

public class GetTitleParamOutput : WWWParamOutput
{
	public int _titleId;
	
	public GetTitleParamOutput()
	{
	}
}

public class WWWGetTitle : WWWData 
{
	protected string _baseURL = "content/title/getTitle/";
	
	public GetTitleParamInput _inputParam = new GetTitleParamInput();
	public GetTitleParamOutput _outputParam = new GetTitleParamOutput();
	
	
	public WWWGetTitle()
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
		_outputParam = JsonUtility.FromJson<GetTitleParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// Unlike WWWTitleChange, this only stores the id and shows no message.
		Global.Instance._GameData._titleId = _outputParam._titleId;
		
		return _outputParam;
	}
}

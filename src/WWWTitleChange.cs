/*
 * Changes the player's title on the server and updates every place that shows it. On success, Ack
 * stores the title id returned by the server, queues message 50352 at the top position, and
 * refreshes the title-setting popup if it is open. It then updates the title in the global top bar
 * of a WorldScene or an OtherWorldScene, whichever is current.
 */
using UnityEngine;
using Newtonsoft.Json;
using ConditionalExpression;

public class TitleChangeParamInput : WWWParamInput
{
	/// <summary>
	/// The caller sets the requested title id before Req.
	/// </summary>
	public int _titleId;
	
	public TitleChangeParamInput()
	{
	}
}

public class TitleChangeParamOutput : WWWParamOutput
{
	public int _titleId;
	
	public TitleChangeParamOutput()
	{
	}
}

public class WWWTitleChange : WWWData 
{
	protected string _baseURL = "content/title/titleChange/";
	
	public TitleChangeParamInput _inputParam = new TitleChangeParamInput();
	public TitleChangeParamOutput _outputParam = new TitleChangeParamOutput();
	
	
	public WWWTitleChange()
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
		_outputParam = JsonUtility.FromJson<TitleChangeParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// The stored value is the id from the reply, not the requested _inputParam._titleId.
		Global.Instance._GameData._titleId = _outputParam._titleId;
		
		InstanceMsg.Instance.AddMsg( 50352, InstanceMsg.Position.Top, 1.0f );
		
		PopupTitleNameSetting titleSetting = PopupManager.Instance.GetPopupScript<PopupTitleNameSetting>( PopupManager.PopupType.TitleNameSetting );
		// GetPopupScript can return null here, and the popup refresh is skipped in that case.
		if(null != titleSetting)
		{
			titleSetting.UpdateInfo();
		}
		
		// ワールドシーン
		WorldScene worldScene = SceneDirector.GetCurScene() as WorldScene;
		if(null != worldScene)
		{
			worldScene._globalTop.UpdateTitle();
		}
		
		// 集荷シーン
		OtherWorldScene otherWorldScene = SceneDirector.GetCurScene() as OtherWorldScene;
		if(null != otherWorldScene)
		{
			otherWorldScene._globalTop.UpdateTitle();
		}
		
		return _outputParam;
	}
}

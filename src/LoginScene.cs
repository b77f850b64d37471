using UnityEngine;

/// <summary>
/// Signs in (WWWConnect), asks for the player's state and goes on to the world once every answer is in.
/// </summary>
public class LoginScene : SceneBase
{
	/// <summary>
	/// True while the state requests sent after the sign-in are out.
	/// </summary>
	private bool _waitState = false;

	public LoginScene() : base() { }

	private void Update()
	{
		if (_waitState && WebConnector.Instance.IsIdle())
		{
			_waitState = false;
			Log.Normal("LoginScene.MoveWorldScene");
			SceneDirector.ChangeScene("World", SceneDirector.LoadingType.Fade);
		}
	}

	public override void InitScene()
	{
		this.InitSceneStart();

		if (false == TableManager.Instance._isLoaded)
		{
			TableManager.Instance.LoadTable();
			Log.Normal("LoginScene.LoadTable");
		}

		this.InitSceneEnd();
	}

	public override void EnterScene()
	{
		this.EnterSceneStart();

		Log.Normal("LoginScene.Connect " + Global.LastLoginType.ToString());
		WebConnector.Instance.Add<WWWConnect>().Req();

		this.EnterSceneEnd();
	}

	/// <summary>
	/// WWWConnect.Ack: the player is in _GameData; now the state the start needs.
	/// </summary>
	public void ConnectSuccess()
	{
		Log.Normal("LoginScene.ConnectSuccess " + Global.Instance._GameData._userId);

		WebConnector.Instance.Add<WWWGetTown>().Req();
		WebConnector.Instance.Add<WWWGetTitle>().Req();
		WebConnector.Instance.Add<WWWGetTutorial>().Req();
		WebConnector.Instance.Add<WWWGetScenario>().Req();
		WebConnector.Instance.Add<WWWGetShopBuyCount>().Req();
		WebConnector.Instance.Add<WWWGetShopBuyCountForStep>().Req();
		WebConnector.Instance.Add<WWWGetShopBanner>().Req();
		WebConnector.Instance.Add<WWWGetStorageCount>().Req();
		WebConnector.Instance.Add<WWWGetTicketWorldCamp>().Req();

		_waitState = true;
	}

	/// <summary>
	/// WWWConnect.Ack with a failure: the player stays here, and the box's OK tries the connect again.
	/// </summary>
	public void ConnectFail(WWWData.STATE result)
	{
		Log.Normal("LoginScene.ConnectFail " + result.ToString());
		MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, string.Format(TableManager.String(100901), (int)result), this.Reconnect);
	}

	private void Reconnect(GameObject box, UIButton btn)
	{
		WebConnector.Instance.Add<WWWConnect>().Req();
	}
}

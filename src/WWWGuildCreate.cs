/*
 * Creates a guild with the given name, join way, nation and emblem. On success it stores the guild
 * id, name and gold, resets the agit to an empty one owned by the creator and closes the creation
 * popups.
 */
using UnityEngine;

public class GuildCreateParamInput : WWWParamInput
{
	public string _guildName;
	public byte _joinWay;
	public int _nationId;
	public int _emblem;
}

public class GuildCreateParamOutput : WWWParamOutput
{
	public long _guildId;
	public long _gold;
}

/// <summary>
/// Creates a guild; the creator becomes its owner.
/// </summary>
public class WWWGuildCreate : WWWData
{
	private string _baseURL = "content/guild/create/";

	public GuildCreateParamInput _inputParam = new GuildCreateParamInput();
	public GuildCreateParamOutput _outputParam = new GuildCreateParamOutput();

	public WWWGuildCreate()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;

		// The last argument is true, where the essence and friend-battle requests pass false
		// beside a no-lock comment.
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), true);
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<GuildCreateParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		Global.Instance._GameData._guildId = _outputParam._guildId;
		// The reply carries no name, so the name that was sent is stored.
		Global.Instance._GameData._guildName = _inputParam._guildName;
		// Gold is replaced by the reply's total, and the top info is redrawn after it is set.
		Global.Instance._GameData._gold = _outputParam._gold;

		WorldScene scene = SceneDirector.GetCurScene() as WorldScene;
		if (scene != null)
			scene.UpdateTopInfo();

		// The new guild's agit is empty and the creator owns it.
		Global.Instance._GameData._agit = new AgitData();
		Global.Instance._GameData._agit._guildId = _outputParam._guildId;
		Global.Instance._GameData._agit._position = PopupGuildDetail.ePosition.owner;

		// Both popups close only on success; a failed reply leaves them open.
		PopupManager.Instance.Close(PopupManager.PopupType.GuildAgitEmblemChange, Define.PopupAnimation.Close);
		PopupManager.Instance.Close(PopupManager.PopupType.GuildCreate, Define.PopupAnimation.Close);

		return _outputParam;
	}
}

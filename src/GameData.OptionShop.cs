/// <summary>
/// The player's settings kept on the server (PopupOption, WWWOptionChange).
/// </summary>
public partial class GameData
{
	public bool _pushEnable = true;
	public bool _pushWorldBossEnable = true;
	public bool _isPvpAutoSave = true;
}

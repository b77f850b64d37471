/// <summary>
/// While on an expedition the town shown is the visited one (_townState).
/// </summary>
public class ExpeditionInfo
{
	public bool _isExpedition = false;
	public bool _isExpeditionChange = false;
	public bool _isExpeditionExit = false;
	public TownState _townState = null;
}

// Stand-in for the Helpshift support SDK: keeps the address it was asked to show.
public class HelpShiftManager
{
	private static HelpShiftManager _instance;
	public static HelpShiftManager Instance { get { if (_instance == null) _instance = new HelpShiftManager(); return _instance; } }

	public string _shownUrl = string.Empty;

	public void ShowUrl(string url)
	{
		_shownUrl = url;
		UnityEngine.Debug.Log("HelpShift stand-in: " + url);
	}
}

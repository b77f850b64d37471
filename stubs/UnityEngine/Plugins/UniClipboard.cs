// Stand-in for the UniClipboard plugin: a clipboard held in memory.
public class UniClipboard
{
	private static string _text = string.Empty;

	public static void SetText(string text)
	{
		_text = text;
	}

	public static string GetText()
	{
		return _text;
	}
}

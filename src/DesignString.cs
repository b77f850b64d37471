/// <summary>
/// Row of String_<Language>: the text of one id.
/// </summary>
public class DesignString
{
	public int _index;
	public string _text;
}

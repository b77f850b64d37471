/// <summary>
/// Row of ProhibitedWord: a word a name may not hold.
/// </summary>
public class DesignProhibitedWord
{
	public int _index;
	public string _word;
}

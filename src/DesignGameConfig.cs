/// <summary>
/// Row of GameConfig: one setting.
/// </summary>
public class DesignGameConfig
{
	public string _key;
	public string _value;
}

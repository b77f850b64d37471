/// <summary>
/// An industry of the town: enabled while its facility stands; _level is that facility's level.
/// </summary>
public class Industry
{
	public int _index;
	public bool _isEnable;
	public int _level;
}

using System.Collections.Generic;

/// <summary>
/// The town itself: its level (_townId), name and the town theme in use (0: the default).
/// </summary>
public class TownState
{
	public int _townId = 1;
	public string _townName = string.Empty;
	public int _townThemaId;

	public void Set(TownStatePramOutPutData data)
	{
		_townId = data._townId;
		// A reply without a name keeps the current one.
		if (null != data._townName)
			_townName = data._townName;
		_townThemaId = data._townThemaId;
	}

	/// <summary>
	/// null when no theme is chosen.
	/// </summary>
	public DesignTownThema GetDesignTownThema()
	{
		if (0 >= _townThemaId)
			return null;

		return TableManager.Instance.GetTownThema(_townThemaId);
	}
}

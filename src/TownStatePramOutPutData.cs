using System;
using System.Collections.Generic;

/// <summary>
/// The town state as the server sends it (login and town theme change). The owned theme lists are
/// left null when a reply does not carry them.
/// </summary>
[Serializable]
public class TownStatePramOutPutData
{
	public int _townId;
	public string _townName;
	public int _townThemaId;

	public List<int> _townThemaList;
	public List<int> _facilityThemaList;
}

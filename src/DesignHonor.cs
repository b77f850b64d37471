using System;

/// <summary>
/// An honor rank (Table/Honor); a higher _index is a higher rank, reached at _needPoint honor points.
/// </summary>
[Serializable]
public class DesignHonor
{
	public int _index;
	public int _name;
	public int _subName;
	public int _needPoint;
}

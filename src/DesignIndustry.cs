using System;

/// <summary>
/// An industry (Table/Industry): it runs while facility _needFacility is built in the town.
/// </summary>
[Serializable]
public class DesignIndustry
{
	public int _index;
	public int _name;
	public int _needFacility;
}

using System;

/// <summary>
/// Title row (table Title).
/// </summary>
public class DesignTitle
{
	public int _index;
	public int _name;
}

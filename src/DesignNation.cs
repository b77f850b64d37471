using System;

/// <summary>
/// Nation row (table Nation): name and flag sprite.
/// </summary>
public class DesignNation
{
	public int _index;
	public int _name;
	public string _folder;
	public string _atlas;
	public string _image;
}

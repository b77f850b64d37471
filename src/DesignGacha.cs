using System;

/// <summary>
/// One possible result of a random shop row (Table/Gacha), with its rate.
/// </summary>
[Serializable]
public class DesignGacha
{
	public int _index;
	public int _shopId;
	public int _itemType;
	public int _itemValue;
	public float _rate;
}

using System;
using System.Collections.Generic;

/// <summary>
/// One row of the shop (Table/Shop): what it gives, what it costs and how often it may be bought.
/// </summary>
[Serializable]
public class DesignShop
{
	public enum LimitedType
	{
		None,
		Count,
		Time,
		TimeCount,
	}

	/// <summary>
	/// Period after which a TimeCount limit resets.
	/// </summary>
	public enum LimitedTimeType
	{
		Hour,
		Day,
		Week,
		Month,
	}

	public enum FunctionType
	{
		None,
		AddCamp,
	}

	public int _id;
	// Define.ShopTabType as int.
	public int _tab;
	public int _name;
	public string _image;

	// Item design id given, and how many.
	public int _itemType;
	public int _itemValue;
	public List<int> _packageItem = new List<int>();
	public FunctionType _functionType;

	public int _longDescription;
	public int _refundNotice;

	// >0 cost item design id; 0 store purchase; -1 ad.
	public int _sellType;
	public int _price;
	public int _multiple;

	public LimitedType _limitedType;
	public int _limitedCount;
	public LimitedTimeType _limitedTime;
	// UTC+9 wall time.
	public DateTime _endTime;

	public int _needHonor;

	// Keys of Table/ShopIAP.
	public int _androidProductId;
	public int _iosProductId;
}

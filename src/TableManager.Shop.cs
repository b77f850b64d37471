using System.Collections.Generic;

/// <summary>
/// Shop, store products, random shop results and honor ranks.
/// </summary>
public partial class TableManager
{
	private Dictionary<int, DesignShop> _dicDesignShop = new Dictionary<int, DesignShop>();
	private Dictionary<int, DesignShopIAP> _dicDesignShopIAP = new Dictionary<int, DesignShopIAP>();
	private List<DesignGacha> _listDesignGacha = new List<DesignGacha>();
	// In rank order (by _index).
	private List<DesignHonor> _listDesignHonor = new List<DesignHonor>();

	public void LoadShopTables()
	{
		_dicDesignShop = LoadTableDictionary("Shop", (DesignShop row) => row._id);

		_dicDesignShopIAP = LoadTableDictionary("ShopIAP", (DesignShopIAP row) => row._index);

		_listDesignGacha = LoadTable<DesignGacha>("Gacha");

		_listDesignHonor = LoadTable<DesignHonor>("Honor");
		_listDesignHonor.Sort((a, b) => a._index.CompareTo(b._index));
	}

	public DesignShop GetDesignShop(int id)
	{
		DesignShop row;
		if (_dicDesignShop.TryGetValue(id, out row))
			return row;
		return null;
	}

	/// <summary>
	/// Rows of one shop tab (Define.ShopTabType), in id order.
	/// </summary>
	public List<DesignShop> GetDesignShopList(int tab)
	{
		List<DesignShop> list = new List<DesignShop>();
		foreach (DesignShop row in _dicDesignShop.Values)
		{
			if (row._tab == tab)
				list.Add(row);
		}
		list.Sort((a, b) => a._id.CompareTo(b._id));
		return list;
	}

	/// <summary>
	/// null when there is no such product.
	/// </summary>
	public DesignShopIAP getShopIAP(int id)
	{
		DesignShopIAP row;
		if (_dicDesignShopIAP.TryGetValue(id, out row))
			return row;
		return null;
	}

	/// <summary>
	/// True when the row gives a random result, whose rates ProbabilityInfo can show.
	/// </summary>
	public bool isExistGacha(DesignShop designShop)
	{
		return _listDesignGacha.Exists(x => x._shopId == designShop._id);
	}

	public DesignHonor GetDesignHonor(int id)
	{
		return _listDesignHonor.Find(x => x._index == id);
	}

	/// <summary>
	/// The highest rank reached with these points; the lowest rank below its own threshold.
	/// </summary>
	public DesignHonor GetDesignHonorByPoint(long point)
	{
		DesignHonor honor = null;
		foreach (DesignHonor row in _listDesignHonor)
		{
			if (honor == null || row._needPoint <= point)
				honor = row;
			else
				break;
		}
		return honor;
	}
}

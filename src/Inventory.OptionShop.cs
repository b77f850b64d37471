using System.Collections.Generic;

/// <summary>
/// Shop purchase counts (WWWGetShopBuyCount, WWWGetShopBuyCountForStep, WWWBuyItem) and the running camp ticket.
/// </summary>
public partial class Inventory
{
	private Dictionary<int, GetShopBuyCountData> _shopBuyCount = new Dictionary<int, GetShopBuyCountData>();
	private Dictionary<int, GetShopBuyCountForStepData> _shopBuyCountForStep = new Dictionary<int, GetShopBuyCountForStepData>();

	/// <summary>
	/// Seconds left on the camp ticket (WWWGetTicketWorldCamp); 0 when none runs.
	/// </summary>
	public double _campTicketRemainSec = 0;

	/// <summary>
	/// null when the shop row was never bought.
	/// </summary>
	public GetShopBuyCountData GetShopBuyCount(int shopId)
	{
		GetShopBuyCountData data;
		if (_shopBuyCount.TryGetValue(shopId, out data))
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// Each entry replaces the count of its shop row. _limitTime (last buy, UTC+9) is rebuilt from
	/// _limitTimeDouble, milliseconds since 1970; below 1 means unset.
	/// </summary>
	public void AddShopBuyCount(List<GetShopBuyCountData> list)
	{
		if (list == null)
			return;

		foreach (GetShopBuyCountData data in list)
		{
			data._limitTime = Util.gettimeof64bit(data._limitTimeDouble);
			_shopBuyCount[data._shopId] = data;
		}
	}

	public GetShopBuyCountForStepData GetShopBuyCountForStep(int shopId)
	{
		GetShopBuyCountForStepData data;
		if (_shopBuyCountForStep.TryGetValue(shopId, out data))
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// As AddShopBuyCount, for the step shop; _buyTime from _buyTimeDouble.
	/// </summary>
	public void AddShopBuyCountForStep(List<GetShopBuyCountForStepData> list)
	{
		if (list == null)
			return;

		foreach (GetShopBuyCountForStepData data in list)
		{
			data._buyTime = Util.gettimeof64bit(data._buyTimeDouble);
			_shopBuyCountForStep[data._shopId] = data;
		}
	}
}

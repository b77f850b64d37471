using UnityEngine;

/// <summary>
/// Base of every request: Req() queues _webFormat on the WebConnector.
/// </summary>
public class WWWData
{
	public enum STATE
	{
		STATE_SUCCESS = 0,
		STATE_TIME_INTERVAL_ABNORMAL_STORAGE,
		STATE_TIME_INTERVAL_ABNORMAL_STORAGE_COUNT,
		STATE_ALREADY_PLATFORM_INTERGRATION,
		STATE_ALREADY_PLATFORM_INTERGRATION_SELF,
	}

	public WebFormat _webFormat = null;

	/// <summary>
	/// Disabled while this request is out, enabled again when it is answered.
	/// </summary>
	public UIButton _reqButton = null;

	/// <summary>
	/// Shows the indicator while this request is out.
	/// </summary>
	public bool isCreateIndicator = false;

	private static GameObject _shopIndicator = null;

	public WWWData()
	{
	}

	public virtual void Req()
	{
		WebConnector.Instance.Enqueue(this);
	}

	public static void createShopIndicator()
	{
		if (_shopIndicator == null)
		{
			_shopIndicator = new GameObject("ShopIndicator");
		}
	}

	public static void removeShopIndicator()
	{
		if (_shopIndicator != null)
		{
			Object.Destroy(_shopIndicator);
			_shopIndicator = null;
		}
	}
}

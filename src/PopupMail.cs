using UnityEngine;

/// <summary>
/// Mail storage. Pages come in through WWWGetStorage, which tells the open popup when a page has
/// been stored (nextStorageEnd).
/// </summary>
public class PopupMail : PopupBase
{
	// eAll must stay 2: WWWGetStorage.Req() sends it to the server as the "all" type.
	public enum eTab
	{
		eNormal = 0,
		eAuction = 1,
		eAll = 2,
	}

	// Set when the last page of a tab held fewer than 20 entries: there is no next page to ask for.
	public static bool isLastCount_NotEnough_Normal = false;
	public static bool isLastCount_NotEnough_Auction = false;

	public eTab _curTab = eTab.eNormal;
	public bool _isWaitStorage = false;

	/// <summary>
	/// A page of count entries for tab has been stored.
	/// </summary>
	public void nextStorageEnd( eTab tab, int count )
	{
		_isWaitStorage = false;
		UpdateInfo();
	}

	public void UpdateInfo()
	{
		Inventory inventory = Global.Instance.GetInventory();
		int count = 0;
		foreach( Storage data in inventory._storageList )
		{
			if( (int)data._type == (int)_curTab || _curTab == eTab.eAll ) count++;
		}
		transform.Find("Count").GetComponent<UILabel>().text = count.ToString();
	}

	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

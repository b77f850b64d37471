/*
 * Shows the title and description strings from the given rumor's schedule; Close removes the popup
 * through PopupManager.
 */
using UnityEngine;

/// <summary>
/// Shows the current rumor's title and text.
/// </summary>
public class PopupRumor : PopupBase
{
	public RumorData _rumor = null;

	public void InitPopup( RumorData rumor )
	{
		_rumor = rumor;
		// Both texts are string table lookups by the ids the schedule stores.
		transform.Find("Title").GetComponent<UILabel>().text = TableManager.String( rumor._rumorSchedule._title );
		transform.Find("Desc").GetComponent<UILabel>().text = TableManager.String( rumor._rumorSchedule._description );
	}

	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

using UnityEngine;

/// <summary>
/// Shows the player's title; WWWTitleChange redraws it after a change.
/// </summary>
public class PopupTitleNameSetting : PopupBase
{
	public void UpdateInfo()
	{
		DesignTitle design = TableManager.Instance.GetTitle( Global.Instance._GameData._titleId );
		transform.Find("TitleName").GetComponent<UILabel>().text = ( design != null ) ? TableManager.String( design._name ) : string.Empty;
	}

	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

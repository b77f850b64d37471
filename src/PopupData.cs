/*
 * Popup whose InitPopup does nothing; its No or Close button closes it through the popup manager.
 */
using UnityEngine;
 
public class PopupData : PopupBase
{
	public void InitPopup()
	{
	}

	public override void Message(UIButton btn)
	{
		if( btn.gameObject.name.Equals( "No" ) || btn.gameObject.name.Equals( "Close" ) )
		{
			PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
			return;
		}
	}
}

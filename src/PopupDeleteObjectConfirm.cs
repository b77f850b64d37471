/*
 * Asks the user to confirm a deletion, listing one message per check type and reporting the answer
 * through a callback. A leader check is not listed. Instead it adds a second confirmation, a new
 * instance of this popup set up by CheckLeader with the same callback, so with a leader check,
 * true comes only from that second popup. Close reports false.
 */
using UnityEngine;

public class PopupDeleteObjectConfirm : PopupBase
{
	public delegate void ConfirmDelegate( bool result );

	private ConfirmDelegate _callBack;
	private bool _isCheckLeader = false;

	public void InitPopup( ConfirmDelegate del,object[] checkType )
	{	
		_callBack = del;

		UIGrid grid = transform.Find("Grid").GetComponent<UIGrid>();
		GameObject msgCloneObj = transform.Find("MsgClone").gameObject;

		UILabel msg = null;

		for( int i = 0; i < checkType.Length; i++ )
		{
			CheckDeleteObject.eCheckType type = (CheckDeleteObject.eCheckType)checkType[i];
			// Types none and size are skipped. Other types use their enum value as the string id
			// of their message.
			if( type == CheckDeleteObject.eCheckType.none || type == CheckDeleteObject.eCheckType.size) continue;

			if( type == CheckDeleteObject.eCheckType.leader )
			{
				_isCheckLeader = true;
				continue;
			}
			
			msg = NGUITools.AddChild(grid.gameObject, msgCloneObj).GetComponent<UILabel>();
			msg.text = TableManager.String((int)type);
		}
		
		grid.Reposition();
		// With no messages to show, the confirmation is skipped and this popup closes: straight to
		// the leader popup, or the deletion is approved at once.
		if( grid.transform.childCount < 1 )
		{
			if( _isCheckLeader == true )
			{
				PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
				PopupDeleteObjectConfirm popup = PopupManager.Instance.Show<PopupDeleteObjectConfirm>( PopupManager.PopupType.DeleteObjectConfirm, Define.PopupAnimation.Open, true );
				popup.CheckLeader( _callBack );
			}
			else
			{
				_callBack( true );
				PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
			}
		}

		foreach ( Transform child in grid.transform)
		{
			child.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows only the leader message and leaves _isCheckLeader false, so Yes here calls the
	/// callback with true.
	/// </summary>
	public void CheckLeader( ConfirmDelegate del )
	{
		_callBack = del;

		UIGrid grid = transform.Find("Grid").GetComponent<UIGrid>();
		GameObject msgCloneObj = transform.Find("MsgClone").gameObject;
		
		UILabel msg = null;

		msg = NGUITools.AddChild(grid.gameObject, msgCloneObj).GetComponent<UILabel>();
		msg.text = TableManager.String((int)CheckDeleteObject.eCheckType.leader);

		grid.Reposition();

		foreach ( Transform child in grid.transform)
		{
			child.gameObject.SetActive(true);
		}
	}

	public override void Message(UIButton btn)
	{
		if( btn.gameObject.name.Equals( "Close" ) )
		{
			_callBack( false );
		}
		else if( btn.gameObject.name.Equals( "Yes" ) )
		{
			if( _isCheckLeader == true )
			{
				PopupDeleteObjectConfirm popup = PopupManager.Instance.Show<PopupDeleteObjectConfirm>( PopupManager.PopupType.DeleteObjectConfirm, Define.PopupAnimation.Open, true );
				popup.CheckLeader( _callBack );
			}
			else
			{
				_callBack( true );
			}
		}


		// Every button closes this popup, including names not handled above, which invoke no
		// callback.
		PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
	}
}

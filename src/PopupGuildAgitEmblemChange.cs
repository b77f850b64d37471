using UnityEngine;

/// <summary>
/// Emblem choice; opened by PopupGuildCreate it finishes the creation: OK sends WWWGuildCreate with
/// the form's name, join way and nation and the chosen emblem.
/// </summary>
public class PopupGuildAgitEmblemChange : PopupBase
{
	private string _guildName;
	private byte _joinWay;
	private int _nationId;
	private int _emblem = 1;

	public void InitPopup( string guildName, byte joinWay, int nationId )
	{
		_guildName = guildName;
		_joinWay = joinWay;
		_nationId = nationId;

		SetEmblem( 1 );
	}

	/// <summary>
	/// The emblem buttons under Emblems are named by emblem number; the chosen one shows its Check.
	/// </summary>
	private void SetEmblem( int emblem )
	{
		_emblem = emblem;

		Transform emblems = transform.Find( "Emblems" );
		for( int i = 0; i < emblems.childCount; ++i )
		{
			Transform tr = emblems.GetChild( i );
			tr.Find( "Check" ).gameObject.SetActive( tr.name.Equals( _emblem.ToString() ) );
		}

		UISprite preview = transform.Find( "Preview" ).GetComponent<UISprite>();
		preview.spriteName = string.Format( "Emblem_{0}", _emblem );
	}

	public override void Message( UIButton btn )
	{
		if( btn.gameObject.name.Equals( "No" ) || btn.gameObject.name.Equals( "Close" ) )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( btn.gameObject.name.Equals( "OK" ) )
		{
			WWWGuildCreate www = WebConnector.Instance.Add<WWWGuildCreate>();
			www._reqButton = btn;
			www._inputParam._guildName = _guildName;
			www._inputParam._joinWay = _joinWay;
			www._inputParam._nationId = _nationId;
			www._inputParam._emblem = _emblem;
			www.Req();
		}
		else if( btn.transform.parent != null && btn.transform.parent.name.Equals( "Emblems" ) )
		{
			SetEmblem( int.Parse( btn.gameObject.name ) );
		}
	}
}

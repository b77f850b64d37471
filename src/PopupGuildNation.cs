/*
 * Builds one row per nation from the table, keeps each row's Check object by nation index, and
 * marks the given nation as chosen. Row clicks and the OK, No and Close buttons all arrive at
 * Message, which tells the rows apart by their numeric names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nation choice for guild creation: one row per Nation row; OK hands the choice back to
/// PopupGuildCreate.SetNationId.
/// </summary>
public class PopupGuildNation : PopupBase
{
	private int _nationId;
	private Dictionary<int, GameObject> _checks = new Dictionary<int, GameObject>();

	public void InitPopup( int nationId )
	{
		UIGrid grid = transform.Find( "List" ).Find( "Grid" ).GetComponent<UIGrid>();
		GameObject prefab = transform.Find( "NationSlot" ).gameObject;

		foreach( DesignNation nation in TableManager.Instance.GetNations() )
		{
			GameObject obj = NGUITools.AddChild( grid.gameObject, prefab );
			obj.SetActive( true );
			// The row is named after the nation index; Message parses it back.
			obj.name = nation._index.ToString();

			obj.transform.Find( "Label" ).GetComponent<UILabel>().text = TableManager.String( nation._name );
			UISprite flag = obj.transform.Find( "Flag" ).GetComponent<UISprite>();
			flag.atlas = ResManager.GetAtlas( nation._folder, nation._atlas );
			flag.spriteName = nation._image;

			// Dictionary.Add throws if two nations share an index.
			_checks.Add( nation._index, obj.transform.Find( "Check" ).gameObject );
			SceneDirector.BuildButtonMessage( obj, this, "Message" );
		}
		grid.Reposition();

		SetNation( nationId );
	}

	private void SetNation( int nationId )
	{
		_nationId = nationId;
		// Only the matching row shows its Check; an id that matches no row leaves every Check
		// hidden.
		foreach( KeyValuePair<int, GameObject> check in _checks )
			check.Value.SetActive( check.Key == _nationId );
	}

	public override void Message( UIButton btn )
	{
		// A button named neither No, Close nor OK, whose name is also not a number, falls through
		// every branch and does nothing.
		int nationId = 0;
		if( btn.gameObject.name.Equals( "No" ) || btn.gameObject.name.Equals( "Close" ) )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( btn.gameObject.name.Equals( "OK" ) )
		{
			// When no guild creation popup is open, the choice is dropped, but this popup still
			// closes.
			PopupGuildCreate popup = PopupManager.Instance.GetPopupScript<PopupGuildCreate>( PopupManager.PopupType.GuildCreate );
			if( popup != null )
				popup.SetNationId( _nationId );

			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( int.TryParse( btn.gameObject.name, out nationId ) )
		{
			SetNation( nationId );
		}
	}
}

/*
 * Shows a tabbed list of collections, each a set of character and monster cards with a final
 * reward. InitPopup caches the child widgets and prefabs, hides tabs with nothing to show and
 * picks a starting tab. UpdateTab then toggles the tab art and calls UpdateList, which rebuilds
 * _viewList, fills the count labels and drives a wrap-content scroll view whose rows are filled by
 * UpdateItem. Each row object is renamed to its collection id, so Message can read the id back
 * when that row's reward button is pressed and send a reward request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class PopupCollection : PopupBase
{
	/// <summary>
	/// Collections for the current tab, in sorted order. UpdateItem indexes into this list, so it
	/// must be rebuilt before the wrap content is set up or updated.
	/// </summary>
	private List<DesignCollection> _viewList = new List<DesignCollection>();
	private GameObject _eventNew;

	/// <summary>
	/// Tab art indexed by the eType value. Both arrays are sized to eType.size and filled for the
	/// four tabs in InitPopup.
	/// </summary>
	private GameObject[] _tabOn = new GameObject[(int)DesignCollection.eType.size];
	private GameObject[] _tabOff = new GameObject[(int)DesignCollection.eType.size];
	private DesignCollection.eType _tab = DesignCollection.eType.eCharacter;

	private GameObject _noEvent;

	private UILabel _countLabel;
	private UILabel _curCountLabel;

	private GameObject _prefab;
	private UIScrollView _scrollview;
	private UIGrid _grid;

	private GameObject _prefabCharCard;
	private GameObject _prefabMonCard;
	private GameObject _prefabItemCard;

	public void InitPopup( DesignCollection.eType tab )
	{	
		Transform tr = this.transform.Find( "Filter" );
		_grid = tr.GetComponent<UIGrid>();
		_eventNew = tr.Find( "Event" ).Find( "New" ).gameObject;

		_noEvent = this.transform.Find( "NoEvent" ).gameObject;

		_curCountLabel = transform.Find( "CountLabel" ).Find( "NowCountLabel" ).GetComponent<UILabel>();
		_countLabel = transform.Find( "CountLabel" ).GetComponent<UILabel>();

		// Row template, kept inactive. Its clones are made by the wrap-content setup in
		// UpdateList.
		_prefab = ResManager.GetObject( "Prefab/Object/", "Prefab_CollectionList2" );
		_prefab.gameObject.SetActive( false );

		// Passes this popup and the name Message for the template's buttons, matching the Message
		// override below, which handles a row's GetRewardBtn.
		SceneDirector.BuildButtonMessage( _prefab, this, "Message");

		_scrollview = transform.Find( "List" ).Find( "ScrollView" ).GetComponent<UIScrollView>();

		_tabOn[(int)DesignCollection.eType.eCharacter] = tr.Find( "Character" ).Find( "On" ).gameObject;
		_tabOff[(int)DesignCollection.eType.eCharacter] = tr.Find( "Character" ).Find( "Off" ).gameObject;
		
		_tabOn[(int)DesignCollection.eType.eMonster] = tr.Find( "Monster" ).Find( "On" ).gameObject;
		_tabOff[(int)DesignCollection.eType.eMonster] = tr.Find( "Monster" ).Find( "Off" ).gameObject;
		
		_tabOn[(int)DesignCollection.eType.eEvent] = tr.Find( "Event" ).Find( "On" ).gameObject;
		_tabOff[(int)DesignCollection.eType.eEvent] = tr.Find( "Event" ).Find( "Off" ).gameObject;
		
		_tabOn[(int)DesignCollection.eType.eSpecial] = tr.Find( "Special" ).Find( "On" ).gameObject;
		_tabOff[(int)DesignCollection.eType.eSpecial] = tr.Find( "Special" ).Find( "Off" ).gameObject;

		_prefabCharCard = ResManager.GetObject( "Prefab/Object/", "Prefab_CharacterCard" );
		_prefabMonCard = ResManager.GetObject( "Prefab/Object/", "Prefab_MonsterCard" );
		_prefabItemCard = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );

		// Tab fallback runs forward only: Character, then Monster, then Special, then Event.
		// Called with eCharacter while Character and Monster have no collections, tab becomes
		// eMonster and then eSpecial, and eEvent if Special is empty too. An earlier tab in the
		// chain is never chosen, and the Event tab has no fallback.
		List<DesignCollection> list = TableManager.Instance.GetCollections( (int)DesignCollection.eType.eCharacter );
		bool isChar = ( 0 < list.Count );
		// Hides the whole tab, the parent of its On object, when the table has no collections of
		// this type.
		_tabOn[(int)DesignCollection.eType.eCharacter].transform.parent.gameObject.SetActive(isChar);
		if( tab == DesignCollection.eType.eCharacter && !isChar )
		{
			tab = DesignCollection.eType.eMonster;
		}

		list = TableManager.Instance.GetCollections( (int)DesignCollection.eType.eMonster );
		bool isMon = ( 0 < list.Count );
		_tabOn[(int)DesignCollection.eType.eMonster].transform.parent.gameObject.SetActive(isMon);
		if( tab == DesignCollection.eType.eMonster && !isMon )
		{
			tab = DesignCollection.eType.eSpecial;
		}

		list = TableManager.Instance.GetCollections( (int)DesignCollection.eType.eSpecial );
		bool isSpe = ( 0 < list.Count );
		_tabOn[(int)DesignCollection.eType.eSpecial].transform.parent.gameObject.SetActive(isSpe);
		if( tab == DesignCollection.eType.eSpecial && !isSpe )
		{
			tab = DesignCollection.eType.eEvent;
		}

		bool isEvent = CollectionFunc.isEventExists();
		// The Event tab depends on CollectionFunc.isEventExists rather than a table count. If
		// Event is selected while it has nothing, UpdateTab shows the NoEvent object instead.
		_tabOn[(int)DesignCollection.eType.eEvent].transform.parent.gameObject.SetActive(isEvent);

		_grid.Reposition();

		UpdateTab( tab );
	}

	public void UpdateTab( DesignCollection.eType tab )
	{
		_tab = tab;

		// For each index from 1 up to size minus 1, only the selected tab shows its On art and
		// every other tab shows Off.
		for( int i = 1; i < (int)DesignCollection.eType.size; i++ )
		{
			_tabOn[i].SetActive( i == (int)_tab );
			_tabOff[i].SetActive( i != (int)_tab );
		}

		bool isEvent = CollectionFunc.isEventExists();
		_eventNew.SetActive( isEvent );
		if( _tab == DesignCollection.eType.eEvent )
		{
			_noEvent.SetActive( !isEvent );
		}
		else
		{
			_noEvent.SetActive( false );
		}

		UpdateList();
	}

	/// <summary>
	/// initPos true rebuilds the wrap items and resets the scroll position. False refreshes the
	/// existing rows in place and keeps the scroll position.
	/// </summary>
	public void UpdateList( bool initPos = true )
	{
		_viewList.Clear();

		// count
		if( _tab == DesignCollection.eType.eEvent )
		{
			// Event collections are filtered by the current UTC time moved forward nine hours. A
			// collection is listed only while start <= time <= end, with both bounds inclusive.
			DateTime time = DateTime.UtcNow.AddHours(9);
			foreach( DesignCollection data in Global.Instance._GameData._eventCollections.Values )
			{
				if( time < data._startTime ) continue;
				if( time > data._endTime ) continue;

				_viewList.Add( data );
			}
		}
		else
		{
			_viewList.AddRange( TableManager.Instance.GetCollections( (int)_tab ) );
		}

		bool isReward = false;
		int curCount = 0 ;
		int countAll = 0;
		// Only curCount is read afterwards, for the current-count label; the other label shows how
		// many collections are listed.
		CollectionFunc.CalcCollection( _viewList, ref isReward, ref curCount, ref countAll );

		_countLabel.text = string.Format( TableManager.String( 108007 ), _viewList.Count );
		_curCountLabel.text = string.Format( TableManager.String( 108006 ), curCount );

		// Sorting comes after counting, which does not depend on order, and before the wrap items
		// read _viewList by index.
		_viewList.Sort( DesignCollection.Sort );

		// wrap
		if( initPos )
		{
			Util.SetupWrapContentItem(_scrollview, _prefab, _viewList.Count, UpdateItem);
			_scrollview.ResetPosition();
		}
		else
		{
			Util.UpdateWrapContentItem(_scrollview, _viewList.Count, UpdateItem);
		}
	}

	private void UpdateItem( GameObject newObject, int wrapIndex, int realIndex )
	{
		// realIndex can be negative from the wrap content, so its absolute value is used. Rows
		// past the end of the list hide their Root instead.
		int idx = Mathf.Abs( realIndex );

		GameObject root = newObject.transform.Find( "Root" ).gameObject;
		if( idx >= _viewList.Count )
		{
			root.SetActive( false );
			return;
		}

		DesignCollection data = _viewList[idx];
		// The row is named after the collection id. Message later parses this name from the
		// GetRewardBtn's third parent: button, then FinalReward, then Root, then this row.
		newObject.name = string.Format( "{0}", data._id );
		root.SetActive( true );

		// card
		UIGrid grid = root.transform.Find( "PositionCard" ).Find( "Grid" ).GetComponent<UIGrid>();
		// Cards left from an earlier use of this recycled row are removed before new ones are
		// added.
		Util.RemoveChild( grid.transform, true );

		int cnt = 0;
		foreach( DesignCollection.DataCollection col in data._collects )
		{
			if( col._type == (int)Define.eCollectType.Character )
			{
				GameObject obj = NGUITools.AddChild( grid.gameObject, _prefabCharCard );
				CharacterCard card = obj.GetComponent<CharacterCard>();

				Character character = new Character();
				character._designId = col._value;
				// Grade and level are raised to at least 1, so a grade of 0 shows as 1.
				character._grade = 1 > col._grade ? 1 : col._grade;
				character._level = 1 > col._level ? 1 : col._level;
				character._enchantLevel = col._enchant;
				character._isCondition = true;

				card.setCard( character, BaseCard.CardType.Character_Normal, false, null );

				if( col._isMatch )
				{
					card.transform.Find( "On" ).Find( "Complete" ).gameObject.SetActive( true );
				}
				else
				{
					// Unmatched entries whose design is not marked as album show only the Off side
					// with a question mark. Album entries keep the On side without the Complete
					// mark.
					if( !character.getDesignData()._isAlbum )
					{
						card.transform.Find( "On" ).gameObject.SetActive( false );

						card.transform.Find( "Off" ).gameObject.SetActive( true );
						card.transform.Find( "Off" ).Find( "QuestionMark" ).gameObject.SetActive( true );
					}
				}
			}
			else if( col._type == (int)Define.eCollectType.Monster )
			{
				GameObject obj = NGUITools.AddChild( grid.gameObject, _prefabMonCard );
				MonsterCard card = obj.GetComponent<MonsterCard>();

				Monster monster = new Monster();
				monster._designId = col._value;
				monster._enchantLevel = col._enchant;
				monster._isCondition = true;

				card.setCard( monster, BaseCard.CardType.Monster_Normal, false, null );

				if( col._isMatch )
				{
					card.transform.Find( "On" ).Find( "Complete" ).gameObject.SetActive( true );
				}
				else
				{
					if( !monster.getDesignData()._isAlbum )
					{
						card.transform.Find( "On" ).gameObject.SetActive( false );

						card.transform.Find( "Off" ).gameObject.SetActive( true );
						card.transform.Find( "Off" ).Find( "QuestionMark" ).gameObject.SetActive( true );
					}
				}
			}
			else
			{
				// Entries of other types get no card and are not counted in cnt, though they still
				// count in _collects.Count, which the progress label shows as the total.
				continue;
			}

			if( col._isMatch )
			{
				cnt++;
			}
		}
		grid.Reposition();

		// name
		UILabel label = root.transform.Find( "NameLabel" ).GetComponent<UILabel>();
		label.text = TableManager.String( data._name );

		// event Period
		label = root.transform.Find( "EventPeriodLabel" ).GetComponent<UILabel>();
		if( _tab == DesignCollection.eType.eEvent )
		{
			DateTime time = DateTime.UtcNow.AddHours(9);
			TimeSpan span = data._endTime - time;
			// Remaining time picks the unit: under 1 minute uses a fixed string, under 1 hour
			// shows minutes, under 1 day shows hours, otherwise days. With 90 minutes left,
			// TotalHours is 1.5 and TotalDays is 0.0625, so the hours string gets 1.5.
			if( 1 > span.TotalMinutes )
				label.text = TableManager.String( 108018 );
			else if( 1 > span.TotalHours )
				label.text = string.Format( TableManager.String( 108017 ), span.TotalMinutes );
			else if( 1 > span.TotalDays )
				label.text = string.Format( TableManager.String( 108016 ), span.TotalHours );
			else 
				label.text = string.Format( TableManager.String( 108012 ), span.TotalDays );

			label.gameObject.SetActive( true );
		}
		else
		{
			label.gameObject.SetActive( false );
		}

		// reward
		Transform tr = root.transform.Find( "FinalReward" );
		Transform posTr = tr.Find( "ItemPosition" );
		Util.RemoveChild( posTr, true );
		
		// Only the first reward is shown. If no item design exists for its type, the slot stays
		// empty.
		DesignItem desItem = TableManager.Instance.GetDesignItem( data._rewards[0]._type );
		if( desItem != null )
		{
			GameObject obj = NGUITools.AddChild( posTr.gameObject, _prefabItemCard );
			ItemCard card = obj.GetComponent<ItemCard>();
			
			Item item = new Item();
			item._designId = data._rewards[0]._type;
			item._count = data._rewards[0]._value;
			item._isCondition = true;
			
			card.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}

		// complete - off
		Transform childTr = tr.Find( "CompleteMark" );
		// A rewarded collection shows CompleteMark and AfterRewardBtn. A complete but unrewarded
		// one shows GetRewardBtn. A collection that is neither shows the BeforeReward text with
		// matched and total entry counts.
		childTr.gameObject.SetActive( data._isReward );

		// btn
		Transform btnTr = tr.Find( "GetRewardBtn" );
		btnTr.gameObject.SetActive( !data._isReward && data._isComplete );

		// btn
		Transform afterTr = tr.Find( "AfterRewardBtn" );
		afterTr.gameObject.SetActive( data._isReward );

		// desc
		Transform descTr = tr.Find( "BeforeReward" );
		descTr.gameObject.SetActive( !data._isReward && !data._isComplete );
		
		label = descTr.Find( "Label" ).GetComponent<UILabel>();
		label.text = string.Format( TableManager.String( 108009 ), cnt, data._collects.Count );
	}

	public override void Message(UIButton btn)
	{
		// Closing refreshes the collection display on the global menu of whichever of the two
		// scene types is current, then closes the popup.
		if( btn.gameObject.name.Equals( "No" ) || btn.gameObject.name.Equals( "Close" ) )
		{
			WorldScene scene = SceneDirector.GetCurScene() as WorldScene;
			if( scene != null )
			{
				scene._globalMenu.UpdateCollection();
			}

			OtherWorldScene os = SceneDirector.GetCurScene() as OtherWorldScene;
			if( os != null )
			{
				os._globalMenu.UpdateCollection();
			}

			PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
			return;
		}

		if( btn.gameObject.name.Equals( "Character" ) )
		{
			UpdateTab( DesignCollection.eType.eCharacter );
		}
		else if( btn.gameObject.name.Equals( "Monster" ) )
		{
			UpdateTab( DesignCollection.eType.eMonster );
		}
		else if( btn.gameObject.name.Equals( "Event" ) )
		{
			UpdateTab( DesignCollection.eType.eEvent );
		}
		else if( btn.gameObject.name.Equals( "Special" ) )
		{
			UpdateTab( DesignCollection.eType.eSpecial );
		}
		else if( btn.gameObject.name.Equals( "GetRewardBtn" ) )
		{
			// The id comes from the row name set in UpdateItem. If it is in neither the collection
			// table nor the event collections, a message box is shown instead, and OnRefresh
			// rebuilds the list when the box is dismissed.
			int id = int.Parse( btn.transform.parent.parent.parent.name );
			DesignCollection design = TableManager.Instance.GetCollection( id );
			if( design == null )
			{
				if( !Global.Instance._GameData._eventCollections.ContainsKey( id ) )
				{
					MsgBox.Instance.Show( MsgBox.MSGBOXTYPE.MsgBox_One, 60089, OnRefresh );
					return;
				}
			}
			
			WWWCollectionReward www = WebConnector.Instance.Add<WWWCollectionReward>();
			www._reqButton = btn;
			www._inputParam._collectionId = id;
			www.Req();
		}
	}
	/// <summary>
	/// Matches the message-box callback signature. The default initPos also resets the scroll
	/// position.
	/// </summary>
	public void OnRefresh( GameObject popupObj, UIButton btn )
	{
		UpdateList();
	}

}

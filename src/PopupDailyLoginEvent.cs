/*
 * Shows the player's current daily login event: background art, name, description, the event's
 * period, the player's own period, one row per reward day and a final reward for reaching a
 * success count. Day rows are CompLoginEvent components kept by day, so that
 * SetLoginEventDataReward can mark one after its reward popup closes. Day 0 stands for the final
 * reward throughout. The final reward's Get and After buttons and its stamp are recomputed from
 * the inventory's day-0 reward record, and pressing Get sends a request for day 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopupDailyLoginEvent : PopupBase
{
	private DesignLoginEvent _designLoginEvent;

	private UIScrollView _scrollView;
	private UIGrid _grid;
	private Dictionary<byte, CompLoginEvent> _compLoginEventData = new Dictionary<byte, CompLoginEvent>();

	public void InitPopup()
	{
		_designLoginEvent = TableManager.Instance.GetLoginEvent( Global.Instance.GetInventory()._loginEventID );
		if( _designLoginEvent == null )
		{
			// With no event design, the popup closes after 0.2 seconds through Invoke instead of
			// straight away.
			this.Invoke( "ClosePopup", 0.2f );
			return;
		}

		UISprite spr = null;
		UILabel lbl = null;
		
		// eventImg
		spr = transform.Find( "Background" ).GetComponent<UISprite>();
		spr.atlas = ResManager.GetAtlas( _designLoginEvent._folder, _designLoginEvent._atlas );
		spr.spriteName = _designLoginEvent._image;

		// title
		lbl = transform.Find( "Labels" ).Find( "Title" ).GetComponent<UILabel>();
		lbl.text = TableManager.String( _designLoginEvent._name );

		// desc
		lbl = transform.Find( "Labels" ).Find( "Desc" ).GetComponent<UILabel>();
		lbl.text = TableManager.String( _designLoginEvent._desc );

		// period
		lbl = transform.Find( "Labels" ).Find( "Period" ).GetComponent<UILabel>();
		
		lbl.text = string.Format( TableManager.String( 100701 ),
		                         _designLoginEvent._startTime.Month, _designLoginEvent._startTime.Day, _designLoginEvent._startTime.Hour, _designLoginEvent._startTime.Minute,
		                         _designLoginEvent._endTime.Month, _designLoginEvent._endTime.Day, _designLoginEvent._endTime.Hour, _designLoginEvent._endTime.Minute );


		// event period
		DateTime sTime = Global.Instance.GetInventory().GetLoginEventStartTime();
		// The player's period starts at the inventory's start time and lasts _eventDay days. A
		// start on day 3 at 10:00 with _eventDay 7 ends on day 10 at 10:00.
		DateTime eTime = sTime.AddDays( _designLoginEvent._eventDay );

		lbl = transform.Find( "Labels" ).Find( "EventDay" ).GetComponent<UILabel>();
		lbl.text = string.Format( TableManager.String( 100708 ), 
		                         sTime.Month, sTime.Day, sTime.Hour, sTime.Minute,
		                         eTime.Month, eTime.Day, eTime.Hour, eTime.Minute );

		// final reward
		InitSuccessReward();

		// item list
		byte todayDay = Global.Instance.GetInventory().GetLoginEventToday();

		GameObject prefab = ResManager.GetObject( "Prefab/Object/", "Prefab_DailyLoginEventSet" );
		_scrollView = transform.Find( "RewardList" ).Find( "ScrollView" ).GetComponent<UIScrollView>();
		_grid = _scrollView.transform.Find( "Grid" ).GetComponent<UIGrid>();

		GameObject setObj = null;
		CompLoginEvent compLoginEvent = null;

		// One row per reward day, named Day plus the day number. Add throws if two rewards share a
		// day.
		foreach( LoginEventData data in _designLoginEvent._rewardData.Values )
		{
			setObj = NGUITools.AddChild( _grid.gameObject, prefab );
			setObj.name = "Day" + data._day;

			compLoginEvent = setObj.AddComponent<CompLoginEvent>();
			compLoginEvent.InitData( data, todayDay );

			_compLoginEventData.Add( data._day, compLoginEvent );
		}

		_grid.Reposition();
		_scrollView.ResetPosition();

		// Focus on today's row is delayed 0.3 seconds, until after the grid and scroll view have
		// been laid out.
		this.Invoke( "ToDayFocus", 0.3f );
	}

	private void ToDayFocus()
	{
		byte today = Global.Instance.GetInventory().GetLoginEventToday();

		CompLoginEvent compLoginEvent = null;
		// If today has no row, the scroll view is left where it is.
		_compLoginEventData.TryGetValue( today, out compLoginEvent );
		if( compLoginEvent != null )
		{
			Util.MoveScrollView( _scrollView, compLoginEvent.transform, false, true );
		}

	}

	private void InitSuccessReward()
	{
		Transform rewardTr = this.transform.Find( "FinalReward" );

		// success label
		UILabel lbl = rewardTr.Find( "Labels" ).Find( "CountLabel" ).GetComponent<UILabel>();
		lbl.text = _designLoginEvent._successCount.ToString();

		// final reward
		if( _designLoginEvent._successRewardType > 0 )
		{
			// A card is built only for a final reward type above 0. When the type is 0,
			// UpdateSuccessReward also hides both buttons.
			Item finalItem = new Item();
			finalItem._designId = _designLoginEvent._successRewardType;
			finalItem._count = _designLoginEvent._successRewardValue;
			finalItem._isCondition = true;
			
			GameObject itemPrefab = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );
			GameObject itemObj = NGUITools.AddChild( rewardTr.Find( "ItemPosition" ).gameObject, itemPrefab );
			ItemCard itemCard = itemObj.GetComponent<ItemCard>();
			itemCard.setCard( finalItem, BaseCard.CardType.Item_Normal, false, null );
		}

		UpdateSuccessReward();
		UpdateSuccessRewardComplete();
	}

	public void UpdateSuccessReward()
	{
		GameObject getBtn = this.transform.Find( "FinalReward" ).Find( "GetRewardBtn" ).gameObject;
		GameObject afterBtn = this.transform.Find( "FinalReward" ).Find( "AfterRewardBtn" ).gameObject;
		getBtn.SetActive( false );
		afterBtn.SetActive( false );

		if( _designLoginEvent._successRewardType == 0 )
		{
			return;
		}

		// Day 0 holds the final reward's state. With no record, both buttons stay hidden. Once
		// claimed, only After shows. Otherwise Get shows when the success count reaches the
		// required count, for example 5 of 5 but not 4 of 5.
		GetLoginEventOutPutData reward = Global.Instance.GetInventory().GetLoginEventReward( 0 );
		int successCount = Global.Instance.GetInventory().GetLoginEventSuccessCount();
		if( reward != null )
		{
			if( reward._checkDayReward )
			{
				afterBtn.SetActive( true );
			}
			else if( successCount >= _designLoginEvent._successCount )
			{
				getBtn.SetActive( true );
			}
		}
	}

	
	public void UpdateSuccessRewardComplete()
	{
		GetLoginEventOutPutData reward = Global.Instance.GetInventory().GetLoginEventReward( 0 );
		
		GameObject completeObj = this.transform.Find( "FinalReward" ).Find( "CompleteMark" ).gameObject;
		completeObj.SetActive( reward != null && reward._checkDayReward );
	}

	public void SetLoginEventDataReward( byte day )
	{
		// Day 0 is the final reward: its stamp is shown with an animation and the buttons are
		// refreshed. Other days go to that day's row, and unknown days are ignored.
		if( day == 0 )
		{
			GameObject completeObj = this.transform.Find( "FinalReward" ).Find( "CompleteMark" ).gameObject;
			completeObj.SetActive( true );
			
			Animation anim = completeObj.transform.Find( "axis_ani" ).GetComponent<Animation>();
			anim.Play( "Ani_DailyLoginEventStamp" );

			UpdateSuccessReward();
			return;
		}

		CompLoginEvent comp = null;
		if( _compLoginEventData.TryGetValue( day, out comp ) )
		{
			comp.SetReward();
		}
	}

	private void ClosePopup()
	{
		PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
	}

	public override void Message(UIButton btn)
	{
		if( btn.gameObject.name.Equals( "Close" ) )
		{
			ClosePopup();
			return;
		}
		else if( btn.gameObject.name.Equals( "GetRewardBtn" ) )
		{
			WWWLoginEventReward www = WebConnector.Instance.Add<WWWLoginEventReward>();
			// Day 0 requests the final reward.
			www._inputParam._day = 0;
			www.Req();
		}
	}
}

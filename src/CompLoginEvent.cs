/*
 * InitData builds a day row from its LoginEventData and today's day number, then reads the claim
 * state from the inventory's reward record. Pressing GetRewardBtn sends WWWLoginEventReward for
 * that day. CompEventLogin calls SetReward to switch the row to claimed.
 */
using UnityEngine;

/// <summary>
/// One day row of the login event (Prefab_DailyLoginEventSet): claimed, today (claimable) or later.
/// </summary>
public class CompLoginEvent : MonoBehaviour
{
	public LoginEventData _data;

	public void InitData( LoginEventData data, byte today )
	{
		_data = data;

		UILabel label = transform.Find( "DayLabel" ).GetComponent<UILabel>();
		label.text = string.Format( TableManager.String( 100702 ), data._day );

		Transform posTr = transform.Find( "ItemPosition" );
		// The old card is cleared first, so calling InitData again does not stack reward cards.
		Util.RemoveChild( posTr, true );
		// A card is built only when the reward type is an item design; otherwise the position
		// stays empty.
		if( TableManager.Instance.GetDesignItem( data._rewardType ) != null )
		{
			GameObject prefab = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );
			ItemCard card = NGUITools.AddChild( posTr.gameObject, prefab ).GetComponent<ItemCard>();

			Item item = new Item();
			item._designId = data._rewardType;
			item._count = data._rewardValue;
			item._isCondition = true;
			card.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}

		GetLoginEventOutPutData reward = Global.Instance.GetInventory().GetLoginEventReward( data._day );
		bool isClaimed = ( reward != null && reward._checkDayReward );

		// With today at 3, a claimed day 2 shows only CompleteMark. Day 3, unclaimed, shows
		// GetRewardBtn and Today. Day 5 shows Lock. An unclaimed day 1 shows none of these.
		transform.Find( "CompleteMark" ).gameObject.SetActive( isClaimed );
		transform.Find( "GetRewardBtn" ).gameObject.SetActive( !isClaimed && data._day == today );
		transform.Find( "Today" ).gameObject.SetActive( data._day == today );
		transform.Find( "Lock" ).gameObject.SetActive( !isClaimed && data._day > today );

		SceneDirector.BuildButtonMessage( gameObject, this, "Message" );
	}

	public void SetReward()
	{
		transform.Find( "CompleteMark" ).gameObject.SetActive( true );
		transform.Find( "GetRewardBtn" ).gameObject.SetActive( false );
	}

	void Message( UIButton btn )
	{
		if( btn.gameObject.name.Equals( "GetRewardBtn" ) )
		{
			WWWLoginEventReward www = WebConnector.Instance.Add<WWWLoginEventReward>();
			www._reqButton = btn;
			www._inputParam._day = _data._day;
			www.Req();
		}
	}
}

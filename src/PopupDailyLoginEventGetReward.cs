/*
 * Shows one claimed login reward card with a get-item effect attached to it. On Close, it passes
 * the stored day to the open daily login event popup, or, if none is open, to the CompEventLogin
 * found by the stored event index. It then closes.
 */
using UnityEngine;

public class PopupDailyLoginEventGetReward : PopupBase
{
	private byte _rewardDay;
	private int _eventIdx;

	public void InitPopup( byte rewardDay, int rewardType, int rewardValue, int eventIdx = 0 )
	{
		_rewardDay = rewardDay;
		_eventIdx = eventIdx;

		Item item = new Item();
		item._designId = rewardType;
		item._count = rewardValue;
		item._isCondition = true;


		// reward slot
		UIGrid grid = transform.Find( "RewardList" ).Find( "Grid" ).GetComponent<UIGrid>();
		
		GameObject itemPrefab = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );
		GameObject fx = ResManager.GetObject( "FxData/", "Prefab_Fx_GetItem" );


		GameObject obj = NGUITools.AddChild( grid.gameObject, itemPrefab );
		ItemCard card = obj.GetComponent<ItemCard>();
		card.setCard( item, BaseCard.CardType.Item_Normal, false, null );

		// The effect is made a child of the card object, so it is placed with the card.
		NGUITools.AddChild( obj, fx );

		grid.Reposition();
	}
	
	public override void Message(UIButton btn)
	{
		if( btn.gameObject.name.Equals( "Close" ) )
		{
			PopupDailyLoginEvent popup = PopupManager.Instance.GetPopupScript<PopupDailyLoginEvent>( PopupManager.PopupType.DailyLoginEvent );
			if( popup != null )
			{
				popup.SetLoginEventDataReward( _rewardDay );
			}
			else
			{
				CompEventLogin comp = (CompEventLogin)CompEvent.GetCompEvent( _eventIdx );
				if( null != comp )
				{
					comp.SetLoginEventDataReward( _rewardDay );
				}
			}

			PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
			return;
		}
	}
}

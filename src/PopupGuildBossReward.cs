/*
 * Shows the rewards of a finished guild boss battle in five sections: level, participant count,
 * rage share, rank and a single extra medal item. Each of the first four sections labels its
 * value, adds one item card per reward entry and then repositions its grid. The grids are not
 * cleared first, so calling InitPopup again would append a second set of cards.
 */
using System;
using UnityEngine;

public class PopupGuildBossReward : PopupBase
{
	public void InitPopup( GetGuildNewBossRewardParamOutput output )
	{
		GameObject prefabItemCard = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );

		UILabel label = null;
		UIGrid grid = null;
		ItemCard itemCard = null;
		Transform rewardTrans = null;

		rewardTrans = transform.Find( "LvReward" );
		label = rewardTrans.Find( "Label" ).GetComponent< UILabel >();
		// Each section label uses a plain "{0}" format rather than a string table entry.
		label.text = string.Format( "{0}", output._info._lv );
		grid = rewardTrans.Find( "ScrollView" ).Find( "Grid" ).GetComponent<UIGrid>();
		// Cards use Item_Normal with no tooltip, unlike the reward guide popup.
		foreach( GuildNewBossReward reward in output._lvRewards )
		{
			Item item = new Item();
			item._designId = reward._id;
			item._count = reward._count;
			item._isCondition = true;

			itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
			itemCard.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}
		grid.Reposition();


		rewardTrans = transform.Find( "PeopleReward" );
		label = rewardTrans.Find( "Label" ).GetComponent<UILabel>();
		label.text = string.Format( "{0}", output._info._battleMemCnt );
		grid = rewardTrans.Find( "ScrollView" ).Find( "Grid" ).GetComponent<UIGrid>();
		foreach( GuildNewBossReward reward in output._battleRewards )
		{
			Item item = new Item();
			item._designId = reward._id;
			item._count = reward._count;
			item._isCondition = true;

			itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
			itemCard.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}
		grid.Reposition();


		rewardTrans = transform.Find( "RageReward" );
		label = rewardTrans.Find( "Label" ).GetComponent<UILabel>();
		// The rage share is a truncated percentage: rage 37 of sumRage 120 gives 30.83, shown as
		// 30.
		label.text = string.Format( "{0}", ( int )Math.Truncate( ( ( double )output._info._rage / ( double )output._info._sumRage * 100 ) ) );
		grid = rewardTrans.Find( "ScrollView" ).Find( "Grid" ).GetComponent<UIGrid>();
		foreach( GuildNewBossReward reward in output._rageRewards )
		{
			Item item = new Item();
			item._designId = reward._id;
			item._count = reward._count;
			item._isCondition = true;

			itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
			itemCard.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}
		grid.Reposition();

		rewardTrans = transform.Find( "DealReward" );
		label = rewardTrans.Find( "Label" ).GetComponent< UILabel >();
		// Ranks below 4 are shown as numbers; 4 and above show "-", as with rank 5.
		if( 4 > output._info._rank )
		{
			label.text = string.Format( "{0}", output._info._rank );
		}
		else
		{
			label.text = "-";
		}
		grid = rewardTrans.Find( "ScrollView" ).Find( "Grid" ).GetComponent< UIGrid >();
		// Rank rewards are listed whatever the rank, including when the label shows "-".
		foreach( GuildNewBossReward reward in output._rankRewards )
		{
			Item item = new Item();
			item._designId = reward._id;
			item._count = reward._count;
			item._isCondition = true;

			itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
			itemCard.setCard( item, BaseCard.CardType.Item_Normal, false, null );
		}
		grid.Reposition();


		rewardTrans = transform.Find( "MoreReward" );
		grid = rewardTrans.Find( "ScrollView" ).Find( "Grid" ).GetComponent< UIGrid >();
		Item newItem = new Item();
		// Item 206 is the same id used for the extra row of PopupGuildBossCurrentReward, here with
		// _medalReward as its count.
		newItem._designId = 206;
		newItem._count = output._medalReward;
		newItem._isCondition = true;

		itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
		itemCard.setCard( newItem, BaseCard.CardType.Item_Normal, false, null );
		grid.Reposition();
	}


	/// <summary>
	/// Close and OK both close the popup the same way.
	/// </summary>
	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( btn.transform.name.Equals("OK") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

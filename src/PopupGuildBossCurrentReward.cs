/*
 * Fills the current guild boss reward guide with seven rows of item cards. Six rows are built from
 * the schedule's reward table, and a seventh holds a single item 206. In each table-backed row,
 * the chance shown for an item is its seed divided by the summed seeds of all entries whose attack
 * threshold _attack meets. Entries above _attack are marked prohibited and show their threshold
 * instead. The InitPopup arguments are kept in fields because the info button forwards them to
 * PopupGuildBoss_CurrentRewardInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupGuildBossCurrentReward : PopupBase
{
	private ItemCardToolTip _itemCardToolTip;

	private int _schedule = 0;
	private int _lv = 0;
	private int _rage = 0;
	private int _sumRage = 0;
	private long _attack = 0;

	public void InitPopup( int schedule, int lv, int rage, int sumRage, long attack )
	{
		_schedule = schedule;
		_lv = lv;
		_rage = rage;
		_sumRage = sumRage;
		_attack = attack;

		// The schedule row supplies the reward id, and the reward row supplies every dictionary
		// used below.
		DesignGuildBossSchedule designSchedule = TableManager.Instance.GetGuildBossSchedule( _schedule );
		DesignGuildBossReward designReward = TableManager.Instance.GetGuildBossReward( designSchedule._guildBossRewardId );


		GameObject prefabItemCard = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );

		_itemCardToolTip = base.gameObject.AddComponent< ItemCardToolTip >();
		// Adds this popup's panel depth plus five to the tooltip's own depth, so the tooltip draws
		// above this panel.
		_itemCardToolTip._panelDepth += gameObject.GetComponent< UIPanel >().depth + 5;

		UIGrid grid = null;
		ItemCard itemCard = null;
		UILabel label = transform.Find( "GuideRoot" ).Find( "MyPoint" ).GetComponent< UILabel >();
		label.text = string.Format( TableManager.String( 60601 ), _attack );
		Transform rankReward = transform.Find( "GuideRoot" ).Find( "RankingRewardItem" );


		// Keys 0 to 5 match the first six children of RankingRewardItem; rows 3 to 5 come from
		// rank entries 1, 2 and 3.
		Dictionary< int,Dictionary< int,DesignBossReward > > dicRewards = new Dictionary< int,Dictionary< int,DesignBossReward > >();
		dicRewards.Add( 0, designReward._guildRewards );
		dicRewards.Add( 1, designReward._battleBonuss );
		dicRewards.Add( 2, designReward._rageGainBonuss );
		dicRewards.Add( 3, designReward._rankRewards[ 1 ] );
		dicRewards.Add( 4, designReward._rankRewards[ 2 ] );
		dicRewards.Add( 5, designReward._rankRewards[ 3 ] );

		Dictionary< int,List< Item > > itemList = new Dictionary< int,List< Item > >();
		itemList.Add( 0, GetRewardItemList( dicRewards[ 0 ] ) );
		itemList.Add( 1, GetRewardItemList( dicRewards[ 1 ] ) );
		itemList.Add( 2, GetRewardItemList( dicRewards[ 2 ] ) );
		itemList.Add( 3, GetRewardItemList( dicRewards[ 3 ] ) );
		itemList.Add( 4, GetRewardItemList( dicRewards[ 4 ] ) );
		itemList.Add( 5, GetRewardItemList( dicRewards[ 5 ] ) );

		// Row 6 has no table entry, so it is built by hand here and gets no dicRewards entry.
		Dictionary< int,DesignBossReward > ticket = new Dictionary< int,DesignBossReward >();
		DesignBossReward ticketReward = new DesignBossReward();
		ticketReward._id = 206;
		ticketReward._count = 1;
		ticket.Add( ticketReward._id, ticketReward );
		itemList.Add( 6, GetRewardItemList( ticket ) );

		// Row i fills child i of RankingRewardItem, so that transform needs at least seven
		// children in this order.
		for( int i = 0; i < itemList.Count; ++i )
		{
			List< Item > items = itemList[ i ];

			grid = rankReward.GetChild( i ).transform.Find( "ScrollView" ).Find( "Grid" ).GetComponent< UIGrid >();
			Util.RemoveChild( grid.transform, true );

			Dictionary< int,DesignBossReward > dicReward = null;
			// Only row 6 fails this test, which leaves its dicReward null.
			if( dicRewards.Count > i )
			{
				dicReward = dicRewards[ i ];
			}

			// Example: seeds 10, 30 and 60 with thresholds 0, 0 and 5,000, and _attack 3,000, give
			// seedSum 40; the third entry is excluded.
			int seedSum = 0;
			if( dicReward != null )
			{
				foreach( KeyValuePair< int,DesignBossReward > rewardItem in dicReward )
				{
					if( _attack >= rewardItem.Value._attack )
					{
						seedSum += rewardItem.Value._seed;			
					}
				}
			}

			foreach( Item item in items )
			{
				DesignBossReward reward = null;
				if( dicReward != null )
				{
					// Looks the entry up by design id, so each dictionary's keys must equal its
					// entries' _id values, or the indexer throws KeyNotFoundException.
					reward = dicReward[ item._designId ];
				}

				itemCard = NGUITools.AddChild( grid.gameObject, prefabItemCard ).GetComponent< ItemCard >();
				itemCard.setCard( item, BaseCard.CardType.Item_Reward, false, _itemCardToolTip );
				label = itemCard.transform.Find( "On" ).Find( "BossRewardLabel" ).Find( "StaticLabel" ).GetComponent< UILabel >();

				if( reward == null )
				{
					// Row 6 lands here and shows 100 through string 60603.
					label.text = string.Format( TableManager.String( 60603 ), 100d );
				}
				else if( _attack < reward._attack )
				{
					label.text = string.Format( TableManager.String( 60602 ), reward._attack );
					itemCard.setProhibition( true, -1 );
				}
				else
				{
					if( 1 <= seedSum )
					{
						double rate = ( ( double )reward._seed / ( double )seedSum ) * 100;
						// Continuing the example, the first item shows 10 / 40 * 100 - 0.005 =
						// 24.995.
						rate -= 0.005;
						label.text = string.Format( TableManager.String( 60603 ), rate );
					}
					else
					{
						label.text = string.Format( TableManager.String( 60603 ), 0d );
					}
				}

				// Turns on the BossRewardLabel holder for every card, whichever branch set the
				// text.
				label.transform.parent.gameObject.SetActive( true );
			}

			grid.Reposition();
		}
	}

	private List< Item > GetRewardItemList( Dictionary< int,DesignBossReward > rewards )
	{
		List< Item > items = new List< Item >();

		foreach( DesignBossReward itemReward in rewards.Values )
		{
			Item item = new Item();
			item._designId = itemReward._id;
			item._count = itemReward._count;
			item._isCondition = true;
			items.Add( item );
		}

		return items;
	}

	/// <summary>
	/// Orders items by type ascending, then by grade descending within a type.
	/// </summary>
	private int SortRewardItem( Item a, Item b )
	{
		int c = 0;
		DesignItem ad = a.getDesignData();
		DesignItem bd = b.getDesignData();
		
		c = ad._type.CompareTo( bd._type );
		
		if( c == 0 )
		{
			c = bd._grade.CompareTo( ad._grade );
		}
		
		return c;
	}

	public override void Message( UIButton btn )	
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
		else if( btn.transform.name.Equals("InfoBtn") == true )
		{
			// The parent's name picks the info type; an unrecognised name falls back to
			// GuildAchiveReward.
			string btnName = btn.transform.parent.name;
			PopupGuildBoss_CurrentRewardInfo.eType type = PopupGuildBoss_CurrentRewardInfo.eType.GuildAchiveReward;
			if( btnName.Equals( "GuildAchiveReward" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.GuildAchiveReward;
			}
			else if( btnName.Equals( "TryReward" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.TryReward;
			}
			else if( btnName.Equals( "ContributionReward" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.ContributionReward;
			}
			else if( btnName.Equals( "1st" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.Rank1st;
			}
			else if( btnName.Equals( "2nd" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.Rank2nd;
			}
			else if( btnName.Equals( "3rd" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.Rank3rd;
			}
			else if( btnName.Equals( "MoreReward" ) )
			{
				type = PopupGuildBoss_CurrentRewardInfo.eType.MoreReward;
			}

			PopupGuildBoss_CurrentRewardInfo popup = PopupManager.Instance.Show< PopupGuildBoss_CurrentRewardInfo >
				( PopupManager.PopupType.GuildBoss_CurrentRewardInfo, Define.PopupAnimation.Open, true );
			if( null != popup )
			{
				popup.InitPopup( type, _schedule, _lv, _rage, _sumRage );
			}
		}
	}

}

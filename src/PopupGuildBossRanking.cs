/*
 * Lists a guild boss ranking sorted by rank, adding one row per entry to the grid and copying the
 * current user's entry into the MyInfo block. With an empty list, only the NoRanking panel is
 * shown and MyInfo is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupGuildBossRanking : PopupBase
{
	public void InitPopup( List< GetGuildNewBossRankingPramOutPutData > list )
	{
		Transform myInfo = transform.Find( "MyInfo" );
		if( list.Count == 0 )
		{
			myInfo.gameObject.SetActive( false );
			transform.Find( "NoRanking" ).gameObject.SetActive( true );
		}
		else
		{
			transform.Find( "NoRanking" ).gameObject.SetActive( false );

			// Sorts the caller's list in place, ascending by _rank.
			list.Sort( SortRank );

			UILabel label = null;

			myInfo.gameObject.SetActive( true );

			UIScrollView scrollView = transform.Find( "ScrollView" ).GetComponent< UIScrollView >();
			UIGrid grid = scrollView.transform.Find( "Grid" ).GetComponent< UIGrid >();
			GameObject prefab = ResManager.GetObject( "Prefab/Object/", "Prefab_GuildBossRankingLabel" );

			GameObject card = null;
			DesignTitle design = null;


			// MyInfo starts as dashes and keeps them when the user's id is not in the list; if the
			// id appears more than once, the last entry wins.
			label = myInfo.Find( "Rank" ).GetComponent< UILabel >();
			label.text = "-";
			label = myInfo.Find( "TitleName" ).GetComponent< UILabel >();
			label.text = "-";
			label = myInfo.Find( "Name" ).GetComponent< UILabel >();
			label.text = "-";
			label = myInfo.Find( "Deal" ).GetComponent< UILabel >();
			label.text = "-";
	

			foreach( var data in list )
			{
				// A title id with no table row yields null, and both title labels then show "-".
				design = TableManager.Instance.GetTitle( data._titleId );

				if( data._userId == Global.Instance._GameData._userId )
				{
					label = myInfo.Find( "Rank" ).GetComponent< UILabel >();
					label.text = string.Format( TableManager.String( 107087 ), data._rank );
					label = myInfo.Find( "TitleName" ).GetComponent< UILabel >();
					label.text = ( design == null ) ? "-" : TableManager.String( design._name );
					label = myInfo.Find( "Name" ).GetComponent< UILabel >();
					label.text = string.Format( TableManager.String( 54118 ), data._userName );
					label = myInfo.Find( "Deal" ).GetComponent< UILabel >();
					label.text = string.Format(TableManager.String(103207), data._attack);
				}


				// Rows are appended without clearing the grid, so each InitPopup call adds to any
				// earlier rows.
				card = NGUITools.AddChild( grid.gameObject, prefab );
				card.name = data._rank.ToString();

				label = card.transform.Find( "Rank" ).GetComponent< UILabel >();
				label.text = string.Format(TableManager.String(107087), data._rank);
				label = card.transform.Find( "TitleName" ).GetComponent< UILabel >();
				label.text = ( design == null ) ? "-" : TableManager.String( design._name );
				label = card.transform.Find( "Name" ).GetComponent< UILabel >();
				label.text = string.Format( TableManager.String( 54118 ), data._userName );
				label = card.transform.Find( "Deal" ).GetComponent< UILabel >();
				label.text = string.Format( TableManager.String(103207), data._attack );
			}

			grid.Reposition();

			// Runs after Reposition so the scroll view resets against the final grid layout.
			scrollView.ResetPosition();
		}
	}

	private int SortRank( GetGuildNewBossRankingPramOutPutData a, GetGuildNewBossRankingPramOutPutData b )
	{
		// Entries with equal ranks keep no guaranteed order, since List.Sort is not stable.
		return a._rank.CompareTo( b._rank );
	}
	
	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

/*
 * Shows one past guild boss result. When _schedule is above 0 it fills in the boss name, level,
 * medals and top three attackers; otherwise it shows only the NoInfo panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupGuildBossHistory : PopupBase
{
	public void InitPopup( GetGuildNewBossRecordPramOutPutData data )
	{
		// A schedule of 0 or less counts as no record, and IsInfo is left unfilled.
		bool isData = ( data._schedule > 0 ) ? true : false;
		Transform isInfo = transform.Find( "IsInfo" );
		isInfo.gameObject.SetActive( isData );
		transform.Find( "NoInfo" ).gameObject.SetActive( ( isData == false ) );

		if( isData == true )
		{
			UILabel label = null;

			DesignMonster monster = TableManager.Instance.GetMonster( data._bossId );
			label = isInfo.Find( "BossInfo" ).Find( "BossName" ).GetComponent< UILabel >();
			// The monster name is resolved through the string table before being placed into
			// format 54118.
			label.text = string.Format( TableManager.String( 54118 ), TableManager.String( monster._name ) );

			label = isInfo.Find( "BossInfo" ).Find( "Label" ).GetComponent< UILabel >();
			label.text = data._lv.ToString();

			label = isInfo.Find( "MedalInfo" ).Find( "Label" ).GetComponent< UILabel >();
			label.text = string.Format( TableManager.String( 103207 ), data._medal );

			// Parallel lists let the three numbered rank fields be written in one loop.
			List< string > nameList = new List< string >();
			List< int > dealList = new List< int >();

			nameList.Add( data._rank1Name );
			dealList.Add( data._rank1Atk );
			
			nameList.Add( data._rank2Name );
			dealList.Add( data._rank2Atk );
			
			nameList.Add( data._rank3Name );
			dealList.Add( data._rank3Atk );

			Transform ranking = isInfo.Find( "RankingInfo" );

			for( int i = 0; i < 3; ++i )
			{
				// Rank i + 1 goes to child i + 1 of RankingInfo, so child 0 is never touched and
				// the node needs at least four children.
				label = ranking.GetChild( i + 1 ).Find( "Rank" ).GetComponent< UILabel >();
				label.text = string.Format( TableManager.String( 60254 ), i + 1 );

				label = ranking.GetChild( i + 1 ).Find( "Name" ).GetComponent< UILabel >();
				label.text = string.Format( TableManager.String( 54118 ), nameList[ i ] );

				label = ranking.GetChild( i + 1 ).Find( "Deal" ).GetComponent< UILabel >();
				label.text = string.Format( TableManager.String( 103207 ), dealList[ i ] );
			}
		}
	}

	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
		}
	}
}

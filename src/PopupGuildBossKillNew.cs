/*
 * Shows the defeated boss and the next one as two monster cards, using each boss level as the
 * card's enchant level; Close and OK both just close the popup.
 */
using System;
using UnityEngine;

public class PopupGuildBossKillNew : PopupBase
{
	public void InitPopup( int beforeBossId, int beforeBossLv, int afterBossId, int afterBossLv )
	{
		GameObject prefabMonsterCard = ResManager.GetObject( "Prefab/Object/", "Prefab_MonsterCard" );

		// The before card goes under MonsterCard and the after card under NextMonsterCard. Each
		// call adds a new card, so calling InitPopup twice leaves two cards in each slot.
		MonsterCard card = NGUITools.AddChild( transform.Find( "MonsterCard" ).gameObject, prefabMonsterCard ).GetComponent< MonsterCard >();
		Monster before = new Monster();
		before._designId = beforeBossId;
		before._enchantLevel = beforeBossLv;
		before._isCondition = true;
		card.setCard( before, BaseCard.CardType.Monster_Normal, false, null );

		card = NGUITools.AddChild( transform.Find( "NextMonsterCard" ).gameObject, prefabMonsterCard ).GetComponent< MonsterCard >();
		Monster after = new Monster();
		after._designId = afterBossId;
		after._enchantLevel = afterBossLv;
		after._isCondition = true;
		card.setCard( after, BaseCard.CardType.Monster_Normal, false, null );
	}

	private void ClosePopup()
	{
		PopupManager.Instance.Close( gameObject, Define.PopupAnimation.Close );
	}
	
	public override void Message( UIButton btn )
	{
		if( btn.transform.name.Equals("Close") == true )
		{
			ClosePopup();
		}
		else if( btn.transform.name.Equals("OK") == true )
		{
			ClosePopup();
		}
	}
}

/*
 * Shows a collection's name and one item card for each of its rewards that has an item design. The
 * collection is looked up in the table first and then among the event collections. If it is in
 * neither, the popup closes itself at once. No or Close closes it.
 */
using UnityEngine;

public class PopupCollectionGetReward : PopupBase
{
	public void InitPopup( int collectionId )
	{
		DesignCollection design = TableManager.Instance.GetCollection( collectionId );
		if( design == null )
		{
			if( !Global.Instance._GameData._eventCollections.ContainsKey( collectionId ) )
			{
				PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
				return;
			}
			
			Global.Instance._GameData._eventCollections.TryGetValue( collectionId, out design );
		}

		// name
		UILabel label = transform.Find( "NameLabel" ).GetComponent<UILabel>();
		label.text = TableManager.String( design._name );

		// reward

		GameObject prefabItem = ResManager.GetObject( "Prefab/Object/", "Prefab_ItemCard" );
		UIGrid grid = transform.Find( "RewardList" ).Find( "Grid" ).GetComponent<UIGrid>();

		// Every reward gets a card here, not only the first one as in the collection list row.
		foreach( DesignCollection.DataReward reward in design._rewards )
		{
			DesignItem designItem = TableManager.Instance.GetDesignItem( reward._type );
			if( designItem != null )
			{
				GameObject obj = NGUITools.AddChild( grid.gameObject, prefabItem );
				ItemCard card = obj.GetComponent<ItemCard>();

				Item item = new Item();
				item._designId = reward._type;
				item._count = reward._value;
				item._isCondition = true;

				card.setCard( item, BaseCard.CardType.Item_Normal, false, null );
			}
		}

		grid.Reposition();
	}

	public override void Message(UIButton btn)
	{
		if( btn.gameObject.name.Equals( "No" ) || btn.gameObject.name.Equals( "Close" ) )
		{
			PopupManager.Instance.Close( this.gameObject, Define.PopupAnimation.Close );
			return;
		}
	}
}

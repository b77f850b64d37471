using UnityEngine;

/// <summary>
/// Item card (Prefab/Object/Prefab_ItemCard): the item's round icon and count.
/// </summary>
public class ItemCard : BaseCard
{
	public Item _item;
	public ItemCardToolTip _toolTip;

	/// <summary>
	/// Shows the item; null shows an empty card.
	/// </summary>
	public void setCard(Item item, BaseCard.CardType type, bool isSelect = false, ItemCardToolTip toolTip = null)
	{
		_item = item;
		_cardType = type;
		_isSelect = isSelect;
		_toolTip = toolTip;

		SetActive("On/DungeonLevelUp", false);
		SetActive("On/CharacterProduce", false);

		if (item == null)
		{
			SetFace(false);
			return;
		}
		SetFace(true);

		DesignItem design = item.getDesignData();
		if (design != null)
		{
			SetSprite("On/Icon", design._roundFolder, design._roundAtlas, design._roundImage);
			SetLabel("On/Name", TableManager.String(design._name));
		}
		SetLabel("On/Count", item._count.ToString());
	}

	/// <summary>
	/// Marks the card as needing a higher dungeon level.
	/// </summary>
	public void setDungeonLevelUp(bool on)
	{
		SetActive("On/DungeonLevelUp", on);
	}

	/// <summary>
	/// Marks the card as needing the keeper's stat: resource (produce) or relic (excavate);
	/// needStat -1 shows no number.
	/// </summary>
	public void setCharacterProduce(bool isResource, int needStat)
	{
		SetActive("On/CharacterProduce", true);
		SetActive("On/CharacterProduce/Resource", isResource);
		SetActive("On/CharacterProduce/Relic", !isResource);
		SetLabel("On/CharacterProduce/Label", needStat >= 0 ? needStat.ToString() : "");
	}
}

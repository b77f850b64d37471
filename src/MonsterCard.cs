using UnityEngine;

/// <summary>
/// Monster card (Prefab/Object/Prefab_MonsterCard): the monster's name and enchant level.
/// </summary>
public class MonsterCard : BaseCard
{
	public Monster _monster;

	/// <summary>
	/// Shows the monster; null shows an empty card.
	/// </summary>
	public void setCard(Monster monster, BaseCard.CardType type, bool isSelect = false, ItemCardToolTip toolTip = null)
	{
		_monster = monster;
		_cardType = type;
		_isSelect = isSelect;

		if (monster == null)
		{
			SetFace(false);
			return;
		}
		SetFace(true);

		DesignMonster design = monster.getDesignData();
		if (design != null)
		{
			SetLabel("On/Name", TableManager.String(design._name));
		}
		SetLabel("On/Enchant", monster._enchantLevel > 0 ? "+" + monster._enchantLevel : "");
	}
}

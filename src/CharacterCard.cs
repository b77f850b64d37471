using UnityEngine;

/// <summary>
/// Character card (Prefab/Object/Prefab_CharacterCard): the character's name, grade and level.
/// </summary>
public class CharacterCard : BaseCard
{
	public Character _character;

	/// <summary>
	/// Shows the character; null shows an empty card.
	/// </summary>
	public void setCard(Character character, BaseCard.CardType type, bool isSelect = false, ItemCardToolTip toolTip = null)
	{
		_character = character;
		_cardType = type;
		_isSelect = isSelect;

		if (character == null)
		{
			SetFace(false);
			return;
		}
		SetFace(true);

		DesignCharacter design = character.getDesignData();
		if (design != null)
		{
			SetLabel("On/Name", TableManager.String(design._name));
		}
		SetLabel("On/Grade", character._grade.ToString());
		SetLabel("On/Level", character._level.ToString());
		SetLabel("On/Enchant", character._enchantLevel > 0 ? "+" + character._enchantLevel : "");
	}
}

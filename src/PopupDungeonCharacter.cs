/*
 * Shows a dungeon's name and a card for the character in the dungeon's first character slot,
 * looked up in the inventory.
 */
using UnityEngine;

/// <summary>
/// The keeper of a dungeon: the dungeon's name and its keeper card.
/// </summary>
public class PopupDungeonCharacter : PopupBase
{
    private Dungeon _dungeon = null;

    public void InitPopup(Dungeon dungeon)
    {
        _dungeon = dungeon;
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(_dungeon.GetDesignDungeon()._name);

        Character character = Global.Instance.GetInventory().GetCharacterData(_dungeon._charSlot1);
        CharacterCard card = transform.Find("Card").GetComponentInChildren<CharacterCard>();
        // GetComponentInChildren also searches Card itself, so the component may sit on Card or on
        // any object below it.
        card.setCard(character, BaseCard.CardType.Character_Dungeon_Selected, false);
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
    }
}

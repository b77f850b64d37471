using UnityEngine;

/// <summary>
/// Base of the item, monster and character cards. A card view has "On" (the face: Icon, Name,
/// Count, Complete, Prohibition ...) and "Off" (face down: QuestionMark); a card placed in a view
/// without these children only keeps its data.
/// </summary>
public class BaseCard : MonoBehaviour
{
	public enum CardType
	{
		Item_Normal,
		Item_Reward,
		Item_Dungeon,
		Monster_Normal,
		Monster_DungeonList_Selected,
		Character_Normal,
		Character_Dungeon_Selected,
	}

	public CardType _cardType;
	public bool _isSelect = false;

	/// <summary>
	/// Shows the face (On) or, with no data, the empty back (Off).
	/// </summary>
	protected void SetFace(bool on)
	{
		SetActive("On", on);
		SetActive("Off", !on);
		if (on)
		{
			SetActive("Off/QuestionMark", false);
			SetActive("On/Complete", false);
			SetActive("On/Prohibition", false);
		}
	}

	protected void SetActive(string path, bool active)
	{
		Transform tr = transform.Find(path);
		if (tr != null)
		{
			tr.gameObject.SetActive(active);
		}
	}

	protected void SetLabel(string path, string text)
	{
		Transform tr = transform.Find(path);
		if (tr == null)
			return;
		UILabel label = tr.GetComponent<UILabel>();
		if (label != null)
		{
			label.text = text;
		}
	}

	protected void SetSprite(string path, string folder, string atlas, string spriteName)
	{
		Transform tr = transform.Find(path);
		if (tr == null)
			return;
		UISprite sprite = tr.GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.atlas = ResManager.GetAtlas(folder, atlas);
			sprite.spriteName = spriteName;
		}
	}

	/// <summary>
	/// Greys the card out as not available; `value` >= 0 is shown on it.
	/// </summary>
	public void setProhibition(bool on, int value = -1)
	{
		SetActive("On/Prohibition", on);
		SetLabel("On/Prohibition/Label", value >= 0 ? value.ToString() : "");
	}
}

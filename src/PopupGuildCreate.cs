/*
 * Lets the player pick a guild name, join mode and nation, and then checks the name and gold
 * before opening the emblem popup with those values. InitPopup must run first, because Message,
 * OnChange, SetNationId and SetJoinWay all use the UI references it looks up. The nation starts as
 * id 1 and the join mode as always.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using DAO;


public class PopupGuildCreate : PopupBase
{
	UIInput _nameInput;
	UILabel _nameInputLabel;

	GameObject _joinWay1;
	GameObject _joinWay2;

	PopupGuild.eJoinWay _joinWay;
	UILabel _nation;
	UISprite _nationFlag;

	int _nationId = 1;

	public void InitPopup()
	{
		_nameInput = transform.Find("NameInput").GetComponent<UIInput>();
		// Clearing both lists first keeps handlers from stacking up if InitPopup is called again.
		_nameInput.onSubmit.Clear();
		_nameInput.onChange.Clear();
		EventDelegate e = new EventDelegate(this, "OnChange");
		_nameInput.onChange.Add(e);
		_nameInputLabel = _nameInput.transform.Find("Label").GetComponent<UILabel>();
		// The input text starts grey; OnChange turns it black once there is text and never turns
		// it grey again.
		_nameInputLabel.color = new Color(0.7019608f, 0.6941177f, 0.6941177f);

		_joinWay1 = transform.Find("JoinCheck1").Find("Check").gameObject;
		_joinWay2 = transform.Find("JoinCheck2").Find("Check").gameObject;

		SetJoinWay(PopupGuild.eJoinWay.always);

		_nation = transform.Find("Nation").Find("Label").GetComponent<UILabel>();
		DesignNation nation = TableManager.Instance.getNation(_nationId);
		_nation.text = TableManager.String(nation._name);

		_nationFlag = transform.Find("Nation").Find("NationFlag").GetComponent<UISprite>();
		_nationFlag.atlas = ResManager.GetAtlas(nation._folder, nation._atlas);
		_nationFlag.spriteName = nation._image;

		// A nation with _index 1 shows its name text; any other shows its flag sprite.
		if (nation._index == 1)
		{
			_nation.gameObject.SetActive(true);
			_nationFlag.gameObject.SetActive(false);
		}
		else
		{
			_nation.gameObject.SetActive(false);
			_nationFlag.gameObject.SetActive(true);
		}

		UILabel cost = transform.Find("OK").Find("Cost").GetComponent<UILabel>();
		// The label's existing text is the format pattern and the configured price fills {0};
		// long.Parse throws if the config value is not numeric.
		cost.text = string.Format(cost.text, long.Parse(TableManager.Instance.GetGameConfig("GUILD_MAKEPRICE")));
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("No") || btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
		else if (btn.gameObject.name.Equals("OK"))
		{
			// The name comes from the label, not the input value, so it is also compared with a
			// table string and that text is rejected like an empty name.
			string guildName = _nameInput.label.text;

			if (string.IsNullOrEmpty(guildName) || guildName.Equals(TableManager.String(60156)))
			{
				InstanceMsg.Instance.AddMsg(60402, InstanceMsg.Position.Center, 1.0f);
				return;
			}

			// The checks run in order and stop at the first failure: empty name, gold below the
			// configured price, prohibited words, length, then characters.
			if (Global.Instance._GameData._gold < long.Parse(TableManager.Instance.GetGameConfig("GUILD_MAKEPRICE")))
			{
				InstanceMsg.Instance.AddMsg(53503, InstanceMsg.Position.Center, 1.0f);
				return;
			}

			if (TableManager.Instance.CheckProhibitedWords(guildName))
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60405);
				return;
			}

			// The length must be 2 to 12 characters inclusive; a 13-character name fails here.
			if (2 > guildName.Length || 12 < guildName.Length)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60404);
				return;
			}

			string inputFilter = TableManager.GameConfig("INPUTFILTER");

			// Any whitespace fails. The configured filter passes if it matches anywhere in the
			// name, unless its pattern is anchored.
			if (Regex.IsMatch(guildName, "[\\s]") || !Regex.IsMatch(guildName, inputFilter))
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60405);
				return;
			}

			PopupGuildAgitEmblemChange popup = PopupManager.Instance.Show<PopupGuildAgitEmblemChange>(PopupManager.PopupType.GuildAgitEmblemChange, Define.PopupAnimation.Open, true);
			// The join mode is sent as its byte value.
			popup.InitPopup(guildName, (byte)_joinWay, _nationId);
		}
		else if (btn.gameObject.name.Equals("Nation"))
		{
			PopupGuildNation popup = PopupManager.Instance.Show<PopupGuildNation>(PopupManager.PopupType.GuildNation, Define.PopupAnimation.Open, true);
			popup.InitPopup(_nationId);
		}
		else if (btn.gameObject.name.Equals("JoinCheck1"))
		{
			SetJoinWay(PopupGuild.eJoinWay.always);
		}
		else if (btn.gameObject.name.Equals("JoinCheck2"))
		{
			SetJoinWay(PopupGuild.eJoinWay.recognition);
		}
	}

	public void OnChange()
	{
		string guildName = _nameInput.label.text;

		// An empty name leaves the colour unchanged.
		if (string.IsNullOrEmpty(guildName))
		{
			return;
		}
		else
		{
			_nameInputLabel.color = new Color(0f, 0f, 0f);
		}
	}

	public void SetNationId(int nationId)
	{
		_nationId = nationId;

		DesignNation nation = TableManager.Instance.getNation(_nationId);
		_nation.text = TableManager.String(nation._name);
		_nationFlag.atlas = ResManager.GetAtlas(nation._folder, nation._atlas);
		_nationFlag.spriteName = nation._image;

		if (nation._index == 1)
		{
			_nation.gameObject.SetActive(true);
			_nationFlag.gameObject.SetActive(false);
		}
		else
		{
			_nation.gameObject.SetActive(false);
			_nationFlag.gameObject.SetActive(true);
		}
	}

	public void SetJoinWay(PopupGuild.eJoinWay joinWay)
	{
		_joinWay = joinWay;
		// Exactly one check mark is shown, the one that matches the chosen mode.
		_joinWay1.SetActive((joinWay == PopupGuild.eJoinWay.always) ? true : false);
		_joinWay2.SetActive((joinWay == PopupGuild.eJoinWay.recognition) ? true : false);
	}
}

/*
 * Exercises the collection, daily login event, guild creation, guild boss and agit screens end to
 * end through TestKit and PopupManager. Each test calls TestKit.Boot first, registers canned JSON
 * answers with TestKit.Serve for the server routes a tap will reach, seeds
 * Global.Instance._GameData or the inventory through the helpers below, then opens a popup or
 * scene. It then presses buttons by object name with TestKit.Tap, or by object with UICamera.Tap,
 * and lets frames pass with TestKit.Step or TestKit.Settle before asserting on labels, active
 * flags and stored game data. Popups are looked up again by type after each step, and a null
 * lookup is read as the popup being closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CollectionGuildTests
{
	private static T Show<T>(PopupManager.PopupType type) where T : PopupBase { return PopupManager.Instance.Show<T>(type); }

	private static GameObject Popup(PopupManager.PopupType type) { return PopupManager.Instance.GetPopup(type); }

	/// <summary>
	/// Gives false both when the path is missing and when the object or any ancestor is inactive,
	/// so a false result does not tell these two cases apart.
	/// </summary>
	private static bool Active(GameObject root, string path)
	{
		Transform tr = root.transform.Find(path);
		return tr != null && tr.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// An unknown path makes Find return null, so the test fails with a null dereference here
	/// rather than with an assertion message.
	/// </summary>
	private static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// Takes flat groups of four values, so Album(1, 101, 2, 5) makes one entry with type 1, value
	/// 101, grade 2 and level 5; a count that is not a multiple of four throws on the last partial
	/// group.
	/// </summary>
	private static void Album(params int[] typeValueGradeLevel)
	{
		List<DesignCollection.DataCollection> album = new List<DesignCollection.DataCollection>();
		for (int i = 0; i < typeValueGradeLevel.Length; i += 4)
		{
			DesignCollection.DataCollection have = new DesignCollection.DataCollection();
			have._type = typeValueGradeLevel[i];
			have._value = typeValueGradeLevel[i + 1];
			have._grade = typeValueGradeLevel[i + 2];
			have._level = typeValueGradeLevel[i + 3];
			album.Add(have);
		}
		Global.Instance._GameData.setCollectionData(null, album, new List<int>());
	}

	/// <summary>
	/// Start and end are taken from UTC shifted nine hours, one day back and two days ahead, so the
	/// event is running when the test checks it; it carries one collect entry (type 1, value 101,
	/// grade 1, level 1) and one reward (type 303, value 3).
	/// </summary>
	private static DesignCollection EventCollection(int id)
	{
		DesignCollection data = new DesignCollection();
		data._id = id;
		data._type = (int)DesignCollection.eType.eEvent;
		data._name = 108105;
		data._startTime = DateTime.UtcNow.AddHours(9).AddDays(-1);
		data._endTime = DateTime.UtcNow.AddHours(9).AddDays(2);
		data._collects.Add(new DesignCollection.DataCollection { _type = 1, _value = 101, _grade = 1, _level = 1 });
		data._rewards.Add(new DesignCollection.DataReward { _type = 303, _value = 3 });
		return data;
	}

	[Fact]
	public void CollectionListsTabRowsAndClaimMarksTheRowClaimed()
	{
		TestKit.Boot();
		// The served reward answer lets the claim below succeed without a real server.
		TestKit.Serve(("content/collection/reward", "{\"_result\":0,\"_itemList\":[]}"));
		// Three album entries: type 1 value 101 at grade 2 level 5, type 1 value 102 at grade 2
		// level 1, and type 2 value 201 at grade 1 level 1.
		Album(1, 101, 2, 5, 1, 102, 2, 1, 2, 201, 1, 1);

		GameObject popup = Show<PopupCollection>(PopupManager.PopupType.Collection).gameObject;
		popup.GetComponent<PopupCollection>().InitPopup(DesignCollection.eType.eCharacter);

		// No event collection is seeded in this test, so the Event filter stays hidden while
		// Special shows.
		Assert.False(Active(popup, "Filter/Event"));
		Assert.True(Active(popup, "Filter/Special"));
		Assert.Equal("Collections 2", Text(popup, "CountLabel"));
		Assert.Equal("Completed 1", Text(popup, "CountLabel/NowCountLabel"));
		Transform list = popup.transform.Find("List/ScrollView/WrapContent");
		// 1001 is complete and first; 1002 needs a grade the album lacks and a mage never collected.
		Assert.Equal("1001", list.GetChild(0).name);
		Assert.True(Active(list.gameObject, "1001/Root/FinalReward/GetRewardBtn"));
		Assert.Equal("0/2", Text(list.gameObject, "1002/Root/FinalReward/BeforeReward/Label"));
		Transform mage = list.Find("1002/Root/PositionCard/Grid").GetChild(1);
		Assert.True(mage.Find("Off/QuestionMark").gameObject.activeInHierarchy);

		// Pressed by name and followed by Settle, so the reward request and its answer have
		// finished before the asserts below.
		TestKit.Tap("GetRewardBtn");
		TestKit.Settle();

		Assert.Contains(1001, Global.Instance._GameData._collectionRewards);
		GameObject reward = Popup(PopupManager.PopupType.CollectionGetReward);
		Assert.NotNull(reward);
		Assert.Equal("First Friends", Text(reward, "NameLabel"));
		Assert.True(Active(list.gameObject, "1001/Root/FinalReward/AfterRewardBtn"));

		// Closing the reward popup and stepping frames comes before the tab switch, so the next
		// press goes to the collection popup.
		TestKit.Tap("Close");
		TestKit.Step(5);
		TestKit.Tap("Monster");
		// The same list transform is checked after the Monster tab, so the tab switch rebuilds
		// rows inside the existing WrapContent; the one album entry of type 2 gives one collection
		// and row 2001.
		Assert.Equal("Collections 1", Text(popup, "CountLabel"));
		Assert.Equal("2001", list.GetChild(0).name);
	}

	[Fact]
	public void EventTabShowsOnlyWhileAnEventRunsAndAnEndedEventIsRefused()
	{
		TestKit.Boot();
		Album(1, 101, 1, 1);
		// The only seeding difference from the first test is this running event, and with it the
		// Event filter shows.
		Global.Instance._GameData._eventCollections.Add(5001, EventCollection(5001));

		GameObject popup = Show<PopupCollection>(PopupManager.PopupType.Collection).gameObject;
		popup.GetComponent<PopupCollection>().InitPopup(DesignCollection.eType.eEvent);

		Assert.True(Active(popup, "Filter/Event"));
		Assert.False(Active(popup, "NoEvent"));
		Assert.True(Active(popup, "List/ScrollView/WrapContent/5001/Root/EventPeriodLabel"));

		// The event ends while the popup is open: the claim is refused with 60089.
		Global.Instance._GameData._eventCollections.Clear();
		// The claim is pressed only after the event is removed, so the popup was built with the
		// event but the claim meets an empty _eventCollections.
		TestKit.Tap("GetRewardBtn");
		TestKit.Step(2);

		Assert.NotNull(Popup(PopupManager.PopupType.MsgBox));
	}

	[Fact]
	public void CollectionGetRewardShowsKnownItemsAndClosesOnAnUnknownId()
	{
		TestKit.Boot();

		PopupCollectionGetReward popup = Show<PopupCollectionGetReward>(PopupManager.PopupType.CollectionGetReward);
		// Opens by collection id from the table, with no album needed.
		popup.InitPopup(1001);
		// Item 99999 has no row and is skipped.
		Assert.Equal("First Friends", Text(popup.gameObject, "NameLabel"));
		Assert.Equal(2, popup.transform.Find("RewardList/Grid").childCount);

		// Event ids are looked up in _eventCollections, so 5001 resolves only once it is added
		// here.
		Global.Instance._GameData._eventCollections.Add(5001, EventCollection(5001));
		PopupCollectionGetReward eventPopup = Show<PopupCollectionGetReward>(PopupManager.PopupType.CollectionGetReward);
		eventPopup.InitPopup(5001);
		Assert.Equal("Winter Festival", Text(eventPopup.gameObject, "NameLabel"));

		// Id 4242 is in neither the table nor _eventCollections; two frames are allowed before
		// checking that the popup has closed itself.
		Show<PopupCollectionGetReward>(PopupManager.PopupType.CollectionGetReward).InitPopup(4242);
		TestKit.Step(2);
		Assert.Null(Popup(PopupManager.PopupType.CollectionGetReward));
	}

	/// <summary>
	/// Seeds inventory login event data: today is the current day number and claimed lists the days
	/// already taken.
	/// </summary>
	private static void LoginEvent(int id, int today, params byte[] claimed)
	{
		// The server lists the final reward (day 0) too, claimed or not.
		List<GetLoginEventOutPutData> rewards = new List<GetLoginEventOutPutData> { new GetLoginEventOutPutData() };
		foreach (byte day in claimed)
			rewards.Add(new GetLoginEventOutPutData { _day = day, _checkDayReward = true });
		// For today = 3 the start lies two days and one minute back, making now day 3; the extra
		// minute keeps now past the start instant rather than on it.
		DateTime start = DateTime.UtcNow.AddHours(9).AddDays(1 - today).AddMinutes(-1);
		Global.Instance.GetInventory().setLoginEventData(id, start, rewards);
	}

	[Fact]
	public void DailyLoginEventShowsTheDaysAndADayClaimShowsClaimedAfterClose()
	{
		TestKit.Boot();
		// Served answer with reward type 301 and value 200 for the day claim below.
		TestKit.Serve(("content/loginEvent/reward", "{\"_result\":0,\"_rewardType\":301,\"_rewardValue\":200}"));
		// Days 1 and 2 claimed, today is day 3.
		LoginEvent(1, 3, 1, 2);

		GameObject popup = Show<PopupDailyLoginEvent>(PopupManager.PopupType.DailyLoginEvent).gameObject;
		popup.GetComponent<PopupDailyLoginEvent>().InitPopup();

		Assert.Equal("Daily Login Event", Text(popup, "Labels/Title"));
		Assert.Equal("5", Text(popup, "FinalReward/Labels/CountLabel"));
		Transform grid = popup.transform.Find("RewardList/ScrollView/Grid");
		// Seven day rows: day 1 is claimed, day 3 is today and claimable, day 5 is still ahead and
		// locked.
		Assert.Equal(7, grid.childCount);
		Assert.True(Active(grid.gameObject, "Day1/CompleteMark"));
		Assert.True(Active(grid.gameObject, "Day3/GetRewardBtn"));
		Assert.True(Active(grid.gameObject, "Day5/Lock"));

		// Taps the day-3 button object itself rather than by name, so exactly that day is the one
		// pressed.
		UICamera.Tap(grid.Find("Day3/GetRewardBtn").gameObject);
		TestKit.Settle();

		// The claim is stored on the inventory entry for day 3 once the request has settled.
		Assert.True(Global.Instance.GetInventory().GetLoginEventReward(3)._checkDayReward);
		GameObject got = Popup(PopupManager.PopupType.DailyLoginEventGetReward);
		Assert.NotNull(got);
		// One reward in the answer gives one item in the reward popup's grid.
		Assert.Equal(1, got.transform.Find("RewardList/Grid").childCount);

		TestKit.Tap("Close");
		TestKit.Step(5);
		// The day row shows its claimed mark only after the reward popup is closed and frames have
		// run.
		Assert.True(Active(grid.gameObject, "Day3/CompleteMark"));
	}

	[Fact]
	public void FinalLoginRewardIsClaimedWithDayZeroAndStamped()
	{
		TestKit.Boot();
		TestKit.Serve(("content/loginEvent/reward", "{\"_result\":0,\"_rewardType\":303,\"_rewardValue\":10}"));
		// Days 1 to 5 claimed and today is day 6, which makes the final reward button claimable.
		LoginEvent(1, 6, 1, 2, 3, 4, 5);

		GameObject popup = Show<PopupDailyLoginEvent>(PopupManager.PopupType.DailyLoginEvent).gameObject;
		popup.GetComponent<PopupDailyLoginEvent>().InitPopup();
		Assert.True(Active(popup, "FinalReward/GetRewardBtn"));

		UICamera.Tap(popup.transform.Find("FinalReward/GetRewardBtn").gameObject);
		TestKit.Settle();
		// The final reward claim is recorded on the day-0 entry.
		Assert.True(Global.Instance.GetInventory().GetLoginEventReward(0)._checkDayReward);

		TestKit.Tap("Close");
		TestKit.Step(5);
		// After closing, all three flags of the final reward flip together: complete mark and
		// after-reward button on, claim button off.
		Assert.True(Active(popup, "FinalReward/CompleteMark"));
		Assert.True(Active(popup, "FinalReward/AfterRewardBtn"));
		Assert.False(Active(popup, "FinalReward/GetRewardBtn"));
	}

	[Fact]
	public void LoginDayClaimedFromTheEventPageIsReportedToItsView()
	{
		TestKit.Boot();
		// Seeds the same day-3 state as the login popup test, but no login popup is opened here.
		LoginEvent(1, 3, 1, 2);
		GameObject page = new GameObject("EventPage");
		// Event index 12 here must match the last argument of InitPopup below.
		page.AddComponent<CompEventLogin>()._eventIdx = 12;
		GameObject row = NGUITools.AddChild(page, ResManager.GetObject("Prefab/Object/", "Prefab_DailyLoginEventSet"));
		// The row is built from the day-3 reward data of login event 1 and tied to day 3.
		row.AddComponent<CompLoginEvent>().InitData(TableManager.Instance.GetLoginEvent(1)._rewardData[3], 3);

		// No PopupDailyLoginEvent is open: Close reports the day to the page with that event index.
		Show<PopupDailyLoginEventGetReward>(PopupManager.PopupType.DailyLoginEventGetReward).InitPopup(3, 301, 200, 12);
		TestKit.Tap("Close");

		// activeSelf reads only the object's own flag, so the check does not depend on the bare
		// page object's place in any hierarchy.
		Assert.True(row.transform.Find("CompleteMark").gameObject.activeSelf);
		Assert.False(row.transform.Find("GetRewardBtn").gameObject.activeSelf);
	}

	[Fact]
	public void DailyLoginEventWithAnUnknownEventCloses()
	{
		TestKit.Boot();
		// Event id 99 is not in the login event table and has no claimed days.
		LoginEvent(99, 1);

		Show<PopupDailyLoginEvent>(PopupManager.PopupType.DailyLoginEvent).InitPopup();
		// Twenty frames give the popup time to find the unknown id and close itself.
		TestKit.Step(20);

		Assert.Null(Popup(PopupManager.PopupType.DailyLoginEvent));
	}

	private static PopupGuildCreate GuildForm(string name, long gold)
	{
		// Gold is stored before the form opens.
		Global.Instance._GameData._gold = gold;
		PopupGuildCreate popup = Show<PopupGuildCreate>(PopupManager.PopupType.GuildCreate);
		popup.InitPopup();
		// Writes the name straight into the input's label, so no typing has to be simulated.
		popup.transform.Find("NameInput/Label").GetComponent<UILabel>().text = name;
		return popup;
	}

	[Fact]
	public void GuildCreateGoesThroughNationAndEmblemToTheRequest()
	{
		TestKit.Boot();
		// Served answer gives the new guild id 7001 and the gold left afterward.
		TestKit.Serve(("content/guild/create", "{\"_result\":0,\"_guildId\":7001,\"_gold\":400000}"));
		PopupGuildCreate form = GuildForm("Lions", 500000);

		// Expected cost is formatted with the current culture, the same N0 pattern the form's
		// label must use.
		Assert.Equal(string.Format("{0:N0}", 100000L), Text(form.gameObject, "OK/Cost"));
		TestKit.Tap("JoinCheck2");
		Assert.True(Active(form.gameObject, "JoinCheck2/Check"));

		// The nation step comes first: Nation opens the picker, 2 picks an entry and OK confirms
		// it, giving the Flag_Korea sprite.
		TestKit.Tap("Nation");
		TestKit.Tap("2");
		TestKit.Tap("OK");
		TestKit.Step(5);
		Assert.True(Active(form.gameObject, "Nation/NationFlag"));
		Assert.Equal("Flag_Korea", form.transform.Find("Nation/NationFlag").GetComponent<UISprite>().spriteName);

		// This OK, with a nation set, opens the emblem popup instead of sending the request;
		// choosing 3 and pressing OK then sends it.
		TestKit.Tap("OK");
		Assert.NotNull(Popup(PopupManager.PopupType.GuildAgitEmblemChange));
		TestKit.Tap("3");
		TestKit.Tap("OK");
		TestKit.Settle();
		TestKit.Step(5);

		// The guild id comes from the served answer and the name from the form; the player becomes
		// owner.
		Assert.Equal(7001, Global.Instance._GameData._guildId);
		Assert.Equal("Lions", Global.Instance._GameData._guildName);
		Assert.Equal(PopupGuildDetail.ePosition.owner, Global.Instance._GameData._agit._position);
		Assert.Null(Popup(PopupManager.PopupType.GuildAgitEmblemChange));
		Assert.Null(Popup(PopupManager.PopupType.GuildCreate));
	}

	/// <summary>
	/// Each case breaks one rule: an empty name, too little gold, a listed word, a one-letter name,
	/// a space and a hyphen.
	/// </summary>
	[Theory]
	[InlineData("", 500000L, 60402)]
	[InlineData("Lions", 10L, 53503)]
	[InlineData("badwordclub", 500000L, 60405)]
	[InlineData("L", 500000L, 60404)]
	[InlineData("Li ons", 500000L, 60405)]
	[InlineData("Li-ons", 500000L, 60405)]
	public void GuildCreateRefusesABadFormWithItsMessage(string name, long gold, int message)
	{
		TestKit.Boot();
		GuildForm(name, gold);

		TestKit.Tap("OK");
		TestKit.Step(2);

		// In every case OK stops before the emblem step.
		Assert.Null(Popup(PopupManager.PopupType.GuildAgitEmblemChange));
		// Name rules answer with a message box; an empty name and too little gold with a toast.
		if (Popup(PopupManager.PopupType.MsgBox) != null)
			Assert.Equal(TableManager.String(message), TestKit.Label("Label"));
		else
			Assert.Equal(TableManager.String(message), Toast());
	}

	/// <summary>
	/// Returns the text of the last label named Msg under InstanceMsg, or null when that root or
	/// label is missing, so a missing toast fails as a null mismatch.
	/// </summary>
	private static string Toast()
	{
		GameObject root = GameObject.Find("InstanceMsg");
		string text = null;
		foreach (UILabel label in root == null ? new UILabel[0] : root.GetComponentsInChildren<UILabel>())
		{
			if (label.gameObject.name == "Msg")
				text = label.text;
		}
		return text;
	}

	/// <summary>
	/// Two characters per battle: 101 with the given attack, and -201 with a fixed 2000 attack and
	/// 1000 heal; only boss and level vary between battles.
	/// </summary>
	private static GetGuildNewBossBattleRecordPramOutPutData Battle(int boss, int lv, int atk1)
	{
		return new GetGuildNewBossBattleRecordPramOutPutData { _char1 = 101, _char1Atk = atk1, _char1Dam = 500, _char1Heal = 0,
			_char2 = -201, _char2Atk = 2000, _char2Dam = 100, _char2Heal = 1000, _boss = boss, _lv = lv, _bossAtk = 600, _attackPoint = 9 };
	}

	[Fact]
	public void GuildBossDamageMeterPagesThroughTheBattles()
	{
		TestKit.Boot();
		PopupGuildBossBattleResultDamageMeter meter = Show<PopupGuildBossBattleResultDamageMeter>(PopupManager.PopupType.GuildBossBattleResultDamageMeter);
		meter.InitPopup(new List<GetGuildNewBossBattleRecordPramOutPutData> { Battle(901, 3, 4000), Battle(902, 4, 1000) });

		Transform grid = meter.transform.Find("LeftInfo/Grid");
		// Two rows are the two characters of the first battle, not the two battles.
		Assert.Equal(2, grid.childCount);
		// One scale for all bars: the knight's 4000 attack is the longest.
		Assert.Equal(1f, grid.Find("101/Slider1").GetComponent<UISlider>().value);
		// Heal 1000 on the shared scale of the top attack 4000 gives 1000 / 4000 = 0.25.
		Assert.Equal(0.25f, grid.Find("-201/Slider3").GetComponent<UISlider>().value);
		Assert.Equal("3", Text(meter.gameObject, "RightInfo/BossLv"));
		// The first battle is shown, so paging down is disabled.
		Assert.True(Active(meter.gameObject, "RightInfo/Condition/DownDisable"));

		TestKit.Tap("Up");
		Assert.Equal("4", Text(meter.gameObject, "RightInfo/BossLv"));
		// Paging up swaps the boss spine to the second battle's boss 902 and, at the last battle,
		// hides Up.
		Assert.Equal("Boss_902", meter.transform.Find("RightInfo/SpinePosition").GetComponentInChildren<ObjectSpine>()._spineData);
		Assert.False(Active(meter.gameObject, "RightInfo/Condition/Up"));

		PopupGuildBossBattleResultDamageMeter empty = Show<PopupGuildBossBattleResultDamageMeter>(PopupManager.PopupType.GuildBossBattleResultDamageMeter);
		// An empty list shows the NoBattle view.
		empty.InitPopup(new List<GetGuildNewBossBattleRecordPramOutPutData>());
		Assert.True(Active(empty.gameObject, "NoBattle"));
	}

	[Fact]
	public void GuildBossCurrentRewardShowsChancesAndOpensTheFormula()
	{
		TestKit.Boot();
		PopupGuildBossCurrentReward popup = Show<PopupGuildBossCurrentReward>(PopupManager.PopupType.GuildBossCurrentReward);
		popup.InitPopup(1, 4, 10, 100, 20000);

		// The last argument 20000 is the player's attack, shown with thousands separators.
		Assert.Equal("My attack 20,000", Text(popup.gameObject, "GuideRoot/MyPoint"));
		Transform groups = popup.transform.Find("GuideRoot/RankingRewardItem");
		Assert.Equal(3, groups.Find("GuildAchiveReward/ScrollView/Grid").childCount);
		// Seeds 30 and 90 share the odds; the locked item's 10 does not count.
		Assert.Equal("25.00%", LabelOfCard(groups, "GuildAchiveReward", 0));
		// The third card is the locked one and shows its requirement instead of a chance.
		Assert.Equal("Needs 50,000", LabelOfCard(groups, "GuildAchiveReward", 2));
		Assert.Equal("100.00%", LabelOfCard(groups, "MoreReward", 0));

		// The contribution group's info button opens the formula popup with the same numbers as
		// the current reward popup.
		UICamera.Tap(groups.Find("ContributionReward/InfoBtn").gameObject);
		GameObject info = Popup(PopupManager.PopupType.GuildBoss_CurrentRewardInfo);
		// 10 / 1 + (100 / 1) ^ 0.5 = 20
		Assert.Equal("Rage 10", Text(info, "Label1"));
		Assert.Equal("20 medals", Text(info, "Label2"));

		PopupGuildBoss_CurrentRewardInfo achieve = Show<PopupGuildBoss_CurrentRewardInfo>(PopupManager.PopupType.GuildBoss_CurrentRewardInfo);
		// Opened directly for the achieve group with arguments 1, 4, 10 and 100.
		achieve.InitPopup(PopupGuildBoss_CurrentRewardInfo.eType.GuildAchiveReward, 1, 4, 10, 100);
		// 4 ^ 1.5 + 2 = 10; 5 ^ 1.5 + 2 = 13.2 -> 14
		Assert.Equal("10 medals", Text(achieve.gameObject, "Label2"));
		Assert.Equal("14 medals", Text(achieve.gameObject, "Label4"));
	}

	/// <summary>
	/// Reads the static label of the card at the given index in a group's grid; an out-of-range
	/// index throws.
	/// </summary>
	private static string LabelOfCard(Transform groups, string group, int index)
	{
		Transform card = groups.Find(group + "/ScrollView/Grid").GetChild(index);
		return card.Find("On/BossRewardLabel/StaticLabel").GetComponent<UILabel>().text;
	}

	[Fact]
	public void GuildBossHistoryRankingKillAndRewardShowTheirData()
	{
		TestKit.Boot();
		// User id 7 marks which ranking row is the player's own.
		Global.Instance._GameData._userId = 7;

		PopupGuildBossHistory history = Show<PopupGuildBossHistory>(PopupManager.PopupType.GuildBossHistory);
		// Boss 901 shows as Dragon, and the rank-1 name comes from _rank1Name.
		history.InitPopup(new GetGuildNewBossRecordPramOutPutData { _schedule = 1, _bossId = 901, _lv = 5, _medal = 12, _rank1Name = "Ann", _rank1Atk = 900 });
		Assert.Equal("Dragon", Text(history.gameObject, "IsInfo/BossInfo/BossName"));
		Assert.Equal("Ann", Text(history.gameObject, "IsInfo/RankingInfo/Rank1/Name"));
		PopupGuildBossHistory none = Show<PopupGuildBossHistory>(PopupManager.PopupType.GuildBossHistory);
		// A record with no fields set shows the NoInfo view.
		none.InitPopup(new GetGuildNewBossRecordPramOutPutData());
		Assert.True(Active(none.gameObject, "NoInfo"));

		PopupGuildBossRanking ranking = Show<PopupGuildBossRanking>(PopupManager.PopupType.GuildBossRanking);
		ranking.InitPopup(new List<GetGuildNewBossRankingPramOutPutData> {
			new GetGuildNewBossRankingPramOutPutData { _rank = 2, _userId = 7, _userName = "Me", _titleId = 2, _attack = 500 },
			new GetGuildNewBossRankingPramOutPutData { _rank = 1, _userId = 8, _userName = "Ann", _titleId = 99, _attack = 900 } });
		// Rows are given rank 2 first, but the first grid child is named 1, so the popup orders
		// rows by rank.
		Assert.Equal("1", ranking.transform.Find("ScrollView/Grid").GetChild(0).name);
		Assert.Equal("2", Text(ranking.gameObject, "MyInfo/Rank"));
		// MyInfo takes the row whose _userId equals the player's id 7, with its title 2.
		Assert.Equal("Boss Slayer", Text(ranking.gameObject, "MyInfo/TitleName"));
		PopupGuildBossRanking noRanking = Show<PopupGuildBossRanking>(PopupManager.PopupType.GuildBossRanking);
		noRanking.InitPopup(new List<GetGuildNewBossRankingPramOutPutData>());
		Assert.True(Active(noRanking.gameObject, "NoRanking"));

		PopupGuildBossKillNew kill = Show<PopupGuildBossKillNew>(PopupManager.PopupType.GuildBossKillNew);
		// Boss 901 at level 5 and next boss 902 at level 1.
		kill.InitPopup(901, 5, 902, 1);
		Assert.Equal("Dragon", kill.transform.Find("MonsterCard").GetComponentInChildren<UILabel>().text);
		Assert.Equal("+5", Text(kill.transform.Find("MonsterCard").GetChild(0).gameObject, "On/Enchant"));
		Assert.Equal("Lich", kill.transform.Find("NextMonsterCard").GetComponentInChildren<UILabel>().text);

		GetGuildNewBossRewardParamOutput output = new GetGuildNewBossRewardParamOutput();
		output._info = new GuildNewBossRewardInfo { _lv = 5, _battleMemCnt = 8, _rage = 37, _sumRage = 120, _rank = 5 };
		output._lvRewards.Add(new GuildNewBossReward { _id = 301, _count = 10 });
		output._medalReward = 3;
		PopupGuildBossReward reward = Show<PopupGuildBossReward>(PopupManager.PopupType.GuildBossReward);
		reward.InitPopup(output);
		Assert.Equal("30", Text(reward.gameObject, "RageReward/Label"));
		Assert.Equal("-", Text(reward.gameObject, "DealReward/Label"));
		// One level reward entry gives one grid item.
		Assert.Equal(1, reward.transform.Find("MoreReward/ScrollView/Grid").childCount);
	}

	/// <summary>
	/// Makes the player a member of guild 7001, seeds an agit for agitGuild with one live facility
	/// in slot 1 (active three days ahead) and one inactive facility in slot 3 (limit passed a day
	/// ago), then loads the agit scene.
	/// </summary>
	private static GuildAgitScene Agit(long agitGuild, PopupGuildDetail.ePosition position, GuildAgitScene.EditorMode mode)
	{
		Global.Instance._GameData._guildId = 7001;
		AgitData agit = new AgitData { _guildId = agitGuild, _position = position };
		DateTime now = DateTime.UtcNow.AddHours(9);
		agit._facilities.Add(new AgitFacilityPramOutPutData { _idx = 80001, _guildId = agitGuild, _facilityId = 1, _slot = 1, _isActive = true, _timeActive = now.AddDays(3) });
		agit._facilities.Add(new AgitFacilityPramOutPutData { _idx = 80002, _guildId = agitGuild, _facilityId = 1, _slot = 3, _isActive = false, _timeLimit = now.AddDays(-1) });
		Global.Instance._GameData._agit = agit;
		// The static editor mode is set before the scene change, so the new scene starts in that
		// mode.
		GuildAgitScene._editorMode = mode;

		SceneDirector.ChangeScene("GuildAgit");
		TestKit.Step(2);
		// Returns null if the current scene is not a GuildAgitScene after the two frames.
		return SceneDirector.GetCurScene() as GuildAgitScene;
	}

	/// <summary>
	/// Searches the whole subtree including inactive objects and returns the first match, or null.
	/// </summary>
	private static GameObject Child(Transform root, string name)
	{
		foreach (Transform tr in root.GetComponentsInChildren<Transform>(true))
		{
			if (tr.name == name)
				return tr.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Unlike Text, a missing path yields null here, so tests can assert that a slot is gone.
	/// </summary>
	private static GameObject Slot(GuildAgitScene scene, string path)
	{
		Transform tr = scene._agitRoot.transform.Find("BackgroundRoot/Agit/FacilityPosition/" + path);
		return tr == null ? null : tr.gameObject;
	}

	[Fact]
	public void AgitOwnerFlipsAndMovesAFacilityInEditorMode()
	{
		TestKit.Boot();
		TestKit.Serve(("content/agit/facilityMove", "{\"_result\":0}"));
		// The agit belongs to the player's own guild 7001, and the player owns it.
		GuildAgitScene scene = Agit(7001, PopupGuildDetail.ePosition.owner, GuildAgitScene.EditorMode.On);
		Assert.NotNull(Slot(scene, "1/1"));
		Assert.NotNull(Slot(scene, "3/3"));

		UICamera.Tap(Slot(scene, "1/1"));
		Assert.True(Slot(scene, "1/1/Menu").activeSelf);
		UICamera.Tap(Child(Slot(scene, "1/1/Menu").transform, "flip_circle"));
		TestKit.Settle();
		// A flip sets the facility's direction to 1 and mirrors its icon horizontally.
		Assert.Equal(1, Global.Instance._GameData._agit.GetFacility(1)._direction);
		Assert.Equal(UISprite.Flip.Horizontally, Slot(scene, "1/1/Icon").GetComponent<UISprite>().flip);

		// Move mode is entered for slot 1 directly, then slot 2's select target is tapped.
		scene.SetSelectMode(GuildAgitScene.SelectMode.MoveSelect, 1);
		UICamera.Tap(Slot(scene, "2/PosSelect/Base/Select"));
		TestKit.Settle();
		// The facility with idx 80001 now sits in slot 2, and slot 1's object is gone.
		Assert.Equal(80001, Global.Instance._GameData._agit.GetFacility(2)._idx);
		Assert.NotNull(Slot(scene, "2/2"));
		Assert.Null(Slot(scene, "1/1"));
	}

	[Fact]
	public void AgitInfoFetchesDetailsAndAnExpiredFacilityIsDestroyedByTheOwner()
	{
		TestKit.Boot();
		// The facility read answers without data, and the destroy answer succeeds.
		TestKit.Serve(("content/agit/facilityGet", "{\"_result\":0}"), ("content/agit/facilityDestroy", "{\"_result\":0}"));
		GuildAgitScene scene = Agit(7001, PopupGuildDetail.ePosition.owner, GuildAgitScene.EditorMode.Off);

		UICamera.Tap(Slot(scene, "1/1"));
		TestKit.Settle();
		Assert.True(Active(Popup(PopupManager.PopupType.FacilityInfo), "Name"));
		// The info popup shows the name and hides the level.
		Assert.False(Active(Popup(PopupManager.PopupType.FacilityInfo), "Level"));

		UICamera.Tap(Slot(scene, "3/3"));
		TestKit.Settle();
		// Tapping the expired facility as owner destroys it, leaving idx 0 in slot 3 and no slot
		// object.
		Assert.Equal(0, Global.Instance._GameData._agit.GetFacility(3)._idx);
		Assert.Null(Slot(scene, "3/3"));
	}

	[Fact]
	public void AgitInfoLeavesALiveFacilityLiveOverRepeatedViews()
	{
		TestKit.Boot();
		// The served data puts both times in 2099, far ahead, so the facility stays live after
		// each read.
		TestKit.Serve(("content/agit/facilityGet", "{\"_result\":0,\"_data\":{\"_idx\":80001,\"_isActive\":true,"
			+ "\"_timeActive\":\"2099-12-31T00:00:00\",\"_timeLimit\":\"2099-12-31T00:00:00\"}}"));
		GuildAgitScene scene = Agit(7001, PopupGuildDetail.ePosition.owner, GuildAgitScene.EditorMode.Off);

		// Two rounds show that a repeated view neither expires nor removes the facility; CloseAll
		// clears the info popup between rounds.
		for (int i = 0; i < 2; i++)
		{
			UICamera.Tap(Slot(scene, "1/1"));
			TestKit.Settle();
			Assert.NotNull(Popup(PopupManager.PopupType.FacilityInfo));
			PopupManager.Instance.CloseAll();
		}
		// The year 2099 comes from the served data, so the read answer is stored on the facility.
		Assert.Equal(2099, Global.Instance._GameData._agit.GetFacility(1)._timeActive.Year);
		Assert.NotNull(Slot(scene, "1/1"));
	}

	[Fact]
	public void AgitRefusesMembersOnExpiredFacilitiesAndOtherGuilds()
	{
		TestKit.Boot();
		// A plain member with editor mode on.
		GuildAgitScene scene = Agit(7001, PopupGuildDetail.ePosition.member, GuildAgitScene.EditorMode.On);
		UICamera.Tap(Slot(scene, "3/3"));
		TestKit.Settle();
		Assert.Equal(TableManager.String(53733), Toast());
		// The expired facility keeps idx 80002, so a member's tap destroys nothing and opens no
		// menu.
		Assert.Equal(80002, Global.Instance._GameData._agit.GetFacility(3)._idx);
		Assert.False(Slot(scene, "3/3/Menu").activeSelf);

		// A second scene load without a new Boot: the agit now belongs to guild 9999, not the
		// player's 7001.
		scene = Agit(9999, PopupGuildDetail.ePosition.owner, GuildAgitScene.EditorMode.On);
		UICamera.Tap(Slot(scene, "1/1"));
		TestKit.Settle();
		Assert.Equal(TableManager.String(53736), Toast());
		Assert.False(Slot(scene, "1/1/Menu").activeSelf);
		// Another guild's agit gives a toast and opens neither the menu nor the info popup.
		Assert.Null(Popup(PopupManager.PopupType.FacilityInfo));
	}
}

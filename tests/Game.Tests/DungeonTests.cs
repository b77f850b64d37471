// Dungeon popups: the dungeon list, the monster filter and the remodel.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	// The starting player's dungeons, as the login brings them: a Goblin Cave (extend 1) with a tired Slime and a
	// keeper, an Old Mine under attack, an Iron Fortress.
	static void Own(long remodelStones = 10, long tickets = 0)
	{
		// Boot resets first. The connect reply is then served and requested, and Settle runs it so
		// the inventory holds these dungeons before any popup opens. The parameters become the
		// counts of items 3001 and 3002, which the remodel tests use as stones and tickets.
		TestKit.Boot();
		// Dungeon 1 holds monster 9001 and keeper 9101 with reserves 60 of 100. Dungeon 2 carries
		// the event. Dungeon 3 has neither extend nor reserves fields.
		TestKit.Serve(("content/account/connect", "{\"_result\":0,\"_userId\":1001," +
			"\"_dungeonList\":[{\"_idx\":1,\"_dungeonId\":1001,\"_extend\":1,\"_monSlot1\":9001,\"_charSlot1\":9101,\"_reservesRemain\":60,\"_reservesLimit\":100}," +
			"{\"_idx\":2,\"_dungeonId\":1002,\"_reservesLimit\":150},{\"_idx\":3,\"_dungeonId\":2001}],\"_maxDungeonCount\":5," +
			"\"_dungeonEventList\":[{\"_dungeonIdx\":2,\"_type\":1,\"_remainTime\":7200}]," +
			"\"_dungeonMonsterList\":[{\"_idx\":9001,\"_designId\":4101,\"_condition\":2},{\"_idx\":9002,\"_designId\":202,\"_level\":12,\"_condition\":1}]," +
			"\"_dungeonCharacterList\":[{\"_idx\":9101,\"_designId\":4201,\"_produce\":4}]," +
			"\"_itemList\":[{\"_designId\":3001,\"_count\":" + remodelStones + "},{\"_designId\":3002,\"_count\":" + tickets + "}]}"));
		// Settle follows so the served reply is processed before the tests read the inventory.
		WebConnector.Instance.Add<WWWConnect>().Req();
		TestKit.Settle();
	}

	static PopupDungeonManage ShowManage()
	{
		// InitPopup fills the list, and one frame step follows before any row is read.
		PopupDungeonManage popup = PopupManager.Instance.Show<PopupDungeonManage>(PopupManager.PopupType.DungeonManage, Define.PopupAnimation.Open);
		popup.InitPopup();
		TestKit.Step();
		return popup;
	}

	static Transform Row(string idx)
	{
		// Rows are named by the dungeon's _idx, so Row("2") is the Old Mine entry, not the second
		// child by position.
		return PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonManage).transform.Find("ScrollView/Grid/" + idx);
	}

	static PopupDungeonRemodel ShowRemodel(long dungeonIdx)
	{
		PopupDungeonRemodel popup = PopupManager.Instance.Show<PopupDungeonRemodel>(PopupManager.PopupType.DungeonRemodel, Define.PopupAnimation.Open);
		// Here the argument is an owned dungeon's _idx. The book-mode test passes a type id such
		// as 1002 to the same InitPopup.
		popup.InitPopup(dungeonIdx);
		TestKit.Step(2);
		return popup;
	}

	// The texts of the toasts on screen.
	static List<string> Toasts()
	{
		List<string> texts = new List<string>();
		// GetComponentsInChildren without its flag skips inactive objects, so only toasts still
		// shown are counted.
		foreach (UILabel label in GameObject.Find("InstanceMsg").GetComponentsInChildren<UILabel>())
			texts.Add(label.text);
		return texts;
	}

	static bool ManagePanel(string name)
	{
		// Reads activeSelf of one panel, not whether its parents are active.
		return PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonManage).transform.Find(name).gameObject.activeSelf;
	}

	static PopupDungeonMonsterFilter.FilterInfo Saved()
	{
		// The filter stored in game data. The filter popup writes it only on OK.
		return Global.Instance._GameData._dungeonMonsterFilter;
	}

	[Fact]
	public void Manage_ListsDungeonsAndOpensEachDungeonsPopup()
	{
		Own();
		ShowManage();

		// Three owned dungeons against _maxDungeonCount 5.
		Assert.Equal("Dungeons 3/5", TestKit.Label("MaxDungeonCount"));
		Assert.Equal("Goblin Cave", Row("1").Find("Name").GetComponent<UILabel>().text);
		Assert.Equal("12", Row("1").Find("Size").GetComponent<UILabel>().text);
		Assert.Equal("1/3", Row("1").Find("Extend").GetComponent<UILabel>().text);
		// Style 6 plus the Slime's 4 visitors at 75% (tired): 9 of size 12.
		Assert.Equal("9/12 Busy", Row("1").Find("Demand").GetComponent<UILabel>().text);
		Assert.Equal("Tired", TestKit.Label("Monster1/Condition"));
		Assert.True(Row("1").Find("Sellect").gameObject.activeSelf);
		Assert.True(Row("2").Find("Attacked").gameObject.activeSelf);
		Assert.True(Row("1").Find("New2").gameObject.activeSelf);     // 10 stones remodel it into an Old Mine
		Assert.True(Row("2").Find("WarningIcon").gameObject.activeSelf);
		Assert.Equal("No extend", Row("3").Find("Extend").GetComponent<UILabel>().text);

		// ChangeButton switches the demand column to reserves. Dungeon 1's 60 of limit 100 reads
		// as 60%, and dungeon 3, sent without reserves, shows the no-reserves text.
		TestKit.Tap("ChangeButton");
		Assert.Equal("Reserves 60%", Row("1").Find("Demand").GetComponent<UILabel>().text);
		Assert.Equal("No reserves", Row("3").Find("Demand").GetComponent<UILabel>().text);

		// A dungeon under attack shows the event panel and opens the event popup.
		TestKit.Tap("2");
		Assert.True(ManagePanel("Attacked"));
		Assert.Equal("Attacked! 1 h left", TestKit.Label("Attacked/TimeLabel"));
		Assert.False(ManagePanel("DungeonInfo"));
		TestKit.Tap("MoveDungeon");
		Assert.Equal("Old Mine", TestKit.Label("Name"));
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonEvent_Attacked));
		TestKit.Tap("Close");

		// Dungeon 3 is of type 2001. MoveDungeon closes the manage list and opens DungeonFortress
		// rather than PopupDungeon.
		TestKit.Tap("3");
		TestKit.Tap("MoveDungeon");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonManage));
		Assert.Equal("Iron Fortress", TestKit.Label("Name"));
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonFortress));

		// Closing the dungeon goes back to the list; a normal dungeon opens PopupDungeon.
		TestKit.Tap("Close");
		// After the list returns, MoveDungeon opens Goblin Cave, so the selection is back on the
		// first row.
		TestKit.Step();
		TestKit.Tap("MoveDungeon");
		Assert.Equal("Goblin Cave", TestKit.Label("Name"));
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.Dungeon));
	}

	[Fact]
	public void Manage_MonsterAndKeeperCardsOpenTheirPopups()
	{
		Own();
		ShowManage();

		// The monster card opens DungeonMonster for the selected dungeon, whose name it shows.
		TestKit.Tap("MonsterCard1");
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonMonster));
		Assert.Equal("Goblin Cave", TestKit.Label("Name"));
		TestKit.Tap("Close");

		TestKit.Tap("CharacterCard");
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonCharacter));
	}

	[Fact]
	public void Manage_OnExpeditionHidesEventsAndMarkers()
	{
		Own();
		// The flag is set before ShowManage so that InitPopup reads it while building the rows.
		Global.Instance._GameData._expeditionInfo._isExpedition = true;
		ShowManage();

		Assert.False(Row("2").Find("Attacked").gameObject.activeSelf);
		Assert.False(Row("1").Find("New2").gameObject.activeSelf);
		Assert.True(Row("2").Find("Demand").gameObject.activeSelf);

		TestKit.Tap("2");
		Assert.False(ManagePanel("Attacked"));
		Assert.True(ManagePanel("DungeonInfo"));
	}

	[Fact]
	public void Manage_WithoutDungeonsShowsNoDungeon()
	{
		// No connect reply is served here, so the inventory has no dungeons and the count is 0 of
		// 0 in red markup.
		TestKit.Boot();
		ShowManage();
		Assert.True(ManagePanel("NoDungeon"));
		Assert.False(ManagePanel("DungeonInfo"));
		Assert.Equal("[ff0000]Dungeons 0/0[-]", TestKit.Label("MaxDungeonCount"));
	}

	static void TapIn(string path)
	{
		// Looks the path up under the filter popup only, so names such as Filter1 or Button3
		// cannot resolve to another popup.
		GameObject popup = PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonMonsterFilter);
		UICamera.Tap(popup.transform.Find(path).gameObject);
	}

	static void Type(string input, string text)
	{
		// Sets UIInput.value directly. No submit or other event is fired, and the filter reads the
		// text on OK.
		TestKit.Find(input).GetComponent<UIInput>().value = text;
	}

	static void OpenFilterFromMonsters()
	{
		Own();
		// Opens the monster list for dungeon 1. Its Filter button then opens the filter popup on
		// top, and OK on the filter refreshes this list.
		PopupManager.Instance.Show<PopupDungeonMonster>(PopupManager.PopupType.DungeonMonster, Define.PopupAnimation.Open)
			.InitPopup(Global.Instance.GetInventory().GetDungeon(1));
		TestKit.Tap("Filter");
	}

	[Fact]
	public void Filter_OkKeepsTheEditsAndRefreshesTheMonsterList()
	{
		OpenFilterFromMonsters();
		// The saved grade starts at 255, with all eight bits set.
		Assert.Equal(255, Saved()._grade);
		PopupManager.Instance.GetPopupScript<PopupDungeonMonsterFilter>(PopupManager.PopupType.DungeonMonsterFilter).InitPopup();   // again, on the same popup

		TapIn("GradeOption/Filter1/Button1");         // all off
		TapIn("GradeOption/Filter1/Button3");
		TapIn("AttributeOption/Filter1/Button2");     // one off: "all" goes too
		Type("MinimumLV", "10");
		Type("MaximumLV", "30");
		TestKit.Tap("2");                              // adventurer 2 off
		Assert.Equal("bigbt01-gray", TestKit.Find("2").GetComponent<UISprite>().spriteName);
		Assert.Equal(255, Saved()._grade);              // nothing saved before OK

		TestKit.Tap("OK");

		PopupDungeonMonsterFilter.FilterInfo f = Saved();
		// Button1 is the all switch, so clearing it leaves 0, and Button3 alone gives 4 (bit 2).
		// On the same pattern, the attribute value 0x3C keeps bits 2 to 5: Button2's bit and the
		// all bit are gone.
		Assert.Equal(4, f._grade);
		Assert.Equal(0x3C, f._attr);
		Assert.True(f._lvEnable);
		Assert.Equal(10, f._lvMin);
		Assert.Equal(30, f._lvMax);
		// Holds the adventurers still switched on, in order, after 2 was tapped off.
		Assert.Equal(new List<int> { 1, 3 }, f._adventurers);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonMonsterFilter));
	}

	static Transform MonsterGrid()
	{
		return PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonMonster).transform.Find("ScrollView/Grid");
	}

	[Fact]
	public void Monsters_ListOnlyWhatTheFilterLetsThrough()
	{
		// The login's monsters: the Slime (grade 1, level 0) and the Goblin (grade 2, level 12).
		OpenFilterFromMonsters();
		// The default filter lets both login monsters through. Grid children are named by monster
		// _idx.
		Assert.Equal(2, MonsterGrid().childCount);

		TapIn("GradeOption/Filter1/Button3");          // grade 2 off
		TestKit.Tap("OK");
		Assert.Null(MonsterGrid().Find("9002"));
		Assert.Equal("Slime", MonsterGrid().Find("9001/On/Name").GetComponent<UILabel>().text);

		// Every grade again, level 10 and up (the empty maximum leaves it open).
		TestKit.Tap("Filter");
		TapIn("GradeOption/Filter1/Button3");
		Type("MinimumLV", "10");
		TestKit.Tap("OK");
		// A minimum of 10 drops the Slime at level 0 and keeps the Goblin at level 12.
		Assert.Null(MonsterGrid().Find("9001"));
		Assert.Equal("Goblin", MonsterGrid().Find("9002/On/Name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Filter_RangesAreKeptAsTypedEmptyIsZeroAndNoDiscards()
	{
		OpenFilterFromMonsters();

		// Out of order is kept as typed.
		Type("MinimumLV", "50");
		Type("MaximumLV", "10");
		TestKit.Tap("OK");
		Assert.Equal(50, Saved()._lvMin);
		Assert.Equal(10, Saved()._lvMax);

		// Emptied or not a number: 0, the range stays on.
		TestKit.Tap("Filter");
		Type("MinimumLV", "");
		Type("MinimumEnchant", "abc");
		TestKit.Tap("OK");
		Assert.Equal(0, Saved()._lvMin);
		Assert.True(Saved()._lvEnable);
		// Typing does not switch a range on. The enchant range was never toggled, so it stays off
		// whatever text it holds.
		Assert.False(Saved()._enchantEnable);

		// Switching the range off zeroes it on OK; No keeps the saved filter.
		TestKit.Tap("Filter");
		TestKit.Tap("LV");
		TestKit.Tap("No");
		Assert.True(Saved()._lvEnable);
		TestKit.Tap("Filter");
		TestKit.Tap("LV");
		TestKit.Tap("OK");
		Assert.False(Saved()._lvEnable);
		// The maximum was 10 before. Switching the range off saves 0.
		Assert.Equal(0, Saved()._lvMax);
	}

	[Fact]
	public void Remodel_ChangeSendsTheRequestAndShowsTheNewDungeon()
	{
		Own();
		// The reply turns dungeon 1 into type 1002 and leaves 5 of item 3001.
		TestKit.Serve(("content/dungeon/changeDungeon",
			"{\"_result\":0,\"_dungeon\":{\"_idx\":1,\"_dungeonId\":1002,\"_extend\":1},\"_itemList\":[{\"_designId\":3001,\"_count\":5}]}"));
		// Opens the dungeon on its State tab. Remodel opens the remodel popup over it, and two
		// steps let it fill.
		PopupManager.Instance.Show<PopupDungeon>(PopupManager.PopupType.Dungeon, Define.PopupAnimation.Open).InitPopup(1, false, PopupDungeon.Tab.State);
		TestKit.Tap("Remodel");
		TestKit.Step(2);

		Assert.Equal("Goblin Cave", TestKit.Label("SelectRoot/Infomation/Name"));   // the owned type first
		Assert.Equal("12/16", TestKit.Label("SelectRoot/Graph/Size/Gauge/Value"));   // at the owned extend 1
		TestKit.Tap("1002");
		Assert.Equal("Old Mine", TestKit.Label("SelectRoot/Infomation/Name"));
		Assert.Equal("14/26", TestKit.Label("SelectRoot/Graph/Size/Gauge/Value"));   // another type from 0
		// Reads owned over needed: 10 stones owned, 5 needed. The served count of 5 matches 10
		// minus 5.
		Assert.Equal("10/5", TestKit.Label("CheckConsume/Item1/Label"));
		// Without the 3btns group, only the stone path is offered for this type.
		Assert.Null(TestKit.Find("3btns"));

		TestKit.Tap("Change");
		TestKit.Settle();

		Assert.Equal(1002, Global.Instance.GetInventory().GetDungeon(1)._dungeonId);
		Assert.Equal(5, Global.Instance.GetInventory().GetItemCount(3001));
		Transform grid = PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonRemodel).transform.Find("DungeonList/ScrollView/Grid");
		// The Current marker moves to the new type's row once the reply is applied.
		Assert.True(grid.Find("1002/Current").gameObject.activeSelf);
		Assert.Equal("Old Mine", PopupManager.Instance.GetPopup(PopupManager.PopupType.Dungeon).transform.Find("Name").GetComponent<UILabel>().text);
	}

	[Fact]
	public void Remodel_LeavesTheManageRowSelectedWithTheNewTypesInfo()
	{
		Own();
		TestKit.Serve(("content/dungeon/changeDungeon",
			"{\"_result\":0,\"_dungeon\":{\"_idx\":2,\"_dungeonId\":1001,\"_charSlot1\":9101},\"_itemList\":[]}"));
		PopupDungeonManage manage = ShowManage();
		TestKit.Tap("2");
		Transform slot2 = manage.transform.Find("DungeonInfo/CharacterInfo/Production/Slot2");
		// Before the remodel, the level-up marker on the first production slot is off.
		Assert.False(slot2.GetChild(0).Find("On/DungeonLevelUp").gameObject.activeSelf);

		ShowRemodel(2);
		TestKit.Tap("1001");
		TestKit.Tap("Change");
		TestKit.Settle();

		// The remodelled row, not the first, with the Goblin Cave's production: its resource 3 needs a level-up.
		Assert.True(Row("2").Find("Sellect").gameObject.activeSelf);
		Assert.False(Row("1").Find("Sellect").gameObject.activeSelf);
		Assert.True(slot2.GetChild(0).Find("On/DungeonLevelUp").gameObject.activeSelf);
	}

	[Fact]
	public void Remodel_RefusesWhatTheRulesForbid()
	{
		// Two stones and no tickets. No reply is served, so none of the refusals below can reach
		// the server.
		Own(remodelStones: 2, tickets: 0);
		ShowRemodel(1);

		TestKit.Tap("1001");
		TestKit.Tap("Change");
		// Type 1001 is the dungeon's current type, so Change is refused with a toast.
		Assert.Contains("The dungeon is already of that type.", Toasts());

		TestKit.Tap("1002");
		TestKit.Tap("Change");
		Assert.Equal(TableManager.String(53503), TestKit.Label("Label"));
		TestKit.Tap("Yes");

		// Honor and industry unmet.
		TestKit.Tap("1003");
		// The red markup shows 0 of the 2 conditions met.
		Assert.Equal("[FF0000]" + TableManager.String(50306) + " (0/2)[-]", TestKit.Label("ConditionCount"));
		TestKit.Tap("Change");
		Assert.Contains("The remodel conditions are not met.", Toasts());

		// The ticket path, without a ticket.
		TestKit.Tap("1004");
		Assert.NotNull(TestKit.Find("3btns"));
		// The owned ticket count of 0 is shown in red against the 1 needed.
		Assert.Equal("[ff0000]0[-]/1", TestKit.Label("3btns/ItemUse/Price/Label"));
		TestKit.Tap("ItemUse");
		Assert.Contains("Not enough remodel tickets.", Toasts());

		// None of the attempts changed the dungeon.
		Assert.Equal(1001, Global.Instance.GetInventory().GetDungeon(1)._dungeonId);
	}

	[Fact]
	public void Remodel_ItemUseSendsTheTicketRequest()
	{
		// No stones and one ticket. The reply takes item 3002 to 0 and the dungeon to type 1004.
		Own(remodelStones: 0, tickets: 1);
		TestKit.Serve(("content/dungeon/changeDungeonUseItem",
			"{\"_result\":0,\"_dungeon\":{\"_idx\":1,\"_dungeonId\":1004,\"_extend\":1},\"_itemList\":[{\"_designId\":3002,\"_count\":0}]}"));
		ShowRemodel(1);
		TestKit.Tap("1004");
		TestKit.Tap("ItemUse");
		TestKit.Settle();

		Assert.Equal(1004, Global.Instance.GetInventory().GetDungeon(1)._dungeonId);
		Assert.Equal(0, Global.Instance.GetInventory().GetItemCount(3002));
	}

	[Fact]
	public void Remodel_BookModeIsReadOnlyAndOpensTheBookPopups()
	{
		TestKit.Boot();
		// Without Own there is no inventory. Passing the type id 1002 opens the read-only book
		// view, which has Back but no Change.
		PopupManager.Instance.Show<PopupDungeonRemodel>(PopupManager.PopupType.DungeonRemodel, Define.PopupAnimation.Open).InitPopup(1002);
		TestKit.Step(2);

		Assert.Equal("Old Mine", TestKit.Label("SelectRoot/Infomation/Name"));
		Assert.NotNull(TestKit.Find("Back"));
		Assert.Null(TestKit.Find("Change"));
		Assert.Null(TestKit.Find("LevelUpInfo"));

		TestKit.Tap("FindInfo");
		// The worlds where the type is found are joined by newlines.
		Assert.Equal("Green Plains\nAsh Mountains", TestKit.Label("WorldList"));
		TestKit.Tap("Close");

		TestKit.Tap("1003");                           // found in no world
		Assert.Null(TestKit.Find("FindInfo"));
		TestKit.Tap("Back");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DungeonRemodel));

		// The owned view offers the level-up table.
		Own();
		ShowRemodel(1);
		TestKit.Tap("LevelUpInfo");
		// The first row of the level-up table for the owned dungeon.
		Assert.StartsWith("Lv0 : 10 / 5 / 2 / 1", TestKit.Label("LevelList"));
	}
}

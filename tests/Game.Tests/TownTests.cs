/*
 * Tests of the town scene, driven by tapping objects by name and stepping frames through TestKit
 * against canned server replies. Every test starts with Enter, which serves the same five-facility
 * town plus that test's own replies, sets player money and town state, loads the facilities and
 * opens the Town scene. Assertions read UI labels, object activity, popups and the inventory held
 * in Global.Instance. Some state outlives a scene change and is checked as such, namely the static
 * TownScene._editorMode and PopupTownStatInfo._shortageFacilityList.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TownTests
{
	/// <summary>
	/// Facilities sit in slots 1, 2, 3, 5 and 6, so slot 4 shows an empty base and slot 7 nothing.
	/// Slot 1 has profit 500 and _isUpdate, slot 3 has _direction 1, and only slot 5 has _period
	/// and _isEnable, which the alchemy test later removes.
	/// </summary>
	private const string TOWN = "{\"_result\":0,\"_listData\":["
		+ "{\"_idx\":101,\"_slot\":1,\"_facilityId\":1,\"_level\":2,\"_profit\":500,\"_isUpdate\":true},"
		+ "{\"_idx\":102,\"_slot\":2,\"_facilityId\":2,\"_level\":1,\"_profit\":3},"
		+ "{\"_idx\":103,\"_slot\":3,\"_facilityId\":3,\"_level\":1,\"_direction\":1},"
		+ "{\"_idx\":104,\"_slot\":5,\"_facilityId\":5,\"_level\":1,\"_profit\":2,\"_period\":1,\"_isEnable\":true},"
		+ "{\"_idx\":105,\"_slot\":6,\"_facilityId\":4,\"_level\":1}]}";
	/// <summary>
	/// Reply for calls whose success needs no returned data, such as move, rotate and rename.
	/// </summary>
	private const string OK = "{\"_result\":0}";

	// A login-like state (player data, town state, the town's facilities through WWWGetTown), then the town.
	private static TownScene Enter(params (string path, string json)[] replies)
	{
		TestKit.Boot();
		// The getTown reply comes first and the test's replies are appended, so every test starts
		// from the same town.
		List<(string, string)> all = new List<(string, string)> { ("content/world/getTown", TOWN) };
		all.AddRange(replies);
		TestKit.Serve(all.ToArray());

		GameData data = Global.Instance._GameData;
		// These numbers feed assertions below: cash 300 plus eventCash 20 shows as "320", gold
		// 150000 is the base for the 147500, 150500 and 130000 results, and honorPoint 120 passes
		// the extend check while 50 does not.
		data._userId = 7; data._gold = 150000; data._cash = 300; data._eventCash = 20; data._honorPoint = 120;
		Global.Instance.GetInventory().SetTownState(new TownStatePramOutPutData { _townId = 1, _townName = "" });
		// The request is settled before the scene change, so the inventory already holds the
		// facilities when the Town scene builds its slots.
		WebConnector.Instance.Add<WWWGetTown>().Req();
		TestKit.Settle();

		SceneDirector.ChangeScene("Town");
		TestKit.Step(2);
		return (TownScene)SceneDirector.GetCurScene();
	}

	private static Transform Slot(TownScene scene, int slot)
	{
		// Each slot holds a card named after its slot number, an "Empty" base, or no children at
		// all.
		return scene._townRoot.transform.Find("BackgroundRoot/Town/FacilityPosition/" + slot);
	}

	private static List<string> Msgs()
	{
		List<string> list = new List<string>();
		// Only labels named "Msg" are collected, and duplicates are kept so a test can count
		// repeats of one message.
		foreach (UILabel label in InstanceMsg.Instance.GetComponentsInChildren<UILabel>())
			if (label.gameObject.name == "Msg")
				list.Add(label.text);
		return list;
	}

	private static bool Open(PopupManager.PopupType type)
	{
		// A popup counts as open while the manager still returns it.
		return PopupManager.Instance.GetPopup(type) != null;
	}

	private static void TapCard(int slot)
	{
		// Cards are tapped by their slot-number name, then given two steps so the card's popup or
		// menu can appear.
		TestKit.Tap(slot.ToString());
		TestKit.Step(2);
	}

	private static void EditorOn()
	{
		// Tapping "Off" switches editor mode on; the re-entry test then finds "On".
		TestKit.Tap("Off");
		TestKit.Step();
	}

	[Fact]
	public void TownShowsItsNameMoneyCardsBasesAndCyclingWarnings()
	{
		TownScene scene = Enter();

		Assert.Equal("Village", TestKit.Label("UI/TownTopInfo/TownName/Label"));
		// Formatting with N0 keeps the expected text in the same culture as the game's display.
		Assert.Equal(string.Format("{0:N0}", 150000), TestKit.Label("UI/Money/Count"));
		Assert.Equal("320", TestKit.Label("UI/Cash/Count"));

		Transform pub = Slot(scene, 1).Find("1");
		Assert.Equal("Lv.2 Pub", pub.Find("Name").GetComponent<UILabel>().text);
		Assert.True(pub.Find("Reward").gameObject.activeSelf);
		Assert.True(pub.Find("New").gameObject.activeSelf);
		// Only slot 5 gets a reward icon even though its profit is 2, while slot 6, with no profit
		// set, shows NoVisitor.
		Assert.Equal(1, Slot(scene, 5).Find("5/Reward/IconPosition").childCount);
		Assert.True(Slot(scene, 6).Find("6/NoVisitor").gameObject.activeSelf);
		Assert.False(Slot(scene, 3).Find("3/Reward").gameObject.activeSelf);
		// _direction 1 flips the icon horizontally; the pub, with no direction, is not flipped.
		Assert.Equal(UISprite.Flip.Horizontally, Slot(scene, 3).Find("3/Icon").GetComponent<UISprite>().flip);
		Assert.Equal(UISprite.Flip.Nothing, pub.Find("Icon").GetComponent<UISprite>().flip);
		Assert.Equal("TownThemaAtlas_Spring", scene._townRoot.transform.Find("BackgroundRoot/Town/Tiles/Ground").GetComponent<UISprite>().atlas.name);
		Assert.NotNull(Slot(scene, 4).Find("Empty"));
		Assert.Equal(0, Slot(scene, 7).childCount);
		Assert.True(scene._townRoot.transform.Find("BackgroundRoot/Town/Extend/LV2").gameObject.activeSelf);
		Assert.True(TestKit.Find("Thema") != null);

		Assert.Equal("Shop is lacking.", TestKit.Label("UI/Warning/Label"));
		// The warning label cycles, so after 100 steps it shows a different shortage.
		TestKit.Step(100);
		Assert.Equal("Housing is badly lacking!", TestKit.Label("UI/Warning/Label"));
	}

	[Fact]
	public void EmptyBaseOpensTheShopAndTheChosenFacilityIsBuiltThere()
	{
		// Items with _designId 1 set gold to the given count, so gold goes from 150000 to 147500.
		TownScene scene = Enter(("content/Town/buildFacility", "{\"_result\":0,\"_data\":{\"_idx\":106,\"_slot\":4,\"_facilityId\":7,\"_level\":1},\"_itemList\":[{\"_designId\":1,\"_count\":147500}]}"));

		TestKit.Tap("Select");
		TestKit.Step();
		Assert.True(Open(PopupManager.PopupType.FacilityShop));
		TestKit.Tap("7");
		TestKit.Settle();

		Assert.False(Open(PopupManager.PopupType.FacilityShop));
		Assert.Equal("Lv.1 Shop", Slot(scene, 4).Find("4/Name").GetComponent<UILabel>().text);
		Assert.Equal(string.Format("{0:N0}", 147500), TestKit.Label("UI/Money/Count"));
		// Building facility 7, shown as "Shop", clears the shortage behind the first warning of
		// the opening test.
		Assert.False(PopupTownStatInfo._shortageFacilityList.ContainsKey("Shop"));
	}

	[Fact]
	public void BuildButtonStartsBuildSelectAndTheTappedSlotIsBuilt()
	{
		TownScene scene = Enter(("content/Town/buildFacility", "{\"_result\":0,\"_data\":{\"_idx\":106,\"_slot\":4,\"_facilityId\":7,\"_level\":1}}"));

		TestKit.Tap("Build");
		TestKit.Step();
		TestKit.Tap("7");
		TestKit.Step(2);
		Assert.Equal(TownScene.SelectMode.BuildSelect, scene.GetSelectMode());
		Assert.Equal("Choose where to build.", TestKit.Label("UI/BuildMessage/Label"));
		// Position markers are placed only on free slots, so occupied slot 1 has none while slot 4
		// does.
		Assert.Null(Slot(scene, 1).Find("PosSelect"));

		UICamera.Tap(Slot(scene, 4).Find("PosSelect/Base/Select").gameObject);
		TestKit.Settle();

		Assert.Equal(TownScene.SelectMode.None, scene.GetSelectMode());
		Assert.Equal(7, Global.Instance.GetInventory().GetTownFacility(4)._facilityId);
		Assert.NotNull(Slot(scene, 4).Find("4"));
	}

	[Fact]
	public void CardTapOpensThePopupOfItsTypeWhenEditorModeIsOff()
	{
		TownScene scene = Enter();
		// A workshop is added in slot 4 so the cases cover six card types, each tapped and closed
		// in turn.
		Global.Instance.GetInventory().SetTown(new GetTownPramOutPutData { _idx = 106, _slot = 4, _facilityId = 6, _level = 1 });
		scene.UpdateFacilityList();
		(int slot, PopupManager.PopupType type, string name)[] cases = {
			(1, PopupManager.PopupType.Pub, "Pub"), (2, PopupManager.PopupType.Facility, "Farm"), (4, PopupManager.PopupType.Facility2, "Workshop"),
			(3, PopupManager.PopupType.FacilityInfo, "House"), (5, PopupManager.PopupType.Alchemy, "Alchemy Lab"),
			(6, PopupManager.PopupType.FacilityInfo_Special, "Statue") };
		foreach (var c in cases)
		{
			TapCard(c.slot);
			Assert.True(Open(c.type));
			Assert.Equal(c.name, TestKit.Label("Name"));
			TestKit.Tap("Close");
			TestKit.Step();
		}
	}

	[Fact]
	public void AlchemyLabShowsNotWorkingOnlyWhileNoWorkRuns()
	{
		TownScene scene = Enter();
		Assert.False(Slot(scene, 5).Find("5/NotWorking").gameObject.activeSelf);
		TapCard(5);
		Assert.False(PopupManager.Instance.GetPopup(PopupManager.PopupType.Alchemy).transform.Find("NotWorking").gameObject.activeSelf);
		TestKit.Tap("Close");

		// Replacing slot 5 with an entry lacking _period and _isEnable turns NotWorking on, both
		// on the card and in the popup.
		Global.Instance.GetInventory().SetTown(new GetTownPramOutPutData { _idx = 104, _slot = 5, _facilityId = 5, _level = 1 });
		scene.UpdateFacilityList();
		Assert.True(Slot(scene, 5).Find("5/NotWorking").gameObject.activeSelf);
		TapCard(5);
		Assert.True(PopupManager.Instance.GetPopup(PopupManager.PopupType.Alchemy).transform.Find("NotWorking").gameObject.activeSelf);
	}

	[Fact]
	public void EditorMenuInfoMoveAndFlip()
	{
		TownScene scene = Enter(("content/Town/facilityMove", OK), ("content/Town/facilityRotate", OK));
		EditorOn();

		TapCard(3);
		// With editor mode on, a card tap opens its menu of info, move, flip and theme buttons
		// instead of a popup.
		Assert.True(Slot(scene, 3).Find("3/Menu").gameObject.activeSelf);
		TestKit.Tap("info_circle");
		TestKit.Step(2);
		Assert.True(Open(PopupManager.PopupType.FacilityInfo));
		Assert.Equal("Lv.1", TestKit.Label("Level"));
		TestKit.Tap("Close");
		TestKit.Step();

		TapCard(3);
		TestKit.Tap("move_circle");
		TestKit.Step(2);
		Assert.Equal(TownScene.SelectMode.MoveSelect, scene.GetSelectMode());
		UICamera.Tap(Slot(scene, 4).Find("PosSelect/Base/Select").gameObject);
		TestKit.Settle();
		// Moving takes facility 3 to slot 4 and leaves slot 3 with idx 0 and an empty base.
		Assert.Equal(3, Global.Instance.GetInventory().GetTownFacility(4)._facilityId);
		Assert.Equal(0, Global.Instance.GetInventory().GetTownFacility(3)._idx);
		Assert.NotNull(Slot(scene, 3).Find("Empty"));
		Assert.NotNull(Slot(scene, 4).Find("4"));

		TapCard(2);
		TestKit.Tap("flip_circle");
		TestKit.Settle();
		// Flip sets slot 2's unset direction to 1 and mirrors its icon.
		Assert.Equal(1, Global.Instance.GetInventory().GetTownFacility(2)._direction);
		Assert.Equal(UISprite.Flip.Horizontally, Slot(scene, 2).Find("2/Icon").GetComponent<UISprite>().flip);
	}

	[Fact]
	public void RewardIsCollectedUnlessTheInventoryIsFull()
	{
		TownScene scene = Enter(("content/Town/profitFacility", "{\"_result\":0,\"_itemList\":[{\"_designId\":1,\"_count\":150500}]}"));

		// An item limit of 0 makes collection refuse with a message and leaves the profit at 500.
		Global.Instance._GameData._itemMaxCount = 0;
		TestKit.Tap("Reward");
		TestKit.Settle();
		Assert.Contains("The inventory is full.", Msgs());
		Assert.Equal(500, Global.Instance.GetInventory().GetTownFacility(1)._profit);

		Global.Instance._GameData._itemMaxCount = 200;
		TestKit.Tap("Reward");
		TestKit.Settle();
		TestKit.Step(3);
		// 150500 is the starting 150000 plus slot 1's profit of 500, after which the profit and
		// its Reward marker are cleared.
		Assert.Equal(150500, Global.Instance._GameData._gold);
		Assert.Equal(0, Global.Instance.GetInventory().GetTownFacility(1)._profit);
		Assert.False(Slot(scene, 1).Find("1/Reward").gameObject.activeSelf);
	}

	[Fact]
	public void DuringAnExpeditionTownButtonsGiveMessage60485()
	{
		Enter();
		// With the expedition flag set, the card, Infomation and Build taps each give the same
		// message and open no popup, hence a count of 3.
		Global.Instance._GameData._expeditionInfo._isExpedition = true;
		Global.Instance._GameData._expeditionInfo._townState = Global.Instance.GetInventory().GetTownState(true);

		TapCard(2);
		TestKit.Tap("Infomation");
		TestKit.Tap("Build");
		TestKit.Step();
		Assert.Equal(3, Msgs().FindAll(x => x == "Not available during an expedition.").Count);
		Assert.Equal(0, TestKit.PopupCount());
	}

	[Fact]
	public void GoodTownNameIsCutToEightAndSent()
	{
		Enter(("content/Town/changeTownName", OK));
		TestKit.Tap("NameChage");
		// "Maplewood1" has ten characters and is cut to eight, "Maplewoo", both on the label and
		// in the stored town state.
		InstanceInput.Instance.GetInput().value = "Maplewood1";
		InstanceInput.Instance.GetInput().Submit();
		TestKit.Settle();

		Assert.Equal("Maplewoo", TestKit.Label("UI/TownTopInfo/TownName/Label"));
		Assert.Equal("Maplewoo", Global.Instance.GetInventory().GetTownState(true)._townName);
	}

	[Fact]
	public void BadTownNamesGiveTheirMessages()
	{
		Enter();
		TestKit.Tap("NameChage");
		// A name with a space is refused, and "Yes" dismisses the message before the next try.
		InstanceInput.Instance.GetInput().value = "Ma ple";
		InstanceInput.Instance.GetInput().Submit();
		TestKit.Step();
		Assert.Equal("That name can't be used.", TestKit.Label("Label"));
		TestKit.Tap("Yes");
		TestKit.Step();

		TestKit.Tap("NameChage");
		InstanceInput.Instance.GetInput().value = "idiot99";
		InstanceInput.Instance.GetInput().Submit();
		TestKit.Step();
		Assert.Equal(TableManager.String(60405), TestKit.Label("Label"));
		// Neither refused name reaches the town state, which keeps the empty name set by Enter.
		Assert.Equal("", Global.Instance.GetInventory().GetTownState(true)._townName);
	}

	[Fact]
	public void MenuButtonsOpenTheirPopups()
	{
		Enter();
		(string button, PopupManager.PopupType type)[] cases = {
			("Infomation", PopupManager.PopupType.TownStatInfo), ("Character", PopupManager.PopupType.TownCharacter),
			("Extend", PopupManager.PopupType.TownLevelUp), ("Thema", PopupManager.PopupType.ShopTownThema),
			("Ranking", PopupManager.PopupType.IncomeRanking) };
		foreach (var c in cases)
		{
			TestKit.Tap(c.button);
			TestKit.Step();
			Assert.True(Open(c.type));
			TestKit.Tap("Close");
			TestKit.Step();
		}

		// With _townId 3, Extend opens no level-up popup and gives a message instead.
		Global.Instance.GetInventory().GetTownState(true)._townId = 3;
		TestKit.Tap("Extend");
		TestKit.Step();
		Assert.False(Open(PopupManager.PopupType.TownLevelUp));
		Assert.Contains("This is already the largest town.", Msgs());
	}

	[Fact]
	public void EditorModeSurvivesReentrySelectionIsCancelledAndCloseGoesToWorld()
	{
		Enter();
		EditorOn();
		// The scene is entered again to show that the static editor mode keeps its value.
		SceneDirector.ChangeScene("Town");
		TestKit.Step();
		TownScene scene = (TownScene)SceneDirector.GetCurScene();
		Assert.Equal(TownScene.EditorMode.On, TownScene._editorMode);
		Assert.NotNull(TestKit.Find("On"));

		TapCard(3);
		TestKit.Tap("move_circle");
		TestKit.Step(2);
		Assert.Equal(TownScene.SelectMode.MoveSelect, scene.GetSelectMode());
		// A menu button pressed during move selection cancels the selection, removes the markers
		// and does not open its own popup.
		TestKit.Tap("Infomation");
		TestKit.Step(2);
		Assert.Equal(TownScene.SelectMode.None, scene.GetSelectMode());
		Assert.Null(Slot(scene, 4).Find("PosSelect"));
		Assert.False(Open(PopupManager.PopupType.TownStatInfo));

		TapCard(3);
		TestKit.Tap("move_circle");
		TestKit.Step(2);
		// The first back press only cancels the selection; the second leaves for the world scene,
		// which needs up to 30 steps.
		UnityEngine.Player.PressBack();
		TestKit.Step();
		Assert.Equal(TownScene.SelectMode.None, scene.GetSelectMode());
		Assert.IsType<TownScene>(SceneDirector.GetCurScene());
		UnityEngine.Player.PressBack();
		TestKit.Step(30);
		Assert.IsType<WorldScene>(SceneDirector.GetCurScene());
	}

	[Fact]
	public void ExtendAbleNeedsHonorIndustryAndTheItems()
	{
		TownScene scene = Enter();
		Assert.False(TownScene.ExtendAble());   // 2 wheat missing
		// Two of item 4001 supply the missing items, which also turns on the New mark on the
		// Extend button.
		Global.Instance.GetInventory().changeItemListData(new List<Item> { new Item { _designId = 4001, _count = 2 } });
		Assert.True(TownScene.ExtendAble());
		scene.UpdateExtendAble();
		Assert.True(scene._townRoot.transform.Find("UI/TownMenus/Extend/New").gameObject.activeSelf);

		// Each condition is broken alone and then restored: honor 50, gold 99999, and last slot 2
		// replaced by an entry with no facility.
		Global.Instance._GameData._honorPoint = 50;
		Assert.False(TownScene.ExtendAble());
		Global.Instance._GameData._honorPoint = 120;
		Global.Instance._GameData._gold = 99999;
		Assert.False(TownScene.ExtendAble());
		Global.Instance._GameData._gold = 150000;
		Global.Instance.GetInventory().SetTown(new GetTownPramOutPutData { _slot = 2 });
		Assert.False(TownScene.ExtendAble());
	}

	// Themes.
	private static void OpenPubThemes()
	{
		// The theme list is reached only from the pub card's editor menu, so editor mode is
		// switched on first.
		EditorOn();
		TapCard(1);
		TestKit.Tap("change_thema");
		TestKit.Step();
	}

	[Fact]
	public void FacilityThemeListShowsOwnershipAndSelection()
	{
		Enter();
		OpenPubThemes();
		Assert.True(Open(PopupManager.PopupType.ShopFacilityThema));
		// Theme 101 is in use; theme 102 is locked and costs 20,000.
		Assert.True(TestKit.Find("101").transform.Find("State/Use").gameObject.activeSelf);
		Transform winter = TestKit.Find("102").transform;
		Assert.True(winter.Find("Lock").gameObject.activeSelf);
		Assert.Equal(string.Format("{0:N0}", 20000), winter.Find("State/Cost/Label").GetComponent<UILabel>().text);

		// Selecting an unowned theme offers Purchase, and selecting the theme in use shows NowUse.
		TestKit.Tap("102");
		Assert.True(winter.Find("Select").gameObject.activeSelf);
		Assert.NotNull(TestKit.Find("Purchase"));
		TestKit.Tap("101");
		Assert.NotNull(TestKit.Find("NowUse"));
	}

	[Fact]
	public void OwnedFacilityThemeIsAppliedWithChange()
	{
		TownScene scene = Enter(("content/Town/changeFacilityThema", "{\"_result\":0,\"_data\":{\"_idx\":101,\"_slot\":1,\"_facilityId\":1,\"_level\":2,\"_facilityThema\":102}}"));
		// Owning theme 102 in advance lets Change apply it with no purchase.
		Global.Instance.GetInventory().SetFacilityThema(new GetFacilityThemaOutPutData { _facilityThemaId = 102 });
		OpenPubThemes();
		TestKit.Tap("102");
		TestKit.Tap("Change");
		TestKit.Settle();

		Assert.False(Open(PopupManager.PopupType.ShopFacilityThema));
		Assert.Equal("facility_pub_winter", Slot(scene, 1).Find("1/Icon").GetComponent<UISprite>().spriteName);
		Assert.Contains("The theme has been changed.", Msgs());
	}

	[Fact]
	public void FacilityThemePurchasePaysAndOwnsOrRefuses()
	{
		// The reply sets gold to 130000, which is 150000 minus the 20,000 cost shown in the list.
		Enter(("content/Town/buyFacilityThema", "{\"_result\":0,\"_data\":{\"_facilityThemaId\":102,\"_facilityId\":1},\"_itemList\":[{\"_designId\":1,\"_count\":130000}]}"));
		OpenPubThemes();

		// Buying theme 103 ends in a message box; the two closes dismiss it and the confirmation.
		TestKit.Tap("103");
		TestKit.Tap("Purchase");
		TestKit.Step();
		TestKit.Tap("Buy");
		TestKit.Step();
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.MsgBox));
		TestKit.Tap("Close");
		TestKit.Tap("Close");
		TestKit.Step();

		TestKit.Tap("102");
		TestKit.Tap("Purchase");
		TestKit.Step();
		Assert.Equal("Buy the Winter theme?", TestKit.Label("LongDesc"));
		// With 100 gold against the 20,000 cost, Buy is refused and theme 102 stays unowned.
		Global.Instance._GameData._gold = 100;
		TestKit.Tap("Buy");
		TestKit.Step();
		Assert.Contains("Not enough to buy it.", Msgs());
		Assert.False(Global.Instance.GetInventory().CheckFacilityThema(102, 1));

		Global.Instance._GameData._gold = 150000;
		TestKit.Tap("Buy");
		TestKit.Settle();
		Assert.True(Global.Instance.GetInventory().CheckFacilityThema(102, 1));
		Assert.Equal(130000, Global.Instance._GameData._gold);
		Assert.Contains("Purchased.", Msgs());
		Assert.False(Open(PopupManager.PopupType.ShopFacilityThemaConfirm));
		// After purchase, the lock is gone and the list offers Change in place of Purchase.
		Assert.False(TestKit.Find("102").transform.Find("Lock").gameObject.activeSelf);
		Assert.NotNull(TestKit.Find("Change"));
	}

	[Fact]
	public void TownThemeIsBoughtThenAppliedToTheTown()
	{
		// The buy reply sets cash to 200 through an item with _designId 2, and the change reply
		// sets the town's theme to 2.
		TownScene scene = Enter(
			("content/Town/buyTownThema", "{\"_result\":0,\"_data\":{\"_townThemaId\":2},\"_itemList\":[{\"_designId\":2,\"_count\":200}]}"),
			("content/Town/changeTownThema", "{\"_result\":0,\"_data\":{\"_townId\":1,\"_townThemaId\":2}}"));

		TestKit.Tap("Thema");
		TestKit.Step();
		Assert.True(TestKit.Find("2").transform.Find("Lock").gameObject.activeSelf);
		TestKit.Tap("2");
		TestKit.Tap("Purchase");
		TestKit.Step();
		Assert.True(Open(PopupManager.PopupType.ShopTownThemaConfirm));
		TestKit.Tap("Buy");
		TestKit.Settle();
		Assert.Equal(200, Global.Instance._GameData._cash);
		Assert.True(Global.Instance.GetInventory().CheckTownThema(2));

		TestKit.Tap("2");
		TestKit.Tap("Change");
		TestKit.Settle();
		Assert.Equal(2, Global.Instance.GetInventory().GetTownState(true)._townThemaId);
		Transform town = scene._townRoot.transform.Find("BackgroundRoot/Town");
		// The applied theme swaps the ground atlas and adds one effect under the town.
		Assert.Equal("TownThemaAtlas_Winter", town.Find("Tiles/Ground").GetComponent<UISprite>().atlas.name);
		Assert.Equal(1, town.Find("effect").childCount);
		Assert.NotNull(TestKit.Find("NowUse"));
	}
}

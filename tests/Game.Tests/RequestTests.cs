// Each request against the game server stand-in through the real WebConnector.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks each web request end to end: TestKit serves canned JSON replies per path, Send queues a
/// request on WebConnector and steps frames until the connector is idle, and the assertions then
/// read Inventory, GameData, UnionManager, scene managers or popup labels. Tests share the
/// singletons, so each one starts with TestKit.Boot, and Serve replaces every earlier reply. A few
/// tests call Req with an argument and Settle themselves, because Send only calls the argument-less
/// Req. Logged captures console output so the tests can check the request JSON that is logged,
/// logged error lines and message texts.
/// </summary>
public class RequestTests
{
	// Replies are written with ' for " to keep them readable.
	private static (string, string) R(string path, string json)
	{
		// Every ' becomes ", so an apostrophe meant as text inside a reply would turn into a quote
		// as well.
		return (path, json.Replace('\'', '"'));
	}

	/// <summary>
	/// set runs before Req so the input it fills is what gets sent. Settle returns only once the
	/// connector has nothing queued or out, so the reply has already been applied when the request
	/// comes back to be inspected.
	/// </summary>
	private static T Send<T>(Action<T> set = null) where T : WWWData, new()
	{
		T req = WebConnector.Instance.Add<T>();
		if (set != null)
			set(req);
		req.Req();
		TestKit.Settle();
		return req;
	}

	// Everything written to the console (Log.Normal, Log.Error) while run runs.
	private static string Logged(Action run)
	{
		// Both streams go to one writer, so normal and error lines are counted together.
		TextWriter oldOut = Console.Out;
		TextWriter oldErr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try
		{
			run();
		}
		finally
		{
			// Restored in finally, so a failing assertion inside run still leaves later output on
			// the real console.
			Console.SetOut(oldOut);
			Console.SetError(oldErr);
		}
		return log.ToString();
	}

	private static int Count(string text, string part)
	{
		int count = 0;
		// Each search starts after the end of the last match, so matches never overlap: "aaaa"
		// holds "aa" twice, not three times.
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length))
			count++;
		return count;
	}

	[Fact]
	public void StateRequests_KeepTheReplyWhereTheGameReadsIt()
	{
		TestKit.Boot();
		TestKit.Serve(
			R("content/world/getTown", "{'_result':0,'_listData':[{'_idx':101,'_slot':1,'_facilityId':3,'_level':2}]}"),
			R("content/account/getTutorial", "{'_result':0,'_tutorialData':[1,2]}"),
			R("content/scenario/getScenario", "{'_result':0,'_scenarioList':[5,6]}"),
			R("content/account/getShopBuyCount", "{'_result':0,'_dataList':[{'_shopId':7,'_count':2,'_limitTimeDouble':86400000}]}"),
			R("content/account/getShopBuyCountForStep", "{'_result':0,'_dataList':[{'_shopId':8,'_count':3,'_buyTimeDouble':86400000}]}"),
			R("content/item/getShopBanner", "{'_result':0,'_listData':[{'_idx':1,'_orderNumber':3},{'_idx':2,'_orderNumber':1},{'_idx':3,'_orderNumber':2}]}"),
			R("content/title/getTitle", "{'_result':0,'_titleId':2}"),
			R("content/suppressor/getSuppressor", "{'_result':0,'_suppressorDataList':[{'_idx':4,'_worldId':1,'_stabilityLevel':3}]}"),
			R("content/item/GetTID", "{'_result':0,'_list':[{'_TID':'T-1','_TIDidx':11}]}"),
			R("content/account/getUser", "{'_result':0,'_OtherUserId':4321}"));
		Inventory inventory = Global.Instance.GetInventory();
		// Tutorial 1 is already held, so the expected [1, 2] shows the reply leaves no duplicate.
		inventory.AddTutorial(1);

		Send<WWWGetTown>();
		Send<WWWGetTutorial>();
		Send<WWWGetScenario>();
		Send<WWWGetShopBuyCount>();
		Send<WWWGetShopBuyCountForStep>();
		Send<WWWGetShopBanner>();
		Send<WWWGetTitle>();
		Send<WWWGetSuppressor>();
		WWWGetTID tid = Send<WWWGetTID>();
		WWWGetUser user = Send<WWWGetUser>(r => r._inputParam._userName = "Other");

		Assert.Equal(3, inventory.GetTownFacility(1)._facilityId);
		Assert.Equal(2, inventory.GetTownFacility(1)._level);
		Assert.Equal(new List<int> { 1, 2 }, inventory._tutorialList);
		Assert.Equal(new List<int> { 5, 6 }, inventory._scenarioList);
		Assert.Equal(2, inventory.GetShopBuyCount(7)._count);
		// _limitTimeDouble is read as milliseconds since 1970-01-01: 86400000 ms is 24 hours,
		// which gives 1970-01-02.
		Assert.Equal(new DateTime(1970, 1, 2), inventory.GetShopBuyCount(7)._limitTime);
		Assert.Equal(3, inventory.GetShopBuyCountForStep(8)._count);
		Assert.Equal(new DateTime(1970, 1, 2), inventory.GetShopBuyCountForStep(8)._buyTime);
		// Banners come back ordered by _orderNumber: idx 2 has 1, idx 3 has 2 and idx 1 has 3, so
		// the order is 2, 3, 1.
		Assert.Equal(new[] { 2, 3, 1 }, Global.Instance._GameData._shopBannerList.Select(b => b._idx));
		Assert.Equal(2, Global.Instance._GameData._titleId);
		Assert.Equal(3, inventory._suppressorList.Single()._stabilityLevel);
		// The TID and the other user id are only checked on the request's own output.
		Assert.Equal("T-1", tid._outputParam._list.Single()._TID);
		Assert.Equal(4321, user._outputParam._OtherUserId);
	}

	[Fact]
	public void CampTicket_KeepsTheRemainingSeconds_AndRedrawsTheWorldTopAndTheOpenShop()
	{
		TestKit.Boot();
		// The end time is 90 seconds past UTC+9 now. The 80–90 range leaves up to ten seconds for
		// the request and Settle.
		TestKit.Serve(R("content/camp/getTicketCamp", "{'_result':0,'_endTimeDouble':" + (long)Util.gettimeof64bit(DateTime.UtcNow.AddHours(9).AddSeconds(90)) + "}"));
		SceneDirector.ChangeScene("World");
		PopupShop shop = PopupManager.Instance.Show<PopupShop>(PopupManager.PopupType.Shop);
		shop.ChangeTab(PopupShop.Tab.TabCash);
		// A label marked "stale" shows whether the open cash tab was drawn again after the reply.
		shop.GetComponentsInChildren<UILabel>().First(l => l.name == "Name").text = "stale";
		// Gold is set only locally, so the 777 in the world top can only come from a redraw out of
		// GameData.
		Global.Instance._GameData._gold = 777;

		Send<WWWGetTicketWorldCamp>();

		Assert.InRange(Global.Instance.GetInventory()._campTicketRemainSec, 80, 90);
		Assert.Equal("777", TestKit.Label("GlobalTop/Gold/Count"));
		Assert.DoesNotContain(shop.GetComponentsInChildren<UILabel>(), l => l.text == "stale");
	}

	[Fact]
	public void Storage_LoadsPagesPerTab_TellsTheOpenMailPopup_AndKeepsItAfterTooFrequentReplies()
	{
		TestKit.Boot();
		// The first page holds idx 1–20 of type 0 (normal) and idx 21–23 of type 1 (auction),
		// against counts of 40 normal and 5 auction.
		StringBuilder first = new StringBuilder("{'_result':0,'_type':2,'_normalStorageCount':40,'_auctionStorageCount':5,'_normalStorageLastIdx':40,'_listData':[");
		for (int i = 1; i <= 23; i++)
			first.Append((i > 1 ? "," : "") + "{'_idx':" + i + ",'_type':" + (i <= 20 ? 0 : 1) + "}");
		TestKit.Serve(R("content/Storage/getStorage", first + "]}"));

		WWWGetStorage all = Send<WWWGetStorage>();

		Inventory inventory = Global.Instance.GetInventory();
		Assert.Equal(23, inventory._storageList.Count);
		Assert.Equal(1, Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eNormal]);
		Assert.Equal(1, Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eAuction]);
		// With these counts, the expected flags are false for normal and true for auction.
		Assert.False(PopupMail.isLastCount_NotEnough_Normal);
		Assert.True(PopupMail.isLastCount_NotEnough_Auction);
		Assert.Equal(40, inventory._normalStorageCount);

		// The next auction page is asked against the same inquiry time and appended.
		PopupMail mail = PopupManager.Instance.Show<PopupMail>(PopupManager.PopupType.Mail);
		// UpdateInfo on the auction tab, then _isWaitStorage is set so the test can see the reply
		// clear it.
		mail._curTab = PopupMail.eTab.eAuction;
		mail.UpdateInfo();
		mail._isWaitStorage = true;
		TestKit.Serve(R("content/Storage/getStorage", "{'_result':0,'_type':1,'_normalStorageCount':40,'_auctionStorageCount':5,'_listData':[{'_idx':24,'_type':1},{'_idx':25,'_type':1}]}"));
		WWWGetStorage page = WebConnector.Instance.Add<WWWGetStorage>();
		page.Req(PopupMail.eTab.eAuction);
		TestKit.Settle();

		// The paged request must reuse the first load's inquiry time, or the server could page a
		// different snapshot.
		Assert.Equal(all._inputParam._inquiryTimeDouble, page._inputParam._inquiryTimeDouble);
		Assert.Equal(25, inventory._storageList.Count);
		Assert.Equal(2, Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eAuction]);
		Assert.Equal(1, Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eNormal]);
		Assert.False(mail._isWaitStorage);
		// The mail popup's Count label shows the auction count of 5.
		Assert.Equal("5", TestKit.Label("Count"));

		// STATE_TIME_INTERVAL_ABNORMAL_*: logged at normal level, nothing changes.
		TestKit.Serve(
			R("content/Storage/getStorage", "{'_result':" + (int)WWWData.STATE.STATE_TIME_INTERVAL_ABNORMAL_STORAGE + ",'_listData':[{'_idx':26,'_type':0}]}"),
			R("content/Storage/getStorageCount", "{'_result':" + (int)WWWData.STATE.STATE_TIME_INTERVAL_ABNORMAL_STORAGE_COUNT + ",'_normalStorageCount':1}"));
		// Both replies carry a too-frequent result code: the storage page with a new entry, and
		// the count with 1. Neither may change the list, the page number or the counts.
		string log = Logged(() =>
		{
			WWWGetStorage again = WebConnector.Instance.Add<WWWGetStorage>();
			again.Req(PopupMail.eTab.eNormal);
			TestKit.Settle();
			Send<WWWGetStorageCount>();
		});
		Assert.Equal(2, Count(log, "response content error - STATE_TIME_INTERVAL_ABNORMAL"));
		Assert.Equal(25, inventory._storageList.Count);
		Assert.Equal(1, Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eNormal]);
		Assert.Equal(40, inventory._normalStorageCount);

		// A normal count reply right after still updates, so the earlier replies left nothing
		// blocked.
		TestKit.Serve(R("content/Storage/getStorageCount", "{'_result':0,'_normalStorageCount':41,'_auctionStorageCount':6,'_masterStorageCount':1,'_normalStorageLastIdx':70,'_auctionStorageLastIdx':71,'_masterStorageLastIdx':72}"));
		Send<WWWGetStorageCount>();
		Assert.Equal(41, inventory._normalStorageCount);
		Assert.Equal(72, inventory._masterStorageLastIdx);
	}

	[Fact]
	public void OtherWorld_TileTradeCenterAndTestTile_KeepCityGuardPostAndTiles()
	{
		TestKit.Boot();
		TestKit.Serve(
			R("content/otherworld/GetTile", "{'_result':0,'_cityInfo':{'_idx':40,'_worldId':3,'_cityId':4,'_isNew':true},'_guardpost':{'_idx':9,'_worldId':3,'_cityId':4},"
				+ "'_list':[{'_idx':1,'_worldId':3,'_cityId':4,'_state':1},{'_idx':2,'_worldId':3,'_cityId':4,'_state':1}]}"),
			R("content/otherworld/getTradeCenter", "{'_result':0,'_tradeCenterData':{'_idx':6,'_remainTradeCount':2,'_remainTradeUpdateTimeDouble':86400000}}"),
			R("test/testTile", "{'_result':0,'_guardpostList':[{'_idx':10}],'_list':[{'_idx':2,'_worldId':3,'_cityId':4,'_state':3},{'_idx':5,'_worldId':3,'_cityId':4,'_state':1}]}"));
		GameData gameData = Global.Instance._GameData;
		// The tile request takes its city idx from GameData, which is checked as 40 below.
		gameData._otherWorldID = 3;
		gameData._otherWorldCityID = 4;
		gameData._otherWorldCityIdx = 40;

		WWWGetTile tile = Send<WWWGetTile>();
		WWWGetTradeCenter trade = Send<WWWGetTradeCenter>(r => r._inputParam._tradeCenterIdx = 6);

		Inventory inventory = Global.Instance.GetInventory();
		Assert.Equal(40, tile._inputParam._cityIdx);
		// The reply's _isNew flag ends up on GameData, while the stored city info keeps false.
		Assert.True(gameData._otherWorldIsNew);
		Assert.False(inventory._cityInfoList.Single()._isNew);
		Assert.Equal(9, inventory._guardPostList.Single()._idx);
		Assert.Equal(2, inventory._otherWorldTileList.Count);
		Assert.Equal(1, UnionManager.Instance._guardPostCount);
		Assert.Equal(new DateTime(1970, 1, 2), trade._outputParam._tradeCenterData._remainTradeUpdateTime);

		// In the other world the manager sees which tiles changed.
		SceneDirector.ChangeScene("OtherWorld");
		OtherWorldManager manager = (SceneDirector.GetCurScene() as OtherWorldScene).GetOtherWorldManager();
		Send<WWWTestTile>();

		// The test reply adds guard post 10, replaces tile 2 (state 3) and adds tile 5, so the
		// lists hold two guard posts and three tiles. The manager records tiles 2 and 5 as
		// changed.
		Assert.Equal(2, inventory._guardPostList.Count);
		Assert.Equal(3, inventory._otherWorldTileList.Count);
		Assert.Equal(new List<long> { 2, 5 }, manager._changedTileList);
	}

	[Fact]
	public void Unions_FirstLoadAsksForAll_UpdatesStateAndProgress_TestUnionReplaces()
	{
		TestKit.Boot();
		// The first-load flag and the list are cleared, so the next getUnion counts as the first.
		UnionManager.Instance._callGetUnion = false;
		UnionManager.Instance._unionList.Clear();
		TestKit.Serve(
			R("content/union/getUnion", "{'_result':0,'_listData':[{'_unionId':1,'_isEstablished':true},{'_unionId':2,'_curValue':3}]}"),
			R("test/testUnion", "{'_result':0,'_listData':[{'_unionId':2,'_curValue':5,'_isEstablished':true}]}"));

		string log = Logged(() => Send<WWWGetUnion>(r => r._inputParam._unionId = 7));

		// Although 7 was set, the logged input shows _unionId 0: the first load asks for all
		// unions and then sets _callGetUnion.
		Assert.Contains("\"_unionId\":0", log);
		Assert.True(UnionManager.Instance._callGetUnion);
		Assert.Single(UnionManager.Instance._establishedList);
		// Only union 1 is established, so the establish progress is 1.
		Assert.Equal(1, UnionManager.Instance._progressCount[DesignUnion.Condition.Establish_UnionCount]);

		// Once the first load is done, the requested id is sent as given.
		WWWGetUnion second = Send<WWWGetUnion>(r => r._inputParam._unionId = 2);
		Assert.Equal(2, second._inputParam._unionId);

		// The test reply replaces union 2 in place (curValue 5, now established) rather than
		// adding a third entry.
		Send<WWWTestUnion>(r => r._inputParam._targetId = 2);
		Assert.Equal(2, UnionManager.Instance._unionList.Count);
		Assert.Equal(5, UnionManager.Instance._unionList.Find(x => x._unionId == 2)._curValue);
		Assert.Equal(2, UnionManager.Instance.GetEstablishedUnionList().Count);
	}

	[Fact]
	public void TitleChange_KeepsTheServersTitle_AndRedrawsPopupAndWorldTop()
	{
		TestKit.Boot();
		TestKit.Serve(R("content/title/titleChange", "{'_result':0,'_titleId':2}"));
		SceneDirector.ChangeScene("World");
		// The popup starts with an empty title name, so the later label proves a redraw.
		PopupManager.Instance.Show<PopupTitleNameSetting>(PopupManager.PopupType.TitleNameSetting).UpdateInfo();
		Assert.Equal(string.Empty, TestKit.Label("TitleName"));

		// Title 1 is asked for but the server answers 2; the game keeps the server's value.
		string log = Logged(() => Send<WWWTitleChange>(r => r._inputParam._titleId = 1));

		Assert.Equal(2, Global.Instance._GameData._titleId);
		Assert.Contains("InstanceMsg " + TableManager.String(50352), log);
		Assert.Equal(TableManager.String(107102), TestKit.Label("TitleName"));
		Assert.Equal(TableManager.String(107102), TestKit.Label("Title/Label"));
	}

	[Fact]
	public void Rumor_KeepsTheSchedule_AndOnlyOpenShowsThePopup()
	{
		TestKit.Boot();
		TestKit.Serve(R("content/World/getRumor", "{'_result':0,'_rumorScheduleId':1,'_strRumorOpenDate':'2026-12-01 10:00:00'}"));

		// A plain Req stores the schedule and the parsed open date but opens no popup.
		Send<WWWGetRumor>();
		Assert.Equal(1, Global.Instance._GameData._curRumor._rumorSchedule._index);
		Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), Global.Instance._GameData._curRumor._RecvDate);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Rumor));

		WWWGetRumor open = WebConnector.Instance.Add<WWWGetRumor>();
		// Only the eOpen type shows the rumor popup.
		open.Req(GetRumorParamInput.eType.eOpen);
		TestKit.Settle();
		Assert.NotNull(PopupManager.Instance.GetPopupScript<PopupRumor>(PopupManager.PopupType.Rumor));
		Assert.Equal(TableManager.String(90501), TestKit.Label("Title"));

		// No schedule row: kept as null and nothing opens.
		PopupManager.Instance.CloseAll();
		// Schedule 99 has no row, so the schedule is kept as null and no popup opens.
		TestKit.Serve(R("content/World/getRumor", "{'_result':0,'_rumorScheduleId':99,'_strRumorOpenDate':'2026-12-02 10:00:00'}"));
		open = WebConnector.Instance.Add<WWWGetRumor>();
		open.Req(GetRumorParamInput.eType.eOpen);
		TestKit.Settle();
		Assert.Null(Global.Instance._GameData._curRumor._rumorSchedule);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Rumor));
	}

	// The reset is a locking request: the request queued after it waits, and the reset's init() drops it.
	private static void ResetPlaysTitle<T>(string path) where T : WWWData, new()
	{
		// Each call boots afresh, so the five resets below don't disturb one another.
		TestKit.Boot();
		TestKit.Serve(R(path, "{'_result':0}"), R("content/title/getTitle", "{'_result':0,'_titleId':2}"));
		SceneDirector.ChangeScene("OtherWorld");

		// The reset is queued first and getTitle second, so getTitle can only go out after the
		// reset is answered.
		WebConnector.Instance.Add<T>().Req();
		WebConnector.Instance.Add<WWWGetTitle>().Req();
		TestKit.Settle();

		Assert.IsType<TitleScene>(SceneDirector.GetCurScene());
		// A title id of 0 shows that the getTitle reply was never applied.
		Assert.Equal(0, Global.Instance._GameData._titleId);
	}

	[Fact]
	public void TestResets_ResetTheConnectorAndPlayTitle()
	{
		ResetPlaysTitle<WWWTestResetChar>("test/testResetChar");
		ResetPlaysTitle<WWWTestResetCharBook>("test/testResetCharBook");
		ResetPlaysTitle<WWWTestResetItem>("test/testResetItem");
		ResetPlaysTitle<WWWTestResetMon>("test/testResetMon");
		ResetPlaysTitle<WWWTestSuppressor>("test/testSuppressor");
	}

	[Fact]
	public void TestResets_ClearCollectionsAndDimensionData()
	{
		TestKit.Boot();
		TestKit.Serve(
			R("test/testResetCollection", "{'_result':0}"),
			R("test/testResetDimensionCube", "{'_result':0,'_dimensionCubeAP':30}"),
			R("test/resetFragment", "{'_result':0}"));
		GameData gameData = Global.Instance._GameData;
		// Collections, rewards, completed dimensions and fragment data are filled first, so the
		// clears below have something to remove.
		gameData._collections.Add(new DesignCollection.DataCollection());
		gameData._collectionRewards.Add(3);
		gameData._dimensionCompleteList.Add(4);
		gameData._focusDimensionFragmentStage = 5;
		gameData._dimensionFragmentAfterScenario = 6;
		gameData._dimensionFragmentInfo[1] = 1;
		gameData._dimensionFragmentInfo[2] = 1;

		Send<WWWTestResetCollection>();
		Send<WWWTestResetDimensionCube>();
		Assert.Empty(gameData._collections);
		Assert.Empty(gameData._collectionRewards);
		Assert.Equal(30, gameData._dimensionCubeAP);
		Assert.Empty(gameData._dimensionCompleteList);

		// With _isClear, the focus stage falls back to 1 and the after-scenario value to 0, while
		// both fragment entries stay.
		Send<WWWTestResetFragment>(r => { r._inputParam._isClear = true; r._inputParam._stage = 2; });
		Assert.Equal(1, gameData._focusDimensionFragmentStage);
		Assert.Equal(0, gameData._dimensionFragmentAfterScenario);
		Assert.Equal(2, gameData._dimensionFragmentInfo.Count);

		// Without _isClear, stage 2 removes only key 2 and leaves 1.
		Send<WWWTestResetFragment>(r => r._inputParam._stage = 2);
		Assert.Equal(new List<short> { 1 }, gameData._dimensionFragmentInfo.Keys.ToList());

		// Stage 0 removes all the fragment entries.
		Send<WWWTestResetFragment>(r => r._inputParam._stage = 0);
		Assert.Empty(gameData._dimensionFragmentInfo);
	}

	[Fact]
	public void TestRequests_KeepTheirLists_AndSendTheFollowUps()
	{
		TestKit.Boot();
		TestKit.Serve(
			R("test/testResetFriendBattleTime", "{'_result':0}"),
			R("content/friend/getFriendsBattleTime", "{'_result':0,'_listData':[{'_friendUserId':77,'_battleTimeDouble':86400000}]}"),
			R("test/testWorld", "{'_result':0,'_listData':[{'_worldId':1,'_state':1,'_essenceIdx':11},{'_worldId':2,'_state':0,'_essenceIdx':0}]}"),
			R("content/world/getEssence", "{'_result':0,'_listData':[{'_idx':11,'_essenceId':5}]}"),
			R("test/testMon", "{'_result':0,'_listData':[{'_idx':1,'_firstmetTimeDouble':86400000},{'_idx':2,'_firstmetTimeDouble':0}]}"));
		GameData gameData = Global.Instance._GameData;
		Inventory inventory = Global.Instance.GetInventory();

		// The reset sends getFriendsBattleTime as a follow-up, and that reply fills the list.
		Send<WWWTestResetFriendBattleTime>();
		Assert.Equal(new DateTime(1970, 1, 2), gameData._friendsBattleTimeList.Single()._battleTime);

		SceneDirector.ChangeScene("World");
		WorldManager manager = (SceneDirector.GetCurScene() as WorldScene).GetWorldManager();
		// The follow-up getEssence asks only for essence idx 11, because world 2 has essence idx
		// 0. World 1 and world 2 are both reported changed.
		string log = Logged(() => Send<WWWTestWorld>());
		Assert.Contains("\"_idxList\":[11]", log);
		Assert.Equal(2, inventory._worldList.Count);
		Assert.Equal(11, inventory._essenceList.Single()._idx);
		Assert.Equal(new List<int> { 1, 2 }, manager._changedWorldList);

		Send<WWWTestMon>();
		Assert.Equal(new DateTime(1970, 1, 2), inventory._monsterList[0]._firstmetTime);
		// A first-met time of 0 is left as default(DateTime), not as 1970-01-01.
		Assert.Equal(default(DateTime), inventory._monsterList[1]._firstmetTime);

		log = Logged(() =>
		{
			// Only the logged input is checked for these two.
			Send<WWWTestTurn>(r => r._inputParam._turn = 5);
			Send<WWWTestPvpPoint>(r => r._inputParam._input = 30);
		});
		Assert.Contains("\"_turn\":5", log);
		Assert.Contains("\"_input\":30", log);
	}

	[Fact]
	public void TutorialReset_Group507ClearsTutorialsAndScenarios_ElseRemovesTheGroup()
	{
		TestKit.Boot();
		TestKit.Serve(R("test/tutorialReset", "{'_result':0,'_tutorialGroup':2}"));
		Inventory inventory = Global.Instance.GetInventory();
		inventory.AddTutorial(1);
		inventory.AddTutorial(2);
		inventory.AddScenario(5);

		// Group 2 removes tutorial 2 and leaves tutorial 1 and the scenarios.
		Send<WWWTutorialReset>(r => r._inputParam._tutorialGroup = 2);
		Assert.Equal(new List<int> { 1 }, inventory._tutorialList);
		Assert.Equal(new List<int> { 5 }, inventory._scenarioList);

		TestKit.Serve(R("test/tutorialReset", "{'_result':0,'_tutorialGroup':507}"));
		// Group 507 clears every tutorial and scenario.
		Send<WWWTutorialReset>(r => r._inputParam._tutorialGroup = 507);
		Assert.Empty(inventory._tutorialList);
		Assert.Empty(inventory._scenarioList);
	}

	[Fact]
	public void FailedReplies_ChangeNoState_AndLogResponseContentError()
	{
		TestKit.Boot();
		// Each reply fails with result 3. getFriendsBattleTime succeeds, but the list must stay
		// empty, so it is not requested after the failed reset.
		TestKit.Serve(
			R("content/title/getTitle", "{'_result':3,'_titleId':2}"),
			R("content/account/getTutorial", "{'_result':3,'_tutorialData':[1]}"),
			R("content/item/getShopBanner", "{'_result':3,'_listData':[{'_idx':1}]}"),
			R("test/testResetCollection", "{'_result':3}"),
			R("test/testResetFriendBattleTime", "{'_result':3}"),
			R("content/friend/getFriendsBattleTime", "{'_result':0,'_listData':[{'_friendUserId':77}]}"),
			R("test/testResetChar", "{'_result':3}"));
		SceneDirector.ChangeScene("OtherWorld");
		GameData gameData = Global.Instance._GameData;
		gameData._collectionRewards.Add(3);

		string log = Logged(() =>
		{
			Send<WWWGetTitle>();
			Send<WWWGetTutorial>();
			Send<WWWGetShopBanner>();
			Send<WWWTestResetCollection>();
			Send<WWWTestResetFriendBattleTime>();
			Send<WWWTestResetChar>();
		});

		Assert.Equal(6, Count(log, "response content error"));
		Assert.Equal(0, gameData._titleId);
		Assert.Empty(Global.Instance.GetInventory()._tutorialList);
		Assert.Empty(gameData._shopBannerList);
		Assert.Single(gameData._collectionRewards);
		Assert.Empty(gameData._friendsBattleTimeList);
		// The failed character reset leaves the scene on OtherWorld instead of playing Title.
		Assert.IsType<OtherWorldScene>(SceneDirector.GetCurScene());
	}
}

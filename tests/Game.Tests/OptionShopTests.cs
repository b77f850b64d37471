// Tests of the options popup and the shop's buy confirmation through the quick shop list.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OptionShopTests
{
	public OptionShopTests()
	{
		// xUnit builds a new instance for each test, so this runs before every one. It boots, logs
		// out both sign-in services and clears the fail flag, login id and billing lock that some
		// tests set.
		TestKit.Boot();
		FacebookManager.Instance.Logout(true);
		FacebookManager.StandInFailLogin = false;
		GameServicesManager.Instance.Logout();
		GameServicesManager.LoginID = string.Empty;
		AndroidPluginManager._billingLock = false;
	}

	private static PopupOption OpenOption()
	{
		// InitPopup reads the stored options into the popup's controls each time it is opened.
		PopupOption popup = PopupManager.Instance.Show<PopupOption>(PopupManager.PopupType.Option);
		popup.InitPopup();
		return popup;
	}

	private static bool Checked(PopupOption popup, string path)
	{
		// A toggle counts as on when its Check child is active.
		return popup.transform.Find(path + "/Check").gameObject.activeSelf;
	}

	/// <summary>
	/// The connect reply served when a language change or account switch replays Title.
	/// </summary>
	private const string CONNECT = "{\"_result\":0,\"_userId\":7,\"_guestId\":\"guest-7\",\"_townState\":{\"_townId\":1,\"_townName\":\"\"}}";

	// Everything written to the console (Log.Normal) while run runs.
	private static string Logged(Action run)
	{
		// Console.Out is restored in finally even if run throws, so later output still reaches the
		// real console. The tests search this text for sent requests and shown popups.
		System.IO.TextWriter oldOut = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(oldOut);
		}
		return log.ToString();
	}

	private static string Msg()
	{
		// The message box's text label, as in the core UI tests.
		return TestKit.Label("Label");
	}

	// --- options ---

	[Fact]
	public void Sound_SlidersSetVolumesAtOnceAndKeepThem()
	{
		// Title is loaded first so that a current scene exists whose _uiSoundVolume can be read.
		SceneDirector.ChangeScene("Title");
		PopupOption popup = OpenOption();
		// Setting a slider value changes the volume at once, without OK.
		popup.transform.Find("Music/Slider").GetComponent<UISlider>().value = 0.25f;
		UISlider se = popup.transform.Find("EffectSound/Slider").GetComponent<UISlider>();
		se.value = 0.5f;
		Assert.Equal(0.25f, SoundManager.Instance.GetBGMVolume());
		Assert.Equal(0.5f, SoundManager.Instance.GetSEVolume());

		// Finishing the drag copies the effect volume into the scene's _uiSoundVolume.
		se.onDragFinished();
		Assert.Equal(0.5f, SceneDirector.GetCurScene()._uiSoundVolume);

		TestKit.Tap("Close");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Option));
		// Reopening shows the volumes kept from the sliders.
		popup = OpenOption();
		Assert.Equal(0.25f, popup.transform.Find("Music/Slider").GetComponent<UISlider>().value);
		Assert.Equal(0.5f, popup.transform.Find("EffectSound/Slider").GetComponent<UISlider>().value);
	}

	[Fact]
	public void Toggles_FlipChecks_OkKeepsAndAppliesThem_PushChangeGoesToServer()
	{
		// OK sends the push settings, so a reply is served for it.
		TestKit.Serve(("content/account/optionChange", "{\"_result\":0}"));
		PopupOption popup = OpenOption();
		Assert.True(Checked(popup, "EventNotice"));
		Assert.False(Checked(popup, "LowQuality"));
		Assert.True(Checked(popup, "ResolutionOption/LetterBox"));

		// Each toggle is tapped once. Full is one of a pair with LetterBox, so selecting it clears
		// LetterBox.
		foreach (string name in new[] { "EventNotice", "WorldBossNotice", "PubNotice", "SearchNotice", "ReportNotice", "LowQuality", "ScreenSleep", "Boys", "Full" })
			TestKit.Tap(name);
		Assert.False(Checked(popup, "EventNotice"));
		Assert.False(Checked(popup, "ReportNotice"));
		Assert.True(Checked(popup, "Boys"));
		Assert.True(Checked(popup, "ResolutionOption/Full"));
		Assert.False(Checked(popup, "ResolutionOption/LetterBox"));

		TestKit.Tap("OK");
		TestKit.Settle();
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Option));
		Assert.False(Global.Instance._GameData._pushEnable);
		Assert.False(Global.Instance._GameData._pushWorldBossEnable);
		// The stored value is 0 even though the default passed is 1, so the value was written.
		Assert.Equal(0, Option.GetOption(Option.OptionType.PushPubUpdate, 1));
		Assert.Equal(1, Option.GetOption(Option.OptionType.Boys, 0));
		// LowQuality on gives a target frame rate of 30, ScreenSleep gives the system sleep
		// timeout, and Full gives full screen.
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Assert.True(Screen.fullScreen);

		popup = OpenOption();
		Assert.False(Checked(popup, "PubNotice"));
		Assert.True(Checked(popup, "LowQuality"));
	}

	[Fact]
	public void Language_ChoosingAnotherAsks_YesKeepsItAndPlaysTitleInThatLanguage()
	{
		OpenOption();
		Assert.Equal("English", TestKit.Label("LanguageSetting/List/Label"));
		TestKit.Tap("DropDown");
		TestKit.Tap("Korean");
		// OK only asks with 53546. The language stays English until Yes.
		TestKit.Tap("OK");
		Assert.Equal(TableManager.String(53546), Msg());
		Assert.Equal(Option.Language.English, Option.GetLanguage());

		// Yes replays Title, which connects, so the reply is served before the tap.
		TestKit.Serve(("content/account/connect", CONNECT));
		TestKit.Tap("Yes");
		Assert.Equal(Option.Language.Korean, Option.GetLanguage());
		Assert.IsType<TitleScene>(SceneDirector.GetCurScene());
		// Forty steps let Title finish, and Settle runs the connect until the world scene loads.
		TestKit.Step(40);
		TestKit.Settle();
		Assert.IsType<WorldScene>(SceneDirector.GetCurScene());

		// A Korean row of String_Korean.json, shown after Title loaded that table.
		TestKit.Tap("Option");
		TestKit.Tap("Copy");
		Assert.NotNull(FindText("유저 코드가 복사되었습니다."));
	}

	[Fact]
	public void Language_CloseKeepsTheOldOne()
	{
		OpenOption();
		// Close on the dropdown discards the choice, and the second Close leaves the popup with
		// English kept.
		TestKit.Tap("DropDown");
		TestKit.Tap("Chinese");
		TestKit.Tap("Close");
		TestKit.Tap("Close");
		Assert.Equal(Option.Language.English, Option.GetLanguage());
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Option));
	}

	[Fact]
	public void AccountLink_Facebook_LinksShowsLinked_TapAgainUnlinks()
	{
		Application.SetForTest(RuntimePlatform.Android, true, false);
		// A _result of 0 lets the link succeed.
		TestKit.Serve(("content/account/intergration", "{\"_result\":0,\"_baseKey\":\"\"}"));
		OpenOption();
		Assert.Equal(TableManager.String(55010), TestKit.Label("FacebookLogin/Label"));

		string log = Logged(() => {
			TestKit.Tap("FacebookLogin");
			TestKit.Step(5);
			TestKit.Settle();
		});
		// The PlatformLogin popup was shown during the link and is closed again afterward.
		Assert.Contains("PopupManager.Show PlatformLogin", log);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.PlatformLogin));
		// The request carries _requestType 0, _loginType 1 and the signed-in id.
		Assert.Contains("WebConnector.Send content/account/intergration/ {\"_requestType\":0,\"_loginType\":1,\"_loginId\":\"standin-facebook-id\"", log);
		Assert.Equal(TableManager.String(54812), Msg());
		Assert.Equal(TableManager.String(55019), TestKit.Label("FacebookLogin/Label"));

		// A second tap on a linked account logs out without a request and restores the link label.
		TestKit.Tap("FacebookLogin");
		Assert.False(FacebookManager.IsLogin);
		Assert.Equal(TableManager.String(55010), TestKit.Label("FacebookLogin/Label"));
	}

	[Fact]
	public void AccountLink_AlreadyOwned_YesSwitchesAccountAndPlaysTitle()
	{
		Application.SetForTest(RuntimePlatform.Android, true, false);
		// A _result of 3 with a _baseKey answers that the account is owned elsewhere, which asks
		// with 54811.
		TestKit.Serve(("content/account/intergration", "{\"_result\":3,\"_baseKey\":\"guest-777\"}"));
		OpenOption();
		TestKit.Tap("GoogleLogin");
		TestKit.Step(5);
		TestKit.Settle();
		Assert.Equal(TableManager.String(54811), Msg());

		TestKit.Tap("Yes");
		// Yes adopts the returned key as the guest id, records the login id and type, and replays
		// Title.
		Assert.Equal("guest-777", Global.GuestID);
		Assert.Equal("standin-gameservices-id", Global.LastLoginID);
		Assert.Equal(ConnectParamInput.LoginType.GooglePlay, Global.LastLoginType);
		Assert.IsType<TitleScene>(SceneDirector.GetCurScene());

		string log = Logged(() => TestKit.Step(40));
		// The next connect sends login type 2 with that id and the adopted guest id.
		Assert.Contains("WebConnector.Send content/account/connect/ {\"_loginType\":2,\"_loginId\":\"standin-gameservices-id\",\"_guestId\":\"guest-777\"", log);
	}

	[Fact]
	public void AccountLink_FailedSignIn_Shows54813()
	{
		Application.SetForTest(RuntimePlatform.Android, true, false);
		// The flag makes the next sign-in fail. The link then shows 54813 and leaves no
		// PlatformLogin open.
		FacebookManager.StandInFailLogin = true;
		OpenOption();
		TestKit.Tap("FacebookLogin");
		Assert.Equal(TableManager.String(54813), Msg());
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.PlatformLogin));
	}

	[Fact]
	public void Info_VersionCashUserCode_CopyHelpCafe()
	{
		Application.SetForTest(RuntimePlatform.Android, true, false);
		Global.Instance._GameData._userId = 4321;
		Global.Instance._GameData._cash = 12345;
		Global.Instance._GameData._eventCash = 20;
		OpenOption();
		Assert.Equal(VoxelBusters.Utility.PlayerSettings.GetBundleVersion(), TestKit.Label("Version/StaticLabel"));
		// Cash is formatted with N0 thousands separators, while event cash is shown plain.
		Assert.Equal(string.Format("{0:N0}", 12345), TestKit.Label("Cash/Count"));
		Assert.Equal("20", TestKit.Label("EventCash/Count"));
		Assert.Equal("4321", TestKit.Label("UserCode"));

		TestKit.Tap("Copy");
		// Copy puts the user code on the clipboard and shows 53722 as a toast.
		Assert.Equal("4321", UniClipboard.GetText());
		Assert.NotNull(FindText(TableManager.String(53722)));

		TestKit.Tap("Help");
		Assert.Equal(TableManager.Instance.GetGameConfig("HELP_URL"), HelpShiftManager.Instance._shownUrl);

		TestKit.Tap("Cafe");
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.WebView));
		Assert.Equal(TableManager.Instance.GetGameConfig("LINK_GAMEHOME"), TestKit.Label("Url"));
	}

	// --- quick shop list and buy confirmation ---

	// Opens the quick shop at the row's tab and taps the row's card.
	private static PopupShopConfirm Confirm(int shopId)
	{
		// Opens the quick shop at the row's own tab, then taps the card named by the shop id.
		// Returns null if no confirmation opened.
		PopupQuickShopList.QuickShop(TableManager.Instance.GetDesignShop(shopId)._tab);
		TestKit.Tap(shopId.ToString());
		return PopupManager.Instance.GetPopupScript<PopupShopConfirm>(PopupManager.PopupType.ShopConfirm);
	}

	// The copy of the tapped card under PositionCard.
	private static Transform Card(PopupShopConfirm popup)
	{
		// Skips ProbabilityInfo and returns the first other child, or null when there is none.
		Transform position = popup.transform.Find("PositionCard");
		for (int i = 0; i < position.childCount; i++)
		{
			if (position.GetChild(i).name != "ProbabilityInfo")
				return position.GetChild(i);
		}
		return null;
	}

	// Any active label showing this text in the popups, the toasts or the scene.
	private static GameObject FindText(string text)
	{
		// ?. turns a missing scene into a null root, and null roots give an empty array.
		// GetComponentsInChildren skips inactive labels.
		foreach (GameObject root in new[] { GameObject.Find("PopupRoot"), GameObject.Find("InstanceMsg"), SceneDirector.GetCurScene()?._root })
		{
			foreach (UILabel label in root != null ? root.GetComponentsInChildren<UILabel>() : new UILabel[0])
			{
				if (label.text == text)
					return label.gameObject;
			}
		}
		return null;
	}

	[Fact]
	public void QuickShop_ShowsTheTabsRowsAsCards_TapOpensConfirmWithRowAndCard()
	{
		PopupQuickShopList.QuickShop((int)PopupShop.Tab.TabGold);
		foreach (DesignShop row in TableManager.Instance.GetDesignShopList((int)PopupShop.Tab.TabGold))
			Assert.NotNull(TestKit.Find(row._id.ToString()));
		// Row 1001 is not on the gold tab, so it has no card there.
		Assert.Null(TestKit.Find("1001"));

		PopupShopConfirm popup = Confirm(1010);
		Assert.NotNull(popup);
		Transform card = Card(popup);
		// The copied card is disabled so it cannot be tapped again inside the confirmation.
		Assert.False(card.GetComponent<UIButton>().isEnabled);
		Assert.Equal("2", card.Find("Cost/Label").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(TableManager.String(69301), TableManager.String(69101), 3), TestKit.Label("LongDesc"));
		Assert.Equal(string.Empty, TestKit.Label("WarningLabel"));
	}

	[Fact]
	public void BuyWithItem_CountFollowsFundsAndLimit_BuySendsAndAckGivesTakesAndCounts()
	{
		Global.Instance._GameData._gold = 350;
		TestKit.Serve(("content/item/buyItem", "{\"_result\":0,\"_itemList\":[{\"_designId\":101,\"_count\":2},{\"_designId\":1,\"_count\":150}],\"_shopBuyCount\":{\"_shopId\":1002,\"_count\":2,\"_limitTimeDouble\":0}}"));
		PopupShopConfirm popup = Confirm(1002);
		Assert.Equal(TableManager.String(69302), TestKit.Label("WarningLabel"));
		Assert.True(popup.transform.Find("CountSlider").gameObject.activeSelf);
		// Row 1002 costs 100 gold each. With 350 gold, four Plus taps stop at 3, since 350 / 100 =
		// 3, and Minus brings it to 2 for 200.
		for (int i = 0; i < 4; i++)
			TestKit.Tap("Plus");
		Assert.Equal("3", TestKit.Label("CountSlider/Label"));
		Assert.Equal("300", Card(popup).Find("Cost/Label").GetComponent<UILabel>().text);
		TestKit.Tap("Minus");
		Assert.Equal("2", TestKit.Label("CountSlider/Label"));
		Assert.Equal("200", Card(popup).Find("Cost/Label").GetComponent<UILabel>().text);

		TestKit.Tap("Buy");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
		TestKit.Settle();
		// The reply leaves 150 gold (350 minus 200), two of item 101, and 2 bought from the row.
		Assert.Equal(150, Global.Instance._GameData._gold);
		Assert.Equal(2, Global.Instance.GetInventory().GetItemCount(101));
		Assert.Equal(2, Global.Instance.GetInventory().GetShopBuyCount(1002)._count);

		// Funds for many more, but 2 of the row's 4 are left.
		Global.Instance._GameData._gold = 100000;
		// The slider stops at 2 because 2 of the row's 4 are already bought, even with funds for
		// many more.
		PopupShopConfirm reused = Confirm(1002);
		for (int i = 0; i < 4; i++)
			TestKit.Tap("Plus");
		Assert.Equal("2", TestKit.Label("CountSlider/Label"));

		// The same popup reused for a row of one buys one: 10 cash is enough.
		Global.Instance._GameData._cash = 10;
		// InitPopup reinitialises the open popup for row 1001, passing the card it already shows.
		reused.InitPopup(TableManager.Instance.GetDesignShop(1001), Card(reused).gameObject);
		TestKit.Tap("Buy");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
	}

	[Fact]
	public void Buy_RefusesWithTheCodesMessage_Funds()
	{
		Global.Instance._GameData._gold = 0;
		Confirm(1002);
		TestKit.Tap("Buy");
		Assert.NotNull(FindText(TableManager.String(54503)));
		// A funds refusal shows 54503 and keeps the confirmation open.
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));

		TestKit.Tap("Close");
		Confirm(1010);
		TestKit.Tap("Buy");
		Assert.NotNull(FindText(TableManager.String(53670)));

		TestKit.Tap("Close");
		// 5 cash plus 4 event cash is still under the 10 that was enough above. Yes leaves the
		// confirmation and shows a list holding row 1004.
		Global.Instance._GameData._cash = 5;
		Global.Instance._GameData._eventCash = 4;
		Confirm(1001);
		TestKit.Tap("Buy");
		Assert.Equal(TableManager.String(60010), Msg());
		TestKit.Tap("Yes");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
		Assert.NotNull(TestKit.Find("1004"));
	}

	[Fact]
	public void Buy_RefusesWithTheCodesMessage_CampInventoryHonor()
	{
		Global.Instance._GameData._gold = 100000;
		Global.Instance._GameData._cash = 1000;
		// 3723 seconds is 1 h 2 min 3 s of camp ticket left, and the refusal shows that time
		// through getStrCampRemainTime.
		Global.Instance.GetInventory()._campTicketRemainSec = 3723;
		Confirm(1005);
		TestKit.Tap("Buy");
		Assert.NotNull(FindText(Util.getStrCampRemainTime(TimeSpan.FromSeconds(3723))));
		TestKit.Tap("Close");

		// With _itemMaxCount at 0 there is no room, and Buy asks with 60012. The limit is restored
		// afterward for the honor check.
		Global.Instance._GameData._itemMaxCount = 0;
		Confirm(1002);
		TestKit.Tap("Buy");
		Assert.Equal(TableManager.String(60012), Msg());
		TestKit.Tap("Yes");
		TestKit.Tap("Close");
		Global.Instance._GameData._itemMaxCount = 200;

		// Row 1006 is refused at 150 honor, with the 53610 message formatted around two other
		// strings.
		Global.Instance._GameData._honorPoint = 150;
		Confirm(1006);
		TestKit.Tap("Buy");
		Assert.Equal(string.Format(TableManager.String(53610), TableManager.String(69403) + " " + TableManager.String(69410)), Msg());
	}

	[Fact]
	public void Buy_RefusesWithTheCodesMessage_TimeAndCountLimits()
	{
		Global.Instance._GameData._gold = 100000;
		Confirm(1007);
		TestKit.Tap("Buy");
		Assert.Equal(TableManager.String(60030), Msg());
		TestKit.Tap("Yes");
		TestKit.Tap("Close");

		double now = Util.gettimeof64bit(DateTime.UtcNow.AddHours(9));
		// Row 1008 has its one buy with no limit time, and row 1009 has its one with a limit time
		// of now. Both refuse with 60031, but only 1009 adds the reset text.
		Global.Instance.GetInventory().AddShopBuyCount(new List<GetShopBuyCountData>() {
			new GetShopBuyCountData() { _shopId = 1008, _count = 1 },
			new GetShopBuyCountData() { _shopId = 1009, _count = 1, _limitTimeDouble = now } });
		Confirm(1008);
		TestKit.Tap("Buy");
		Assert.Equal(TableManager.String(60031), Msg());
		TestKit.Tap("Yes");
		TestKit.Tap("Close");

		Confirm(1009);
		TestKit.Tap("Buy");
		string msg = Msg();
		Assert.StartsWith(TableManager.String(60031) + "\n\n", msg);
		Assert.Contains("Resets in", msg);
	}

	[Fact]
	public void AdRow_AdIsWatched_PlayAdsAckGivesRewardAndLetsPopupClose()
	{
		// The playAds reply raises cash from 300 to 305 and records one use of row 1003.
		Global.Instance._GameData._cash = 300;
		TestKit.Serve(("content/item/playAds", "{\"_result\":0,\"_itemList\":[{\"_designId\":2,\"_count\":305}],\"_shopBuyCount\":{\"_shopId\":1003,\"_count\":1,\"_limitTimeDouble\":0}}"));
		Confirm(1003);
		TestKit.Tap("Buy");
		TestKit.Settle();
		Assert.Equal(305, Global.Instance._GameData._cash);
		Assert.Equal(1, Global.Instance.GetInventory().GetShopBuyCount(1003)._count);
		// Once the ad is acknowledged, Close is allowed to close the popup.
		TestKit.Tap("Close");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
	}

	[Fact]
	public void StoreRow_DesktopRefuses_MobileBillingAnswersUnpaid()
	{
		Global.Instance._GameData._cash = 300;
		Confirm(1004);
		TestKit.Tap("Buy");
		// On the desktop platform, row 1004 is refused with a toast made of 60014 and 50306.
		Assert.NotNull(FindText(TableManager.String(60014) + " " + TableManager.String(50306)));
		TestKit.Tap("Close");

		Application.SetForTest(RuntimePlatform.Android, true, false);
		Confirm(1004);
		TestKit.Tap("Buy");
		// On Android without a signed-in account, Buy asks with 53608. Yes opens the options
		// popup, which is closed again before signing in.
		Assert.Equal(TableManager.String(53608), Msg());
		TestKit.Tap("Yes");
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.Option));
		PopupManager.Instance.Close(PopupManager.PopupType.Option, Define.PopupAnimation.None);

		FacebookManager.Instance.Login(new Action<ConnectParamInput.LoginType, LoginManager.LOGIN_STATE>((t, s) => { }));
		TestKit.Tap("Buy");
		// After the Facebook sign-in, Buy takes the billing lock. Close is ignored while it is
		// held.
		Assert.True(AndroidPluginManager._billingLock);
		TestKit.Tap("Close");
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
		TestKit.Step(2);
		// Two steps let the billing answer arrive. It releases the lock and leaves cash at 300, so
		// this Close succeeds.
		Assert.False(AndroidPluginManager._billingLock);
		Assert.Equal(300, Global.Instance._GameData._cash);
		TestKit.Tap("Close");
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.ShopConfirm));
	}
}

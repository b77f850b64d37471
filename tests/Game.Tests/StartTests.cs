/*
 * Runs the game from the title and login scenes through the connect request into the world, with
 * TestKit serving the connect reply, and then checks what the player sees. Other tests tap the
 * world menu buttons, follow a refused connect and its retry from the message box, and watch the
 * connector's queue. For those, local TCP listeners provide a port where nothing listens or a
 * server that never answers.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// The world top shows gold 12345 and cash 35, which is the _cash of 30 plus the _eventCash of
	/// 5.
	/// </summary>
	private const string CONNECT = "{\"_result\":0,\"_userId\":7,\"_guestId\":\"guest-7\",\"_gold\":12345,\"_cash\":30,\"_eventCash\":5,\"_honorPoint\":10,\"_actionPoint\":4,\"_townState\":{\"_townId\":1,\"_townName\":\"\"}}";

	[Fact]
	public void TitleChangesToLoginWithTheLanguageSet()
	{
		TestKit.Boot();
		// Unknown makes the title choose a language from the system language, as mapped below.
		Option.SetLanguage(Option.Language.Unknown);

		SceneDirector.ChangeScene("Title");
		TestKit.Step(40);

		Assert.IsType<LoginScene>(SceneDirector.GetCurScene());
		SystemLanguage system = Application.systemLanguage;
		Option.Language expected = system == SystemLanguage.Korean ? Option.Language.Korean
			: (system == SystemLanguage.Chinese || system == SystemLanguage.ChineseSimplified || system == SystemLanguage.ChineseTraditional) ? Option.Language.Chinese
			: Option.Language.English;
		Assert.Equal(expected, Option.GetLanguage());
	}

	[Fact]
	public void StartRunsFromTitleToWorldWithThePlayersGoldShown()
	{
		TestKit.Boot();
		TestKit.Serve(("content/account/connect", CONNECT));

		SceneDirector.ChangeScene("Title");
		// Forty frames let the title hand over to login, then Settle lets the connect request
		// finish.
		TestKit.Step(40);
		TestKit.Settle();

		Assert.IsType<WorldScene>(SceneDirector.GetCurScene());
		Assert.Equal(7, Global.Instance._GameData._userId);
		Assert.Equal("guest-7", Global.GuestID);
		// The expected text is formatted with N0 as well, so it holds under any culture's digit
		// grouping.
		Assert.Equal(string.Format("{0:N0}", 12345L), TestKit.Label("GlobalTop/Gold/Count"));
		Assert.Equal(string.Format("{0:N0}", 35L), TestKit.Label("GlobalTop/Cash/Count"));
	}

	[Fact]
	public void WorldMenuOpensWhatEachButtonNamesAndTheTownsCloseComesBack()
	{
		TestKit.Boot();
		TestKit.Serve(("content/account/connect", CONNECT));
		SceneDirector.ChangeScene("Login");
		TestKit.Settle();

		foreach ((string button, PopupManager.PopupType popup) in new[] { ("Option", PopupManager.PopupType.Option),
			("Collection", PopupManager.PopupType.Collection), ("DailyLoginEvent", PopupManager.PopupType.DailyLoginEvent),
			("DungeonManage", PopupManager.PopupType.DungeonManage), ("GuildCreate", PopupManager.PopupType.GuildCreate) })
		{
			TestKit.Tap(button);
			Assert.NotNull(PopupManager.Instance.GetPopup(popup));
			// Each popup is closed before the next tap, because Tap searches the topmost popup
			// first.
			PopupManager.Instance.CloseAll();
		}

		TestKit.Tap("Town");
		Assert.IsType<TownScene>(SceneDirector.GetCurScene());
		// Two frames pass before Close is tapped.
		TestKit.Step(2);
		TestKit.Tap("Close");
		Assert.IsType<WorldScene>(SceneDirector.GetCurScene());
	}

	[Fact]
	public void WorldTopRedrawsGoldAndTitleWhenTheCampTicketIsAnswered()
	{
		TestKit.Boot();
		// An end time of 0 is enough here; only the redraw of gold and title is checked.
		TestKit.Serve(("content/camp/getTicketCamp", "{\"_result\":0,\"_endTimeDouble\":0}"));
		SceneDirector.ChangeScene("World");
		Global.Instance._GameData._gold = 777;
		Global.Instance._GameData._titleId = 2;

		WebConnector.Instance.Add<WWWGetTicketWorldCamp>().Req();
		TestKit.Settle();

		Assert.Equal("777", TestKit.Label("GlobalTop/Gold/Count"));
		Assert.Equal(TableManager.String(107102), TestKit.Label("GlobalTop/Title/Label"));
	}

	[Fact]
	public void RefusedConnectLeavesThePlayerOnLoginWithAMessage()
	{
		TestKit.Boot();
		TestKit.Serve(("content/account/connect", "{\"_result\":1}"));

		SceneDirector.ChangeScene("Login");
		TestKit.Settle();
		TestKit.Step(30);

		Assert.IsType<LoginScene>(SceneDirector.GetCurScene());
		Assert.Equal(0, Global.Instance._GameData._userId);
		Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.MsgBox));
		// The message box text is string 100901 formatted with the result code 1.
		Assert.Equal(string.Format(TableManager.String(100901), 1), TestKit.Label("Label"));
	}

	[Fact]
	public void ConnectFailureBoxOkTriesTheConnectAgain()
	{
		TestKit.Boot();
		TestKit.Serve(("content/account/connect", "{\"_result\":1}"));
		SceneDirector.ChangeScene("Login");
		TestKit.Settle();

		// Then no server at all: OK tries again and gets the network error box.
		TcpListener none = new TcpListener(IPAddress.Loopback, 0);
		none.Start();
		WebConnector.SERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)none.LocalEndpoint).Port + "/";
		none.Stop();
		// Yes is the box's OK button, which sends connect again.
		TestKit.Tap("Yes");
		TestKit.Settle();
		Assert.StartsWith("Network error", TestKit.Label("Label"));

		TestKit.Serve(("content/account/connect", CONNECT));
		TestKit.Tap("Yes");
		TestKit.Settle();
		Assert.IsType<WorldScene>(SceneDirector.GetCurScene());
	}

	[Fact]
	public void LockingRequestHoldsTheOthersBackUntilAnswered()
	{
		TestKit.Boot();
		// A server that takes the requests and never answers.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		WebConnector.SERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
		try
		{
			WWWGetTitle locking = WebConnector.Instance.Add<WWWGetTitle>();
			// A request's button is disabled while it is out, which shows here which request has
			// been sent.
			locking._reqButton = new GameObject("A").AddComponent<UIButton>();
			locking.Req();
			WWWGetScenario other = WebConnector.Instance.Add<WWWGetScenario>();
			other._reqButton = new GameObject("B").AddComponent<UIButton>();
			other.Req();

			TestKit.Step(10);

			// The locking getTitle is out, and getScenario waits with its button still enabled.
			Assert.False(locking._reqButton.isEnabled);
			Assert.True(other._reqButton.isEnabled);
			Assert.False(WebConnector.Instance.IsIdle());

			// Without the lock both are out at once.
			WebConnector.Instance.init();
			WWWGetScenario first = WebConnector.Instance.Add<WWWGetScenario>();
			first._reqButton = new GameObject("C").AddComponent<UIButton>();
			first.Req();
			WWWGetScenario second = WebConnector.Instance.Add<WWWGetScenario>();
			second._reqButton = new GameObject("D").AddComponent<UIButton>();
			second.Req();

			TestKit.Step(10);

			Assert.False(first._reqButton.isEnabled);
			Assert.False(second._reqButton.isEnabled);
		}
		finally
		{
			// init in finally keeps stuck requests from reaching later tests.
			WebConnector.Instance.init();
			silent.Stop();
		}
	}
}

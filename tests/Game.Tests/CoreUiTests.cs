/*
 * Exercises the shared UI pieces: the move from Title to Login, the delete confirmation popup, the
 * popup stack and back key, the message box and timed toasts. Each test boots the game through
 * TestKit, drives it with taps and frame steps, and then checks labels, which popups are open and
 * what the callbacks received. The two private helpers serve only the delete-confirmation tests:
 * ShowDelete opens and initialises that popup, and GridTexts reads the message lines it shows.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreUiTests
{
	/// <summary>
	/// Collects the text of each active child of the popup's Grid, in transform order. Inactive
	/// rows are skipped, so unused message slots do not count. Each active child is expected to
	/// carry a UILabel.
	/// </summary>
	private static List<string> GridTexts(PopupDeleteObjectConfirm popup)
	{
		List<string> texts = new List<string>();
		foreach (Transform child in popup.transform.Find("Grid"))
		{
			if (child.gameObject.activeSelf)
				texts.Add(child.GetComponent<UILabel>().text);
		}
		return texts;
	}

	/// <summary>
	/// Shows the popup and then hands it the callback and the check types. The tests below show
	/// that InitPopup may answer the callback or swap in a leader question at once, so the returned
	/// popup can already be closed.
	/// </summary>
	private static PopupDeleteObjectConfirm ShowDelete(PopupDeleteObjectConfirm.ConfirmDelegate del, params object[] types)
	{
		PopupDeleteObjectConfirm popup = PopupManager.Instance.Show<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm);
		popup.InitPopup(del, types);
		return popup;
	}

	[Fact]
	public void TitleRedetectsAStoredLanguageOutsideTheUsedOnesAndGoesToLogin()
	{
		TestKit.Boot();
		Option.SetLanguage(Option.Language.Japanese);

		SceneDirector.ChangeScene("Title");
		Assert.IsType<TitleScene>(SceneDirector.GetCurScene());
		// Forty frame steps give Title time to finish and hand over to Login.
		TestKit.Step(40);

		SceneBase scene = SceneDirector.GetCurScene();
		Assert.IsType<LoginScene>(scene);
		Assert.Equal("Login", scene._root.name);
		Assert.True((int)Option.GetLanguage() < 3 && Option.GetLanguage() != Option.Language.Unknown);
	}

	[Fact]
	public void DeleteConfirmShowsOneLinePerMessageAndAnswersByButton()
	{
		TestKit.Boot();
		List<bool> answers = new List<bool>();

		// Only types that produce a line appear. Dungeon and facility give one line each and none
		// gives nothing, so three types yield the two texts checked next, in argument order.
		PopupDeleteObjectConfirm popup = ShowDelete(answers.Add, CheckDeleteObject.eCheckType.dungeon, CheckDeleteObject.eCheckType.none, CheckDeleteObject.eCheckType.facility);
		Assert.Equal(new[] { TableManager.String(63301), TableManager.String(63302) }, GridTexts(popup));
		TestKit.Tap("Yes");
		Assert.Equal(new[] { true }, answers);
		// Yes answers true once and closes the popup. The same list then collects the false from
		// Close.
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DeleteObjectConfirm));

		ShowDelete(answers.Add, CheckDeleteObject.eCheckType.equip);
		TestKit.Tap("Close");
		Assert.Equal(new[] { true, false }, answers);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DeleteObjectConfirm));
	}

	[Fact]
	public void DeleteConfirmWithLeaderAsksTheLeaderQuestionAfterYes()
	{
		TestKit.Boot();
		List<bool> answers = new List<bool>();

		// With leader among the types, Yes does not answer yet. It replaces the popup with a
		// leader question showing only 63305, and only that question's Yes reports true.
		ShowDelete(answers.Add, CheckDeleteObject.eCheckType.dungeon, CheckDeleteObject.eCheckType.leader);
		TestKit.Tap("Yes");

		Assert.Empty(answers);
		PopupDeleteObjectConfirm second = PopupManager.Instance.GetPopupScript<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm);
		Assert.NotNull(second);
		// A count of 1 shows the first popup was closed, not stacked under the second.
		Assert.Equal(1, TestKit.PopupCount());
		Assert.Equal(new[] { TableManager.String(63305) }, GridTexts(second));

		TestKit.Tap("Yes");
		Assert.Equal(new[] { true }, answers);
		Assert.Equal(0, TestKit.PopupCount());
	}

	[Fact]
	public void DeleteConfirmWithoutMessagesAnswersOrAsksTheLeaderAtOnce()
	{
		TestKit.Boot();
		List<bool> answers = new List<bool>();

		// No type here produces a line: size counts like none. InitPopup therefore answers true at
		// once, and no popup stays open.
		ShowDelete(answers.Add, CheckDeleteObject.eCheckType.none, CheckDeleteObject.eCheckType.size);
		Assert.Equal(new[] { true }, answers);
		Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.DeleteObjectConfirm));

		// Leader alone skips the first question and opens the leader confirmation directly. Its
		// Close answers false.
		ShowDelete(answers.Add, CheckDeleteObject.eCheckType.leader);
		PopupDeleteObjectConfirm leader = PopupManager.Instance.GetPopupScript<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm);
		Assert.Equal(new[] { TableManager.String(63305) }, GridTexts(leader));
		Assert.Equal(1, TestKit.PopupCount());

		TestKit.Tap("Close");
		Assert.Equal(new[] { true, false }, answers);
	}

	[Fact]
	public void DataPopupClosesByNoOrClose()
	{
		TestKit.Boot();
		// Both buttons are checked on a fresh popup each round, since the first round's tap closes
		// it.
		foreach (string button in new[] { "No", "Close" })
		{
			PopupManager.Instance.Show<PopupData>(PopupManager.PopupType.Data).InitPopup();
			Assert.NotNull(PopupManager.Instance.GetPopup(PopupManager.PopupType.Data));
			TestKit.Tap(button);
			Assert.Null(PopupManager.Instance.GetPopup(PopupManager.PopupType.Data));
		}
	}

	[Fact]
	public void PopupStackKeepsTheTopmostLastAndClosesByTypeOrBackKey()
	{
		TestKit.Boot();
		PopupData data = PopupManager.Instance.Show<PopupData>(PopupManager.PopupType.Data);
		GameObject first = PopupManager.Instance.Show<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm).gameObject;
		// The true argument allows a second DeleteObjectConfirm to stack on the first. GetPopup
		// and TopPopup both return the newest one.
		GameObject second = PopupManager.Instance.Show<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm, Define.PopupAnimation.Open, true).gameObject;

		Assert.Equal(3, TestKit.PopupCount());
		Assert.Same(second, PopupManager.Instance.GetPopup(PopupManager.PopupType.DeleteObjectConfirm));
		Assert.Same(second, TestKit.TopPopup());

		// Without the allowance a new one replaces the open one of its type.
		GameObject third = PopupManager.Instance.Show<PopupDeleteObjectConfirm>(PopupManager.PopupType.DeleteObjectConfirm).gameObject;
		// Unity's overloaded == reports a destroyed object as null, so this checks that the
		// replaced popup was destroyed.
		Assert.True(second == null);
		Assert.Same(third, TestKit.TopPopup());

		// Each close by type removes the newest popup of that type: third first, then first. This
		// leaves the Data popup on top.
		PopupManager.Instance.Close(PopupManager.PopupType.DeleteObjectConfirm, Define.PopupAnimation.Close);
		PopupManager.Instance.Close(PopupManager.PopupType.DeleteObjectConfirm, Define.PopupAnimation.Close);
		Assert.True(first == null);
		Assert.Same(data.gameObject, TestKit.TopPopup());

		// The back key presses the topmost popup's Close.
		SceneDirector.Instance.InitSceneDirector();
		UnityEngine.Player.PressBack();
		TestKit.Step(2);
		Assert.Equal(0, TestKit.PopupCount());
	}

	[Fact]
	public void MsgBoxCallbackGetsThePressedButtonAndTheBoxCloses()
	{
		TestKit.Boot();
		List<string> pressed = new List<string>();

		// The callback receives the box object and the pressed button. ChangeLabelButton then
		// relabels the two buttons, and the assertions show its second id, 100011, lands on Close.
		GameObject box = MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 63305, (obj, btn) => pressed.Add(obj.name + "/" + btn.gameObject.name));
		MsgBox.Instance.ChangeLabelButton(box, 100012, 100011);
		Assert.Equal(TableManager.String(63305), TestKit.Label("Label"));
		Assert.Equal(TableManager.String(100011), TestKit.Label("Close/Label"));
		TestKit.Tap("Close");

		Assert.Equal(new[] { "MsgBox/Close" }, pressed);
		// The box is destroyed after the callback, so Unity's == null holds.
		Assert.True(box == null);

		// A one-button box has no Close.
		MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, "plain");
		Assert.Null(TestKit.Find("Close"));
		TestKit.Tap("Yes");
		Assert.Null(TestKit.TopPopup());
	}

	[Fact]
	public void InstanceMsgGoesAfterItsSeconds()
	{
		TestKit.Boot();
		// The message lives for 1.0 seconds. Fifteen frame steps are not enough to remove it, and
		// thirty-five in total are.
		InstanceMsg.Instance.AddMsg(63301, InstanceMsg.Position.Top, 1.0f);

		GameObject msg = GameObject.Find("InstanceMsg").transform.Find("Top/Msg").gameObject;
		Assert.Equal(TableManager.String(63301), msg.GetComponent<UILabel>().text);
		TestKit.Step(15);
		Assert.False(msg == null);
		TestKit.Step(20);
		Assert.True(msg == null);
	}
}

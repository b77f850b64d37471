/*
 * Builds the title screen and carries the app from start-up to the login scene. InitScene runs the
 * base init hooks, initialises the crash-report and analytics integrations, sound, ranking popups
 * and global state, and wires the title message buttons. It then starts a chain of delayed
 * string-based Invoke calls. On mobile the chain runs push registration, PushHandlerDelegate,
 * InitNaverSDK, CheckPermission and then MoveLoginScene; elsewhere it runs PushHandlerDelegate and
 * then MoveLoginScene. MoveLoginScene reaches EndLogo, which changes to "Login" with a fade.
 */
using UnityEngine;
using System;

/// <summary>
/// タイトル画面を生成する
/// </summary>
public class TitleScene : SceneBase
{
	/// <summary>
	/// Cleared after the first InitScene on this instance, so the "splash_complete" event is logged
	/// once per instance.
	/// </summary>
	private bool _isFirst = true;
	
	public TitleScene() : base() { }
	
	public override void InitScene()
	{
		SceneDirector.Instance.InitSceneDirector();
		Log.Normal("TitleScene.InitSceneDirector");
		UnityEngine.Camera.main.backgroundColor = UnityEngine.Color.black;
		
		this.InitSceneStart();
		Log.Normal("TitleScene.InitSceneStart");
		
		// UACrash初期化
		CrashReportIntegration.Instance.Initialize();
		Log.Normal("TitleScene.CrashReportIntegration");
		
		// Analytics初期化
		AnalyticsIntegration.Instance.Initialize();
		Log.Normal("TitleScene.AnalyticsIntegration");
		
		// サウンドをロード
		SoundManager.Instance.LoadSound();
		Log.Normal("TitleScene.SoundManager");
		
		PopupIncomeRanking.ResetUpdate();
		Log.Normal("TitleScene.PopupIncomeRanking");
		PopupGuildRanking.ResetUpdate();
		Log.Normal("TitleScene.PopupGuildRanking");
		PopupLevelRanking.ResetUpdate();
		Log.Normal("TitleScene.PopupLevelRanking");
		PopupGuildFacilitySupportRanking.ResetUpdate();
		Log.Normal("TitleScene.PopupGuildFacilitySupportRanking");

		Global.Instance.Init();
		Log.Normal("TitleScene.Global");

		if (_isFirst)
		{
			_isFirst = false;
			
			// 最初のプレイ時間
			AnalyticsIntegration.Instance.LogFirstTimeExperience("splash_complete");
			Log.Normal("TitleScene.LogFirstTimeExperience");
		}
		
		// タイトル画面　メッセージ
		SceneDirector.BuildButtonMessage(this._root, this, "Message");
		Log.Normal("TitleScene.BuildButtonMessage");
		
		// プッシュハンドラ登録
		if(Application.isMobilePlatform)
		{
			PushHandler.Instance.RegisterPush(PushHandlerDelegate);
			Log.Normal("TitleScene.RegisterPush");
		}
		else
		{
			// Without push registration, the same handler runs after 0.5 seconds. Invoke finds it
			// by name, so renaming PushHandlerDelegate breaks this call.
			Invoke("PushHandlerDelegate", 0.5f);
		}
		
		Tutorial.RemoveTutorial();
		Scenario.RemoveScenario();
		
		this.InitSceneEnd();
		Log.Normal("TitleScene.InitSceneEnd");
	}
	
	public override void EnterScene()
	{
		this.EnterSceneStart();
		
		this.EnterSceneEnd();
	}

	void StartLogo()
	{
		this.EndLogo(null);
	}

	void EndLogo(GameObject obj)
	{
		SceneDirector.ChangeScene("Login",SceneDirector.LoadingType.Fade);
	}
	
	/// <summary>
	/// Only a button whose GameObject is named "Skip" ends the title early; any other button is
	/// ignored.
	/// </summary>
	void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Skip"))
		{
			EndLogo(null);
		}
	}
	
	/**
	* ログイン画面へ移行する
	*/
	void MoveLoginScene()
	{
		Log.Normal("TitleScene.MoveLoginScene - 1");

		// Login is reached through StartLogo and then EndLogo after a further 0.1 seconds.
		Invoke("StartLogo", 0.1f);
		Log.Normal("TitleScene.MoveLoginScene - 2");
		
	}
	void ShowSkip()
	{
		// Throws if _root has no child named "Skip".
		_root.transform.Find("Skip").gameObject.SetActive(true);
	}

	/// <summary>
	/// Settles the stored language before the common language table loads.
	/// </summary>
	void InitLanguage()
	{
		Log.Normal("TitleScene.InitLanguage - 1");
		Option.Language language = Option.GetLanguage();
		Log.Normal("TitleScene.InitLanguage - 2");
		
		// In the editor, only an unset language is changed, and it defaults to Korean.
		if (Application.isEditor)
		{
			Log.Normal("TitleScene.InitLanguage - 3");
			if (language == Option.Language.Unknown)
			{
				Log.Normal("TitleScene.InitLanguage - 4");
				language = Option.Language.Korean;
				Option.SetLanguage(language);
			}
		}
		else
		{
			Log.Normal("TitleScene.InitLanguage - 5");
			if (language == Option.Language.Unknown)
			{
				Log.Normal("TitleScene.InitLanguage - 6");
				// Any Chinese system variant maps to Chinese, Korean maps to Korean, and every
				// other system language maps to English.
				if(Application.systemLanguage == SystemLanguage.ChineseTraditional ||
				   Application.systemLanguage == SystemLanguage.ChineseSimplified ||
				   Application.systemLanguage == SystemLanguage.Chinese)
				{
					language = Option.Language.Chinese;
				}
				else if(Application.systemLanguage == SystemLanguage.Korean)
				{
					language = Option.Language.Korean;
				}
				else
				{
					language = Option.Language.English;
				}
		
				Option.SetLanguage(language);
			}
			else if(language >= Option.Language.Japanese)
			{
				Log.Normal("TitleScene.InitLanguage - 7");
				if(Application.systemLanguage == SystemLanguage.ChineseTraditional ||
				   Application.systemLanguage == SystemLanguage.ChineseSimplified ||
				   Application.systemLanguage == SystemLanguage.Chinese)
				{
					language = Option.Language.Chinese;
				}
				else if(Application.systemLanguage == SystemLanguage.Korean)
				{
					language = Option.Language.Korean;
				}
				else
				{
					language = Option.Language.English;
				}
		
				Option.SetLanguage(language);
			}
		}
		
		Log.Normal("TitleScene.InitLanguage - 10");
		TableManager.Instance.LoadCommonLanguage();
		Log.Normal("TitleScene.InitLanguage - 11");
	}

	/**
	 * プッシュハンドラ
	 */
	void PushHandlerDelegate()
	{
		Log.Normal("TitleScene.PushHandlerDelegate - 1");
		
		InitLanguage();
		
		if(Application.isMobilePlatform)
		{
			Invoke("InitNaverSDK", 0.2f);
		}
		else
		{
			Invoke("MoveLoginScene", 0.2f);
		}
		
		Log.Normal("TitleScene.PushHandlerDelegate - 2");
	}
	
	void InitNaverSDK()
	{
		Log.Normal("TitleScene.InitNaverSDK - 1");
		Invoke("CheckPermission", 0.2f);
		Log.Normal("TitleScene.InitNaverSDK - 2");
	}

	void CheckPermission()
	{
		// Only the exact string "FALSE" (the default) triggers the check; any other stored value
		// goes straight to login.
		string status = Option.GetOption(Option.OptionType.Read_Permission, "FALSE");
		
		if( status.Equals("FALSE") )
		{
			if ( !UniAndroidPermission.IsPermitted (AndroidPermission.READ_EXTERNAL_STORAGE) )
			{
				GameObject msg = MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, TableManager.CommonString(100023), this.callbackRequestPermission);
				MsgBox.Instance.ChangeLabelButton(msg, 100012, 100011);
				// Returns without scheduling login; the message-box callback continues the chain
				// through RequestPermission.
				return;
			}
			// Records that permission is already granted, so later runs skip the check.
			Option.SetOption(Option.OptionType.Read_Permission, "TRUE");
		}
		Invoke("MoveLoginScene", 0.2f);
	}

	void callbackRequestPermission(GameObject obj, UIButton btn)
	{
		// Schedules the request before closing the box; the pressed button is not inspected.
		Invoke("RequestPermission", 0.2f);
		
		MsgBox.Instance.Close(obj);
	}

	void RequestPermission()
	{
		// Stored before the request, so the prompt is not shown again whatever the user answers.
		Option.SetOption(Option.OptionType.Read_Permission, "TRUE");
		
		UniAndroidPermission.RequestPremission (AndroidPermission.READ_EXTERNAL_STORAGE, delegate {
			Log.Normal ("READ_EXTERNAL_STORAGE is Success");
		}, delegate {
			Log.Normal ("READ_EXTERNAL_STORAGE id Not");
		});

		// Login is scheduled without waiting for either permission callback.
		Invoke("MoveLoginScene", 0.2f);
	}

	public override void InitSceneStart()
	{
		base.InitSceneStart();
	}

	public override void InitSceneEnd()
	{
		base.InitSceneEnd();
	}

	public override void EnterSceneStart()
	{
		base.EnterSceneStart();
	}

	public override void EnterSceneEnd()
	{
		base.EnterSceneEnd();
	}

}

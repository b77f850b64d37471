/*
 * An options popup. InitPopup copies stored settings into local fields, and Message flips those
 * fields when buttons are clicked. UpdateCheckOption mirrors the fields into check sprites, and
 * CloseOption writes them back. The volume sliders are the exception: they change the sound
 * manager live and are saved on close. Platform login buttons open a modal cover and start a
 * Facebook or game-services login. The result then runs through callBackIntegration, a server
 * request, IntergrationAck and a yes/no box, which may switch the account and restart at the Title
 * scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// InitPopup must run before Message or CloseOption, because the slider, sprite and transform
/// fields it fills are used without null checks.
/// </summary>
public class PopupOption : PopupBase
{
	private UISlider _bgmSlider;			// 배경음악 슬라이드
	private UISlider _seSlider;				// 효과음 슬라이드

	/// <summary>
	/// Working copies of the settings: loaded in InitPopup, edited by Message, and committed only
	/// in CloseOption.
	/// </summary>
	private bool _pushEnable = true;        // Push 메시지 수신 여부.
	private bool _pushWorldBossEnable = true;        // Push 메시지 수신 여부.
	private bool _isPvpAutoSave = true;		// PVP 자동 저장 여부.
	private bool _pushPubUpdate = true;				// 재료 생산 알림.
	private bool _pushSearchWorldComplete = true;	// 광산 탐색 완료 알림.
	private bool _pushFullReport = true;			// 창고 가득참 알림.
	private bool _lowQuality = false;				// 저화질 모드.
	private bool _screenSleep = false;				// 화면 절전 허용 모드.
	private bool _boys = false;				// 이미지 최소화 모드.
	/// <summary>
	/// True selects the Full resolution choice and false selects LetterBox; UpdateCheckOption
	/// always gives their two check sprites opposite states.
	/// </summary>
	private bool _isFullScreen;					// 풀스크린 모드.

	/// <summary>
	/// Check marks whose active state mirrors the matching bool; they are refreshed only when
	/// UpdateCheckOption runs.
	/// </summary>
	private UISprite _spritePushEnable;
	private UISprite _spritePushWorldBossEnable;
	private UISprite _spritePushPubUpdate;
	private UISprite _spritePushSearchWorldComplete;
	private UISprite _spritePushFullReport;
	private UISprite _spriteLowQuality;
	private UISprite _spriteScreenSleep;
	private UISprite _spriteBoys;
	private UISprite _spriteLetterBox;
	private UISprite _spriteFull;

	/// <summary>
	/// Language picked in the combo box; on close it is compared with the stored language to decide
	/// whether a restart prompt is needed.
	/// </summary>
	private Option.Language _curLanguage;
	/// <summary>
	/// Enum names of the selectable languages in enum order; combo indexes map directly into this
	/// list.
	/// </summary>
	private List<string> _comboList = new List<string>();

	/// <summary>
	/// Login buttons that UpdatePlatformState shows or hides per platform.
	/// </summary>
	private Transform _facebook;			// 페이스북
	private Transform _googlePlay;			// 구글 플레이.
	private Transform _gameCenter;			// 게임 센터.

	private Transform _accountMove;			// 계정 이전 UI.

	/// <summary>
	/// When true, the next UpdatePlatformState call shows the logged-out Facebook label regardless
	/// of FacebookManager.IsLogin, then resets the flag.
	/// </summary>
	private bool _isFacebookLogout;			// facebook logout 호출 이유 처리.

	// 팝업 초기화.
	public void InitPopup()
	{
		// The two server-backed push flags and PVP auto-save come from game data; the rest come
		// from Option storage.
		this._pushEnable = Global.Instance._GameData._pushEnable;
		this._pushWorldBossEnable = Global.Instance._GameData._pushWorldBossEnable;
		this._isPvpAutoSave = Global.Instance._GameData._isPvpAutoSave;
		// Stored values are ints and only exactly 1 reads as true; the defaults are 1 for the
		// three local notices and 0 for the display settings.
		this._pushPubUpdate = (Option.GetOption(Option.OptionType.PushPubUpdate, 1) == 1) ? true : false;
		this._pushSearchWorldComplete = (Option.GetOption(Option.OptionType.PushSearchWorldComplete, 1) == 1) ? true : false;
		this._pushFullReport = (Option.GetOption(Option.OptionType.PushFullReport, 1) == 1) ? true : false;
		this._lowQuality = (Option.GetOption(Option.OptionType.LowQuality, 0) == 1) ? true : false;
		this._screenSleep = (Option.GetOption(Option.OptionType.ScreenSleep, 0) == 1) ? true : false;
		this._boys = (Option.GetOption(Option.OptionType.Boys, 0) == 1) ? true : false;
		this._isFullScreen = (Option.GetOption(Option.OptionType.FullScreen, 0) == 1) ? true : false;

		// 배경음악.
		this._bgmSlider = this.transform.Find("Music").Find("Slider").GetComponent<UISlider>();
		// 효과음.
		this._seSlider = this.transform.Find("EffectSound").Find("Slider").GetComponent<UISlider>();

		// 배경음악.
		this._bgmSlider.value = SoundManager.Instance.GetBGMVolume();
		// onChange applies the BGM volume live while the slider moves.
		EventDelegate.Add(this._bgmSlider.onChange, this.OnBGMVolumChange);

		// 효과음.
		this._seSlider.value = SoundManager.Instance.GetSEVolume();
		// SE changes apply live through onChange; releasing the drag also runs
		// OnSEVolumChangeFinish once.
		this._seSlider.onDragFinished = this.OnSEVolumChangeFinish;
		EventDelegate.Add(this._seSlider.onChange, this.OnSEVolumChange);

		// 체크
		this._spritePushEnable = this.transform.Find("EventNotice").Find("Check").GetComponent<UISprite>();
		this._spritePushWorldBossEnable = this.transform.Find("WorldBossNotice").Find("Check").GetComponent<UISprite>();
		this._spritePushPubUpdate = this.transform.Find("PubNotice").Find("Check").GetComponent<UISprite>();
		this._spritePushSearchWorldComplete = this.transform.Find("SearchNotice").Find("Check").GetComponent<UISprite>();
		this._spritePushFullReport = this.transform.Find("ReportNotice").Find("Check").GetComponent<UISprite>();
		this._spriteLowQuality = this.transform.Find("LowQuality").Find("Check").GetComponent<UISprite>();
		this._spriteScreenSleep = this.transform.Find("ScreenSleep").Find("Check").GetComponent<UISprite>();
		this._spriteBoys = this.transform.Find("Boys").Find("Check").GetComponent<UISprite>();
		this._spriteLetterBox = this.transform.Find("ResolutionOption").Find("LetterBox").Find("Check").GetComponent<UISprite>();
		this._spriteFull = this.transform.Find("ResolutionOption").Find("Full").Find("Check").GetComponent<UISprite>();

		// Every sprite must be found before this call, since it dereferences each one.
		this.UpdateCheckOption();

		// BundleVersion 표시.
		UILabel version = this.transform.Find("Version").Find("StaticLabel").GetComponent<UILabel>();
		version.text = VoxelBusters.Utility.PlayerSettings.GetBundleVersion();

		// 재화 표시.
		UILabel cash = this.transform.Find("Cash").Find("Count").GetComponent<UILabel>();
		// N0 adds group separators and no decimals in the current culture, e.g. 1234567 shows as
		// 1,234,567 under an English culture.
		cash.text = string.Format("{0:N0}", Global.Instance._GameData._cash);

		cash = this.transform.Find("EventCash").Find("Count").GetComponent<UILabel>();
		cash.text = string.Format("{0:N0}", Global.Instance._GameData._eventCash);

		// 프로필
		this._facebook = this.transform.Find("FacebookLogin");
		this._googlePlay = this.transform.Find("GoogleLogin");
		this._gameCenter = this.transform.Find("AppleLogin");

		this._accountMove = this.transform.Find("AccountMove");
		// The account move UI is always hidden when the popup opens.
		this._accountMove.gameObject.SetActive(false);

		// Needs the three login transforms found above.
		this.UpdatePlatformState();

		this._curLanguage = Option.GetLanguage();
		SimpleComboBox combo= this.transform.Find("LanguageSetting").Find("List").GetComponent<SimpleComboBox>();
		UIButton but = combo.transform.Find("DropDown").GetComponent<UIButton>();

		this._comboList.Clear();

		// USING_LANG is a comma-separated list of language enum values written as integers; empty
		// entries are dropped, so "3,,5" yields "3" and "5".
		string[] usingLang = Global.Instance.GetEnvironmentConfig("USING_LANG").Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
		if (usingLang != null)
		{
			List<string> usingLangList = new List<string>(usingLang);
			if (usingLangList != null && usingLangList.Count > 0)
			{
				// Walks every language from Korean up to Max and keeps those whose integer value
				// appears in the config, so the combo order follows the enum, not the config.
				for (Option.Language lang = Option.Language.Korean; lang < Option.Language.Max; ++lang)
				{
					if (usingLangList.Contains(Convert.ToInt32(lang).ToString()))
					{
						this._comboList.Add(lang.ToString());
					}
				}
			}
		}

		// Fallback when the config names no known language: offer every language before Global.
		if (this._comboList.Count < 1)
		{
			for (Option.Language lang = Option.Language.Korean; lang < Option.Language.Global; ++lang)
			{
				this._comboList.Add(lang.ToString());
			}
		}

		but.isEnabled = true;

		int index = 0;
		Option.Language curlang = Option.Language.Korean;

		// index becomes the current language's position in the list; if the language is absent,
		// index stays 0 and the first listed language is selected.
		if (this._comboList.Contains(this._curLanguage.ToString()))
		{
			foreach (string lang in this._comboList)
			{
				if (this._curLanguage.ToString().Equals(lang))
				{
					break;
				}
				++index;
			}
		}
		else
		{
			index = 0;
		}					

		// Converts the selected entry back to its enum value; curlang stays Korean if no enum name
		// matches.
		for (Option.Language lang = Option.Language.Korean; lang < Option.Language.Max; ++lang)
		{
			if(this._comboList[index].Equals(lang.ToString()))
			{
				curlang = lang;
				break;
			}
		}

		combo.InitComboBox(this._comboList, this.SelectLanguage, index);

		// If the stored language was not offered, the first listed one is stored at once so that
		// the stored and displayed choices agree.
		if (this._curLanguage != curlang)
		{
			Option.SetLanguage(curlang);
			this._curLanguage = curlang;
		}

		// The user-code label shows only when LABEL_USERCODE is exactly "1"; the cash variable is
		// reused for this label.
		if (TableManager.Instance.GetGameConfig("LABEL_USERCODE") == "1")
		{
			cash = this.transform.Find("UserCode").GetComponent<UILabel>();
			cash.gameObject.SetActive(true);
			cash.text = Global.Instance.GetUserCode();
		}
		else
		{
			cash = this.transform.Find("UserCode").GetComponent<UILabel>();
			cash.gameObject.SetActive(false);
		}
	}
	
	//--------------------------------------------------------
    // function		: OnBGMVolumChange
    // description	: 배경음악 볼륨변화 
    // parameter	: nothing
    // return		: nothing
    //-------------------------------------------------------- 
	private void OnBGMVolumChange()
	{
		SoundManager.Instance.SetBGMVolume(this._bgmSlider.value);
	}
	
	//--------------------------------------------------------
    // function		: OnSEVolumChange
    // description	: 효과음 볼륨변화 
    // parameter	: nothing
    // return		: nothing
    //-------------------------------------------------------- 
	private void OnSEVolumChange()
	{
		SoundManager.Instance.SetSEVolume(this._seSlider.value);
	}
	
	//--------------------------------------------------------
    // function		: OnSEVolumChangeFinish
    // description	: 효과음 볼륨변화 마무리 이벤트
    // parameter	: nothing
    // return		: nothing
    //-------------------------------------------------------- 
	private void OnSEVolumChangeFinish()
	{
		// Passes the final SE volume to the UI sounds of the current scene, then plays the check
		// sound effect.
		SceneDirector.GetCurScene().UpdateALLUIPlaySoundVolume(SoundManager.Instance.GetSEVolume());
		SoundManager.Instance.PlayCheckSE();
	}

	/// <summary>
	/// Shows each check sprite when its flag is true; call this after every flag change, since the
	/// sprites never read the flags themselves.
	/// </summary>
	private void UpdateCheckOption()
	{
		this._spritePushEnable.gameObject.SetActive(this._pushEnable);
		this._spritePushWorldBossEnable.gameObject.SetActive(this._pushWorldBossEnable);
		this._spritePushPubUpdate.gameObject.SetActive(this._pushPubUpdate);
		this._spritePushSearchWorldComplete.gameObject.SetActive(this._pushSearchWorldComplete);
		this._spritePushFullReport.gameObject.SetActive(this._pushFullReport);
		this._spriteLowQuality.gameObject.SetActive(this._lowQuality);
		this._spriteScreenSleep.gameObject.SetActive(this._screenSleep);

		this._spriteBoys.gameObject.SetActive(this._boys);

		this._spriteLetterBox.gameObject.SetActive(this._isFullScreen ? false : true);
		this._spriteFull.gameObject.SetActive(this._isFullScreen);
	}

	/// <summary>
	/// Android shows the Google button with a signed-in or signed-out label. iOS hides Game Center
	/// once a login ID exists. Other platforms hide all three buttons. The Facebook label is set on
	/// every platform.
	/// </summary>
	private void UpdatePlatformState()
	{
		UILabel text = null;

		// 안드로이드: 페이스북 -> 구글. 
		if (Application.platform == RuntimePlatform.Android)
		{
			this._googlePlay.gameObject.SetActive(true);
			this._gameCenter.gameObject.SetActive(false);

			text = this._googlePlay.Find("Label").GetComponent<UILabel>();
			if (GameServicesManager.Instance.IsAuthenticated() == true)
			{
				text.text = TableManager.String(55020);
			}
			else
			{
				text.text = TableManager.String(55011);
			}
		}
		// 애플: 페이스북 -> 게임센터.
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this._googlePlay.gameObject.SetActive(false);

			text = this._gameCenter.Find("Label").GetComponent<UILabel>();
			// A non-empty LoginID hides the button; GameServicesLogout and the Close path of
			// IntergrationGameCenter clear it, which brings the button back.
			if (GameServicesManager.LoginID.Length > 0)
			{
				this._gameCenter.gameObject.SetActive(false);
			}
			else
			{
				this._gameCenter.gameObject.SetActive(true);
				text.text = TableManager.String(55012);
			}
		}
		// 그 외: 모두 숨김.
		else
		{
			this._facebook.gameObject.SetActive(false);
			this._googlePlay.gameObject.SetActive(false);
			this._gameCenter.gameObject.SetActive(false);
		}

		text = this._facebook.Find("Label").GetComponent<UILabel>();
		if (this._isFacebookLogout == true)
		{
			text.text = TableManager.String(55010);
		}
		else
		{
			if (FacebookManager.IsLogin == true)
			{
				text.text = TableManager.String(55019);
			}
			else
			{
				text.text = TableManager.String(55010);
			}
		}

		// One-shot flag: cleared so that later refreshes follow FacebookManager.IsLogin again.
		this._isFacebookLogout = false;
	}

	/// <summary>
	/// Combo callback that only updates _curLanguage; the stored language changes later, in
	/// ChangeLanguage. select must be a valid index into _comboList.
	/// </summary>
	public void SelectLanguage(int select)
	{
		for (Option.Language lang = Option.Language.Korean; lang < Option.Language.Max; ++lang)
		{
			if (this._comboList[select].Equals(lang.ToString()))
			{
				this._curLanguage = lang;
				break;
			}
		}
	}

	// 팝업 닫기.
    private void CloseOption()
    {
		// 푸쉬메세지 설정이 기존 설정값이랑 다르면 서버에 전송.
		if (this._pushEnable != Global.Instance._GameData._pushEnable ||
			this._pushWorldBossEnable != Global.Instance._GameData._pushWorldBossEnable)
		{
			// Push flags go to the server only when either differs from game data; the PVP
			// auto-save flag is copied back inside this same branch.
			WWWOptionChange www = WebConnector.Instance.Add<WWWOptionChange>();
			www._inputParam._pushEnable = (byte)(this._pushEnable ? 1 : 0);
			www._inputParam._pushWorldBossEnable = (byte)(this._pushWorldBossEnable ? 1 : 0);
			www.Req();

			Global.Instance._GameData._pushEnable = this._pushEnable;
			Global.Instance._GameData._pushWorldBossEnable = this._pushWorldBossEnable;
			Global.Instance._GameData._isPvpAutoSave = this._isPvpAutoSave;
		}

		// Local settings are written every time, as 1 or 0, whether or not they changed.
		Option.SetOption(Option.OptionType.PushPubUpdate, this._pushPubUpdate ? 1 : 0);
		Option.SetOption(Option.OptionType.PushSearchWorldComplete, this._pushSearchWorldComplete ? 1 : 0);
		Option.SetOption(Option.OptionType.PushFullReport, this._pushFullReport ? 1 : 0);
		Option.SetOption(Option.OptionType.LowQuality, this._lowQuality ? 1 : 0);
		Option.SetOption(Option.OptionType.ScreenSleep, this._screenSleep ? 1 : 0);
		Option.SetOption(Option.OptionType.Boys, this._boys ? 1 : 0);
		Option.SetOption(Option.OptionType.FullScreen, this._isFullScreen ? 1 : 0);

		SceneDirector.Instance.ChangeScreen();

	    // Low quality caps the frame rate at 30; otherwise the target is 60.
	    if (this._lowQuality == true)
	    {
		    Application.targetFrameRate = 30;
	    }
		else
        {
            Application.targetFrameRate = 60;
        }

        // Allowing sleep hands the timeout to the OS setting; otherwise the screen is kept on.
        if (this._screenSleep == true)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
      	else
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
		
		SoundManager.Instance.SaveVolum();

		Option.Language lang = Option.GetLanguage();
		// A language change needs a restart, so this popup stays open behind a yes/no box and
		// ChangeLanguage closes it.
		if (this._curLanguage != lang)
		{
			// Yes, No 메시지 출력.
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, TableManager.String(53546), this.ChangeLanguage);
		}
		else
		{
			// 팝업 아이콘을 닫음.
			PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.Close);
		}
    }

	// 언어 변경 메시지 박스의 메시지 receiver.
	private void ChangeLanguage(GameObject obj, UIButton btn)
	{
		// Yes stores the chosen language and reloads from the Title scene; any other button leaves
		// the stored language unchanged. Both paths close the box and this popup.
		if (btn.gameObject.name.Equals("Yes"))
		{
			// 언어 변경.
			Option.SetLanguage(this._curLanguage);

			// 리소스 초기화.	
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}
		else if (btn.gameObject.name.Equals("Close"))
		{
			// 아무 처리도 하지 않음.
		}

		// 메시지 박스 닫기.
		MsgBox.Instance.Close(obj);
	
		// 팝업 아이콘을 닫음.
		PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.Close);
	}

	// 메시지 받는 부분.
	public override void Message(UIButton btn)
	{
		// Dispatches on the clicked button's GameObject name, so renaming a button in the prefab
		// silently drops its handler. Toggles change only the local copy and the check sprites.
		if (btn.gameObject.name.Equals("Close") == true ||
			btn.gameObject.name.Equals("OK") == true)
		{
			this.CloseOption();
		}
		else if (btn.gameObject.name.Equals("EventNotice") == true)
		{
			this._pushEnable = !this._pushEnable;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("PubNotice") == true)
		{
			this._pushPubUpdate = !this._pushPubUpdate;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("SearchNotice") == true)
		{
			this._pushSearchWorldComplete = !this._pushSearchWorldComplete;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("ReportNotice") == true)
		{
			this._pushFullReport = !this._pushFullReport;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("WorldBossNotice") == true)
		{
			this._pushWorldBossEnable = !this._pushWorldBossEnable;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("LowQuality") == true)
		{
			this._lowQuality = !this._lowQuality;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("ScreenSleep") == true)
		{
			this._screenSleep = !this._screenSleep;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("Boys") == true)
		{
			this._boys = !this._boys;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("LetterBox") == true)
		{
			// LetterBox and Full act as a radio pair: each sets the flag rather than flipping it.
			this._isFullScreen = false;
			this.UpdateCheckOption();
		}
		else if (btn.gameObject.name.Equals("Full") == true)
		{
			this._isFullScreen = true;
			this.UpdateCheckOption();
		}
		// SNS 로그인.
		else if (btn.gameObject.name.Equals("FacebookLogin") == true)
		{
			// When logged in, this logs out and shows the logged-out label at once. Otherwise a
			// modal login cover stays up until callBackIntegration closes it.
			if (FacebookManager.IsLogin == true)
			{
				FacebookManager.Instance.Logout(false);

				this._isFacebookLogout = true;
				this.UpdatePlatformState();
			}
			else
			{
				PopupPlatformLogin popup = PopupManager.Instance.Show<PopupPlatformLogin>(PopupManager.PopupType.PlatformLogin,Define.PopupAnimation.None, true);

				popup.InitPopup();

				FacebookManager.Instance.Login(this.callBackIntegration);
			}
		}
		else if (btn.gameObject.name.Equals("GoogleLogin") == true)
		{
			if (GameServicesManager.Instance.IsAuthenticated() == true)
			{
				// Invoke calls by method name, so the GameServicesLogout string must match that
				// method; the logout runs 0.1 seconds after the message box opens.
				this.Invoke("GameServicesLogout", 0.1f);
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54814);
			}
			else
			{
				PopupPlatformLogin popup = PopupManager.Instance.Show<PopupPlatformLogin>(PopupManager.PopupType.PlatformLogin,Define.PopupAnimation.None, true);

				popup.InitPopup();

				GameServicesManager.Instance.Login(this.callBackIntegration);
			}
		}
		else if (btn.gameObject.name.Equals("AppleLogin") == true)
		{
			// No logged-in branch here, because UpdatePlatformState hides this button once a login
			// ID exists.
			PopupPlatformLogin popup = PopupManager.Instance.Show<PopupPlatformLogin>(PopupManager.PopupType.PlatformLogin,Define.PopupAnimation.None, true);

			popup.InitPopup();

			GameServicesManager.Instance.Login(this.callBackIntegration);
		}
		else if (btn.gameObject.name.Equals("Help") == true)
		{
			// Help opens only on mobile platforms; elsewhere the click does nothing.
			if (Application.isMobilePlatform == true)
			{
				string helpUrl = TableManager.Instance.GetGameConfig("HELP_URL");
				HelpShiftManager.Instance.ShowUrl(helpUrl);
			}
		}
		else if (btn.gameObject.name.Equals("Cafe") == true)
		{
			// The string table entry wins and LINK_GAMEHOME is the fallback; if both are empty,
			// nothing opens.
			string url = TableManager.String(2010038);
			if (string.IsNullOrEmpty(url) == true)
			{
				url = TableManager.Instance.GetGameConfig("LINK_GAMEHOME");
			}

			if (url.Length == 0)
			{
				if (Application.isMobilePlatform == true)
				{
				}
			}
			else
			{
				PopupUniWebView popup = PopupManager.Instance.Show<PopupUniWebView>(PopupManager.PopupType.WebView, Define.PopupAnimation.None, true);

				popup.InitPopup(url, null);
			}
		}
		else if(btn.gameObject.name.Equals("Copy") == true)
		{
			// Copies the user code to the clipboard and shows a short message at the top of the
			// screen.
			UniClipboard.SetText(Global.Instance.GetUserCode());
			InstanceMsg.Instance.AddMsg(53722, InstanceMsg.Position.Top, 1.0f);
		}
	}

	/// <summary>
	/// Clears LoginID before logging out, so the UpdatePlatformState run 0.1 seconds later sees the
	/// unlinked state.
	/// </summary>
	private void GameServicesLogout()
	{
		GameServicesManager.LoginID = string.Empty;
		GameServicesManager.Instance.Logout();
		this.Invoke("UpdatePlatformState", 0.1f);
	}

	/// <summary>
	/// Shared callback for both login managers: it always closes the login cover first. On failure
	/// it undoes a Facebook login and reports the error. On success it stores the platform id and
	/// type in Global and queues SendIntergration. Any other state only closes the cover.
	/// </summary>
	private void callBackIntegration(ConnectParamInput.LoginType loginType, LoginManager.LOGIN_STATE state)
	{
		PopupManager.Instance.Close(PopupManager.PopupType.PlatformLogin, Define.PopupAnimation.None);

		if (state == LoginManager.LOGIN_STATE.LOGIN_FAIL)
		{
			if (loginType == ConnectParamInput.LoginType.Facebook)
			{
				FacebookManager.Instance.Logout(true);
			}

			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54813);
		}
		else if (state == LoginManager.LOGIN_STATE.LOGIN_SUCCESS)
		{
			// sp의 updateSnsId에서 using된 user_id는 둘을 case로 나누어도 같은 컬럼명 이므로.
			// 굳이 if문으로 case 나누지말고 여기서 값 세팅해 서버에 보냄.
			if(loginType == ConnectParamInput.LoginType.Facebook)
			{
				Global.Instance._intergrationID = FacebookManager.UserId;
			}
			else if(loginType == ConnectParamInput.LoginType.GooglePlay || loginType == ConnectParamInput.LoginType.GameCenter)
			{
				Global.Instance._intergrationID = GameServicesManager.UserId;
			}

			// 채널에 따라 loginType을 다르게 지정.
			Global.Instance._intergrationType = loginType;

			// 서버 통신.
			this.Invoke("SendIntergration", 0.1f);
		}

	}

	/// <summary>
	/// Sends the link request with request type 0, after the 0.1 second delay set in
	/// callBackIntegration.
	/// </summary>
	private void SendIntergration()
	{
		WWWIntergration www = WebConnector.Instance.Add<WWWIntergration>();
		www._inputParam._requestType = 0;
		www.Req();
	}

	/// <summary>
	/// If the platform id is already tied to another account, the saved base key may become the new
	/// GuestID, using a yes/no handler chosen by login type. The SELF result is handled only for
	/// GooglePlay. Any other result counts as linked: game-services types store LoginID, and the
	/// buttons refresh 0.1 seconds later.
	/// </summary>
	public void IntergrationAck(IntergrationParamOutput response)
	{
		if(response._result == WWWData.STATE.STATE_ALREADY_PLATFORM_INTERGRATION)
		{
			Global.Instance._intergrationChangeGuestID = response._baseKey;

			if(Global.Instance._intergrationType == ConnectParamInput.LoginType.Facebook)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 54811, this.IntergrationFacebook);
			}
			else if(Global.Instance._intergrationType == ConnectParamInput.LoginType.GooglePlay)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 54811, this.IntergrationGooglePlus);
			}
			else if(Global.Instance._intergrationType == ConnectParamInput.LoginType.GameCenter)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 54811, this.IntergrationGameCenter);
			}
		}
		else if(response._result == WWWData.STATE.STATE_ALREADY_PLATFORM_INTERGRATION_SELF)
		{
			Global.Instance._intergrationChangeGuestID = response._baseKey;

			if(Global.Instance._intergrationType == ConnectParamInput.LoginType.GooglePlay)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 53602, this.IntergrationGooglePlusNew);
			}
		}
        else
        {
			if(Global.Instance._intergrationType == ConnectParamInput.LoginType.Facebook)
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54812);
			}
			else if(Global.Instance._intergrationType == ConnectParamInput.LoginType.GooglePlay)
			{
				GameServicesManager.LoginID = Global.Instance._intergrationID;
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54812);
			}
			else if(Global.Instance._intergrationType == ConnectParamInput.LoginType.GameCenter)
			{
				GameServicesManager.LoginID = Global.Instance._intergrationID;
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54812);
			}

			// facebook 아이콘 갱신을 위함.
			this.Invoke("UpdatePlatformState", 0.1f);
		}
	}

	/// <summary>
	/// Yes switches to the linked account: GuestID and the last-login values are overwritten,
	/// Facebook is logged out and the game restarts at Title. Close undoes the game-services login
	/// after 0.1 seconds and shows the failure message.
	/// </summary>
	public void IntergrationGooglePlus(GameObject obj, UIButton btn)
	{
		if(btn.gameObject.name.Equals("Yes") == true)
		{
			Global.GuestID = Global.Instance._intergrationChangeGuestID;
			Global.LastLoginID = Global.Instance._intergrationID;
			Global.LastLoginType = ConnectParamInput.LoginType.GooglePlay;

			GameServicesManager.LoginID = Global.Instance._intergrationID;
            FacebookManager.Instance.Logout(true);

			// 리소스 초기화를 변경된 GuestID로 보냄.
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}
		else if(btn.gameObject.name.Equals("Close") == true)
		{
			this.Invoke("GameServicesLogout", 0.1f);
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54813);
		}

		MsgBox.Instance.Close(obj);
	}

	/// <summary>
	/// The same steps as IntergrationGooglePlus, reached from the SELF result behind a different
	/// prompt.
	/// </summary>
	public void IntergrationGooglePlusNew(GameObject obj, UIButton btn)
	{
		if(btn.gameObject.name.Equals("Yes") == true)
		{
			Global.GuestID = Global.Instance._intergrationChangeGuestID;
			Global.LastLoginID = Global.Instance._intergrationID;
			Global.LastLoginType = ConnectParamInput.LoginType.GooglePlay;

			GameServicesManager.LoginID = Global.Instance._intergrationID;
            FacebookManager.Instance.Logout(true);

			// 리소스 초기화를 변경된 GuestID로 보냄.
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}
		else if(btn.gameObject.name.Equals("Close") == true)
		{
			this.Invoke("GameServicesLogout", 0.1f);
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54813);
		}

		MsgBox.Instance.Close(obj);
	}

	/// <summary>
	/// Game Center variant: on Close it only clears LoginID and refreshes the buttons, rather than
	/// calling GameServicesLogout.
	/// </summary>
	public void IntergrationGameCenter(GameObject obj, UIButton btn)
	{
		if(btn.gameObject.name.Equals("Yes") == true)
		{
			Global.GuestID = Global.Instance._intergrationChangeGuestID;
			Global.LastLoginID = Global.Instance._intergrationID;
			Global.LastLoginType = ConnectParamInput.LoginType.GameCenter;

			GameServicesManager.LoginID = Global.Instance._intergrationID;
            FacebookManager.Instance.Logout(true);

			// 리소스 초기화를 변경된 GuestID로 보냄.
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}
		else if(btn.gameObject.name.Equals("Close") == true)
		{
			GameServicesManager.LoginID = string.Empty;
			this.Invoke("UpdatePlatformState", 0.1f);
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54813);
		}

		MsgBox.Instance.Close(obj);
	}

	/// <summary>
	/// On Yes, the game-services logout is queued by Invoke while the scene change starts at once.
	/// On Close, Facebook logs out and the one-shot flag forces the logged-out label on the delayed
	/// refresh.
	/// </summary>
	public void IntergrationFacebook(GameObject obj, UIButton btn)
	{
		if(btn.gameObject.name.Equals("Yes") == true)
		{
			Global.GuestID = Global.Instance._intergrationChangeGuestID;
			this.Invoke("GameServicesLogout", 0.1f);
			Global.LastLoginID = Global.Instance._intergrationID;
			Global.LastLoginType = ConnectParamInput.LoginType.Facebook;

			// 리소스 초기화를 변경된 GuestID로 보냄.
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}
		else if(btn.gameObject.name.Equals("Close") == true)
		{
			FacebookManager.Instance.Logout(true);
			this._isFacebookLogout = true;
			this.Invoke("UpdatePlatformState", 0.1f);
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 54813);
		}

		MsgBox.Instance.Close(obj);
	}

	/// <summary>
	/// Yes clears GuestID and resets the web connector before reloading from Title; every button
	/// closes the box.
	/// </summary>
	public void callCreate(GameObject obj, UIButton btn)
	{
		if(btn.gameObject.name.Equals("Yes") == true)
		{
			Global.GuestID = string.Empty;
			WebConnector.Instance.init();

			// 리소스 초기화를 변경된 GuestID로 보냄.
			SceneDirector.ChangeScene("Title", SceneDirector.LoadingType.FadeEffect);
		}

		MsgBox.Instance.Close(obj);
	}
}

/// <summary>
/// Modal cover shown during platform login. callBackIntegration closes it through PopupManager, or
/// it closes itself after autoCloseTime seconds when that value is positive; the default of 0
/// disables the timer.
/// </summary>
public class PopupPlatformLogin : PopupBase
{
	// 팝업 초기화.
	public void InitPopup(float autoCloseTime = 0f)
	{
		if (autoCloseTime > 0.0f)
		{
			// Invoke calls by method name, so ClosePopup must keep its name.
			this.Invoke("ClosePopup", autoCloseTime);
		}
	}

	// 팝업 닫기.
	private void ClosePopup()
    {
		PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.None);
    }
}

using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The player's state for this run, the environment settings and the login ids kept on the device.
/// </summary>
public partial class Global
{
	private static Global _instance = null;

	public GameData _GameData = null;

	/// <summary>
	/// Platform id and type being linked to this account (PopupOption).
	/// </summary>
	public string _intergrationID = string.Empty;
	public ConnectParamInput.LoginType _intergrationType = ConnectParamInput.LoginType.Guest;
	public string _intergrationChangeGuestID = string.Empty;

	/// <summary>
	/// Mail pages loaded per tab (PopupMail.eTab) and the time of the mail inquiry.
	/// </summary>
	public int[] _loadedPageNumber = new int[3];
	public DateTime _inquiryTime;

	private Dictionary<string, string> _environment = new Dictionary<string, string>();

	public static Global Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Global();
				_instance.Init();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Guest id, last login id and type outlive the run (PlayerPrefs).
	/// </summary>
	public static string GuestID
	{
		get { return PlayerPrefs.GetString("GuestID", string.Empty); }
		set { PlayerPrefs.SetString("GuestID", value); PlayerPrefs.Save(); }
	}

	public static string LastLoginID
	{
		get { return PlayerPrefs.GetString("LastLoginID", string.Empty); }
		set { PlayerPrefs.SetString("LastLoginID", value); PlayerPrefs.Save(); }
	}

	public static ConnectParamInput.LoginType LastLoginType
	{
		get { return (ConnectParamInput.LoginType)PlayerPrefs.GetInt("LastLoginType", (int)ConnectParamInput.LoginType.Guest); }
		set { PlayerPrefs.SetInt("LastLoginType", (int)value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// Starts afresh: new game data, settings read again.
	/// </summary>
	public void Init()
	{
		_GameData = new GameData();
		_intergrationID = string.Empty;
		_intergrationType = ConnectParamInput.LoginType.Guest;
		_intergrationChangeGuestID = string.Empty;
		_loadedPageNumber = new int[3];
		_inquiryTime = default(DateTime);
		LoadEnvironment();
	}

	public Inventory GetInventory()
	{
		return _GameData._inventory;
	}

	public string GetUserCode()
	{
		return _GameData._userId.ToString();
	}

	/// <summary>
	/// A key missing from Config/Environment gives an empty string.
	/// </summary>
	public string GetEnvironmentConfig(string key)
	{
		string value;
		if (_environment.TryGetValue(key, out value) && value != null)
		{
			return value;
		}
		return string.Empty;
	}

	public void LoadEnvironment()
	{
		_environment.Clear();
		TextAsset text = Resources.Load<TextAsset>("Config/Environment");
		if (text == null)
		{
			Log.Error("Global.LoadEnvironment - Config/Environment missing");
			return;
		}
		_environment = JsonConvert.DeserializeObject<Dictionary<string, string>>(text.text);
	}
}

/*
 * Signs in and loads the whole account. Req sends the stored login type, login id and guest id.
 * Ack either reports failure to the LoginScene, or copies every part of the reply into GameData
 * and the inventory, keeps a new guest id and tells the scene it succeeded. GameData changes only
 * on success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ConnectParamInput : WWWParamInput
{
	public enum LoginType
	{
		Guest,
		Facebook,
		GooglePlay,
		GameCenter,
	}

	public LoginType _loginType = LoginType.Guest;
	public string _loginId = string.Empty;
	public string _guestId = string.Empty;
}

public class ConnectParamOutput : WWWParamOutput
{
	public int _userId;
	public string _guestId = string.Empty;
	public long _gold;
	public long _cash;
	public long _eventCash;
	public int _honorPoint;
	public int _actionPoint;
	public int _titleId;
	public TownStatePramOutPutData _townState = new TownStatePramOutPutData();

	/// <summary>
	/// The three collection lists are handed together to setCollectionData in Ack.
	/// </summary>
	public List<DesignCollection> _eventCollections = new List<DesignCollection>();
	public List<DesignCollection.DataCollection> _collections = new List<DesignCollection.DataCollection>();
	public List<int> _collectionRewards = new List<int>();

	public int _loginEventID;
	public DateTime _loginEventStartTime;
	public List<GetLoginEventOutPutData> _loginEventRewards = new List<GetLoginEventOutPutData>();

	public long _guildId;
	public string _guildName = string.Empty;
	public AgitData _agit = new AgitData();

	/// <summary>
	/// _maxDungeonCount goes with the dungeon list to setDungeonListData, and the monster and
	/// character lists go together to setDungeonMonsterListData.
	/// </summary>
	public List<Dungeon> _dungeonList = new List<Dungeon>();
	public int _maxDungeonCount;
	public List<DungeonEventData> _dungeonEventList = new List<DungeonEventData>();
	public List<int> _popularMonsterList = new List<int>();
	public List<Item> _itemList = new List<Item>();
	public List<Monster> _dungeonMonsterList = new List<Monster>();
	public List<Character> _dungeonCharacterList = new List<Character>();
}

/// <summary>
/// Signs in with the last login type and id, or as the guest kept on this device.
/// </summary>
public class WWWConnect : WWWData
{
	private string _baseURL = "content/account/connect/";

	public ConnectParamInput _inputParam = new ConnectParamInput();
	public ConnectParamOutput _outputParam = new ConnectParamOutput();

	public WWWConnect()
	{
	}

	public override void Req()
	{
		// Unlike the other requests, no _userId is filled here; the user id arrives in the reply
		// and is stored in Ack.
		_inputParam._loginType = Global.LastLoginType;
		_inputParam._loginId = Global.LastLoginID;
		_inputParam._guestId = Global.GuestID;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		// The login reply carries dates as text, which JsonUtility leaves out.
		_outputParam = JsonConvert.DeserializeObject<ConnectParamOutput>(response);

		// The scene is looked up before the result check so that both the failure path and the
		// success path can report to it; outside the login scene neither is told.
		LoginScene scene = SceneDirector.GetCurScene() as LoginScene;

		// On failure the account data stays as it was, and only the result code reaches
		// ConnectFail.
		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			if (scene != null)
			{
				scene.ConnectFail(_outputParam._result);
			}
			return _outputParam;
		}

		GameData gameData = Global.Instance._GameData;
		gameData._userId = _outputParam._userId;
		gameData._gold = _outputParam._gold;
		gameData._cash = _outputParam._cash;
		gameData._eventCash = _outputParam._eventCash;
		gameData._honorPoint = _outputParam._honorPoint;
		gameData._actionPoint = _outputParam._actionPoint;
		gameData._titleId = _outputParam._titleId;
		Global.Instance.GetInventory().SetTownState(_outputParam._townState);
		gameData.setCollectionData(_outputParam._eventCollections, _outputParam._collections, _outputParam._collectionRewards);
		Global.Instance.GetInventory().setLoginEventData(_outputParam._loginEventID, _outputParam._loginEventStartTime, _outputParam._loginEventRewards);
		gameData._guildId = _outputParam._guildId;
		gameData._guildName = _outputParam._guildName;
		// A missing agit becomes an empty AgitData, so code that later reads GameData._agit gets
		// no null from this step.
		gameData._agit = (_outputParam._agit != null) ? _outputParam._agit : new AgitData();
		Global.Instance.GetInventory().setDungeonListData(_outputParam._dungeonList, _outputParam._maxDungeonCount);
		Global.Instance.GetInventory().setDungeonEventListData(_outputParam._dungeonEventList);
		Global.Instance.GetInventory().setPopularMonsterList(_outputParam._popularMonsterList);
		Global.Instance.GetInventory().changeItemListData(_outputParam._itemList);
		Global.Instance.GetInventory().setDungeonMonsterListData(_outputParam._dungeonMonsterList, _outputParam._dungeonCharacterList);

		// The guest id the server gave this device is what the next start signs in with.
		if (false == string.IsNullOrEmpty(_outputParam._guestId))
		{
			// Only a non-empty id in the reply overwrites the stored guest id; otherwise the
			// stored one is kept.
			Global.GuestID = _outputParam._guestId;
		}

		// ConnectSuccess runs last, after every store and the guest id update, so the scene sees
		// the fully loaded account.
		if (scene != null)
		{
			scene.ConnectSuccess();
		}
		return _outputParam;
	}
}

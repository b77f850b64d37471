using System;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Core part: the instance, the table loader, strings of the current language, game settings and prohibited words.
/// </summary>
public partial class TableManager
{
	private static TableManager _instance = null;

	private static Dictionary<int, string> _dicString = new Dictionary<int, string>();
	private Dictionary<string, string> _dicGameConfig = new Dictionary<string, string>();
	private List<DesignProhibitedWord> _prohibitedWords = new List<DesignProhibitedWord>();

	public static TableManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new TableManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Rows of Resources/Table/tableName.json; an empty list when the table is missing.
	/// </summary>
	public List<T> LoadTable<T>(string tableName)
	{
		TextAsset text = Resources.Load<TextAsset>("Table/" + tableName);
		if (text == null)
		{
			Log.Error("TableManager.LoadTable - missing " + tableName);
			return new List<T>();
		}
		List<T> list = JsonConvert.DeserializeObject<List<T>>(text.text);
		return list != null ? list : new List<T>();
	}

	/// <summary>
	/// Rows of Resources/Table/tableName.json by the key each row gives.
	/// </summary>
	public Dictionary<TKey, T> LoadTableDictionary<TKey, T>(string tableName, Func<T, TKey> key)
	{
		Dictionary<TKey, T> dic = new Dictionary<TKey, T>();
		foreach (T row in LoadTable<T>(tableName))
		{
			dic[key(row)] = row;
		}
		return dic;
	}

	private void LoadGameConfig()
	{
		_dicGameConfig.Clear();
		foreach (DesignGameConfig row in LoadTable<DesignGameConfig>("GameConfig"))
		{
			_dicGameConfig[row._key] = row._value;
		}
	}

	public void LoadTable()
	{
		LoadGameConfig();
		_prohibitedWords = LoadTable<DesignProhibitedWord>("ProhibitedWord");

		LoadTownTables();
		LoadDungeonTables();
		LoadShopTables();
		LoadCollectionGuildTables();
		LoadRumorTables();

		_isLoaded = true;
	}

	/// <summary>
	/// Loads the strings of the language chosen in Option.
	/// </summary>
	public void LoadCommonLanguage()
	{
		Option.Language language = Option.GetLanguage();
		if (language == Option.Language.Unknown)
		{
			language = Option.Language.English;
		}

		_dicString.Clear();
		foreach (DesignString row in LoadTable<DesignString>("String_" + language.ToString()))
		{
			_dicString[row._index] = row._text;
		}
	}

	/// <summary>
	/// Text in the language LoadCommonLanguage loaded last; the id itself when the table has no such row.
	/// </summary>
	public static string String(int id)
	{
		string text;
		if (_dicString.TryGetValue(id, out text))
		{
			return text;
		}
		return id.ToString();
	}

	public static string CommonString(int id)
	{
		return String(id);
	}

	public static string GameConfig(string key)
	{
		return Instance.GetGameConfig(key);
	}

	/// <summary>
	/// Value of the GameConfig row; an empty string when there is none.
	/// </summary>
	public string GetGameConfig(string key)
	{
		if (_dicGameConfig.Count == 0)
		{
			LoadGameConfig();
		}

		string value;
		if (_dicGameConfig.TryGetValue(key, out value))
		{
			return value;
		}
		return string.Empty;
	}

	/// <summary>
	/// True when the text holds a word of the ProhibitedWord table (case ignored).
	/// </summary>
	public bool CheckProhibitedWords(string text)
	{
		if (string.IsNullOrEmpty(text))
			return false;

		string lower = text.ToLowerInvariant();
		foreach (DesignProhibitedWord row in _prohibitedWords)
		{
			if (false == string.IsNullOrEmpty(row._word) && lower.Contains(row._word.ToLowerInvariant()))
			{
				return true;
			}
		}
		return false;
	}
}

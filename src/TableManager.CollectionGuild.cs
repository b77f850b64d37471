/*
 * Loads the collection, login event, guild boss schedule and reward, boss fight money, nation and
 * title tables, and looks up their rows. Most tables are kept in dictionaries keyed by an id or
 * index through LoadTableDictionary, and their getters return null for unknown ids instead of
 * throwing. Nations stay a list that is searched in order, and the fight money rows are also kept
 * by their first and last row. LoadCollectionGuildTables must run before the getters are used, or
 * they see empty tables.
 */
using System.Collections.Generic;

public partial class TableManager
{
	private Dictionary<int, DesignCollection> _dicDesignCollection = new Dictionary<int, DesignCollection>();
	private Dictionary<int, DesignLoginEvent> _dicDesignLoginEvent = new Dictionary<int, DesignLoginEvent>();
	private Dictionary<int, DesignGuildBossSchedule> _dicDesignGuildBossSchedule = new Dictionary<int, DesignGuildBossSchedule>();
	private Dictionary<int, DesignGuildBossReward> _dicDesignGuildBossReward = new Dictionary<int, DesignGuildBossReward>();
	private Dictionary<int, DesignBossMonsterFightMoney> _dicDesignBossMonsterFightMoney = new Dictionary<int, DesignBossMonsterFightMoney>();
	private List<DesignNation> _listDesignNation = new List<DesignNation>();
	private Dictionary<int, DesignTitle> _dicDesignTitle = new Dictionary<int, DesignTitle>();

	/// <summary>
	/// Each table field is reassigned, and the fight money dictionary is cleared before it is
	/// refilled, so loading again replaces the rows rather than adding to them.
	/// </summary>
	public void LoadCollectionGuildTables()
	{
		_dicDesignCollection = LoadTableDictionary("Collection", (DesignCollection data) => data._id);

		_dicDesignLoginEvent = LoadTableDictionary("LoginEvent", (DesignLoginEvent data) => data._index);

		_dicDesignGuildBossSchedule = LoadTableDictionary("GuildBossSchedule", (DesignGuildBossSchedule data) => data._index);

		_dicDesignGuildBossReward = LoadTableDictionary("GuildBossReward", (DesignGuildBossReward data) => data._index);

		// The first and last rows bound the fight money scale.
		_dicDesignBossMonsterFightMoney.Clear();
		List<DesignBossMonsterFightMoney> money = LoadTable<DesignBossMonsterFightMoney>("BossMonsterFightMoney");
		// Rows with the same index overwrite each other, so the later row wins; both still count
		// when the first and last rows are taken.
		foreach (DesignBossMonsterFightMoney data in money)
			_dicDesignBossMonsterFightMoney[data._index] = data;
		// An empty table leaves both bounds null.
		_firstDesignBossMonsterFightMoney = (money.Count > 0) ? money[0] : null;
		_lastDesignBossMonsterFightMoney = (money.Count > 0) ? money[money.Count - 1] : null;

		_listDesignNation = LoadTable<DesignNation>("Nation");

		_dicDesignTitle = LoadTableDictionary("Title", (DesignTitle data) => data._index);
	}

	/// <summary>
	/// The table's collections of one DesignCollection.eType, in table order.
	/// </summary>
	public List<DesignCollection> GetCollections(int type)
	{
		List<DesignCollection> list = new List<DesignCollection>();
		// Scans every row for a matching _type; an unknown type gives an empty list, never null.
		foreach (DesignCollection data in _dicDesignCollection.Values)
		{
			if (data._type == type)
				list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Null when the id is not in the table (event collections come from the server).
	/// </summary>
	public DesignCollection GetCollection(int id)
	{
		DesignCollection data = null;
		_dicDesignCollection.TryGetValue(id, out data);
		return data;
	}

	public DesignLoginEvent GetLoginEvent(int id)
	{
		DesignLoginEvent data = null;
		_dicDesignLoginEvent.TryGetValue(id, out data);
		return data;
	}

	public DesignGuildBossSchedule GetGuildBossSchedule(int id)
	{
		DesignGuildBossSchedule data = null;
		_dicDesignGuildBossSchedule.TryGetValue(id, out data);
		return data;
	}

	public DesignGuildBossReward GetGuildBossReward(int id)
	{
		DesignGuildBossReward data = null;
		_dicDesignGuildBossReward.TryGetValue(id, out data);
		return data;
	}

	public DesignNation getNation(int id)
	{
		// Linear search: if indices repeat, the first matching row wins, and a miss gives null.
		foreach (DesignNation data in _listDesignNation)
		{
			if (data._index == id)
				return data;
		}
		return null;
	}

	public List<DesignNation> GetNations()
	{
		// Returns the stored list itself, so any change a caller makes shows up in later lookups.
		return _listDesignNation;
	}

	public DesignTitle GetTitle(int id)
	{
		DesignTitle data = null;
		_dicDesignTitle.TryGetValue(id, out data);
		return data;
	}
}

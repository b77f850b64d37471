/*
 * Reads the town tables and keeps lookups over them. LoadTownTables fills dictionaries keyed by
 * each row's _index, or by _id for facility images. On the way it records the highest town id and
 * the pub facility, then sets the two theme flags. Those flags need the facility and facility
 * image tables already loaded, so that step has to stay last. Getters return null for unknown ids,
 * and the list getters hand out either copies or the stored lists.
 */
using System.Collections.Generic;

/// <summary>
/// Town part: towns, facilities, their states, productions, industries and the town and facility themes.
/// </summary>
public partial class TableManager
{
	private Dictionary<int, DesignTown> _dicTown = new Dictionary<int, DesignTown>();
	/// <summary>
	/// Highest Town _index seen; 0 when the Town table is empty.
	/// </summary>
	private int _lastTownId = 0;
	private Dictionary<int, DesignFacility> _dicFacility = new Dictionary<int, DesignFacility>();
	private DesignFacility _facilityPub = null;
	private List<DesignFacilityState> _listFacilityState = new List<DesignFacilityState>();
	private Dictionary<int, DesignProduction> _dicProduction = new Dictionary<int, DesignProduction>();
	private Dictionary<int, DesignIndustry> _dicIndustry = new Dictionary<int, DesignIndustry>();
	private Dictionary<int, DesignTownThema> _dicTownThema = new Dictionary<int, DesignTownThema>();
	private List<DesignTownThema> _listTownThema = new List<DesignTownThema>();
	private Dictionary<int, DesignFacilityImage> _dicFacilityImage = new Dictionary<int, DesignFacilityImage>();

	public void LoadTownTables()
	{
		_dicTown.Clear();
		// Reset before the loop so that a reload with fewer towns does not keep an old, higher id.
		_lastTownId = 0;
		foreach (DesignTown row in LoadTable<DesignTown>("Town"))
		{
			_dicTown[row._index] = row;
			if (_lastTownId < row._index)
				_lastTownId = row._index;
		}

		_dicFacility.Clear();
		_facilityPub = null;
		foreach (DesignFacility row in LoadTable<DesignFacility>("Facility"))
		{
			_dicFacility[row._index] = row;
			// With several pub rows the last one read is kept; with none the pub stays null.
			if (row._isPub)
				_facilityPub = row;
		}

		_listFacilityState = LoadTable<DesignFacilityState>("FacilityState");

		_dicProduction = LoadTableDictionary("Production", (DesignProduction row) => row._index);

		_dicIndustry = LoadTableDictionary("Industry", (DesignIndustry row) => row._index);

		_dicTownThema.Clear();
		// The list keeps table order for GetTownThemaList, while the dictionary serves id lookups,
		// where a repeated _index keeps the later row.
		_listTownThema = LoadTable<DesignTownThema>("TownThema");
		foreach (DesignTownThema row in _listTownThema)
			_dicTownThema[row._index] = row;

		_dicFacilityImage = LoadTableDictionary("FacilityImage", (DesignFacilityImage row) => row._id);

		// The theme shops are offered only when their tables hold a choice: more than one town
		// theme, or a facility with more than one image.
		_enableTownThema = 1 < _listTownThema.Count;
		_enableFacilityThema = false;
		foreach (DesignFacility row in _dicFacility.Values)
		{
			// A facility with two image rows gives a count of 2 and turns the flag on. Every
			// facility is scanned, and each scan walks all image rows.
			if (1 < GetFacilityImageList(row._index).Count)
				_enableFacilityThema = true;
		}
	}

	public bool EnableTownThema()
	{
		return _enableTownThema;
	}

	public bool EnableFacilityThema()
	{
		return _enableFacilityThema;
	}

	/// <summary>
	/// null when the town level has no row (past the last town).
	/// </summary>
	public DesignTown GetTown(int townId)
	{
		DesignTown data = null;
		_dicTown.TryGetValue(townId, out data);
		return data;
	}

	public int GetLastTownId()
	{
		return _lastTownId;
	}

	public DesignFacility GetFacility(int facilityId)
	{
		DesignFacility data = null;
		_dicFacility.TryGetValue(facilityId, out data);
		return data;
	}

	public List<DesignFacility> GetFacilityList()
	{
		return new List<DesignFacility>(_dicFacility.Values);
	}

	public DesignFacility GetFacilityPub()
	{
		return _facilityPub;
	}

	public List<DesignFacilityState> GetFacilityStateList()
	{
		// Returns the stored list itself, not a copy, so changing it changes the table until the
		// next load.
		return _listFacilityState;
	}

	public DesignProduction GetProduction(int id)
	{
		DesignProduction data = null;
		_dicProduction.TryGetValue(id, out data);
		return data;
	}

	public DesignIndustry getIndustry(int id)
	{
		DesignIndustry data = null;
		_dicIndustry.TryGetValue(id, out data);
		return data;
	}

	public DesignTownThema GetTownThema(int id)
	{
		DesignTownThema data = null;
		_dicTownThema.TryGetValue(id, out data);
		return data;
	}

	public List<DesignTownThema> GetTownThemaList()
	{
		return _listTownThema;
	}

	public DesignFacilityImage GetFacilityImage(int id)
	{
		DesignFacilityImage data = null;
		_dicFacilityImage.TryGetValue(id, out data);
		return data;
	}

	public List<DesignFacilityImage> GetFacilityImageList(int facilityId)
	{
		List<DesignFacilityImage> list = new List<DesignFacilityImage>();
		// The order follows the dictionary's enumeration, and an unknown facility gives an empty
		// list.
		foreach (DesignFacilityImage row in _dicFacilityImage.Values)
		{
			if (row._facilityId == facilityId)
				list.Add(row);
		}
		return list;
	}

	/// <summary>
	/// The image a facility has before any theme is chosen; null when it has no theme rows.
	/// </summary>
	public DesignFacilityImage GetFacilityImageDefault(int facilityId)
	{
		// The first default row found is returned. A facility that has image rows but none marked
		// default also gives null.
		foreach (DesignFacilityImage row in _dicFacilityImage.Values)
		{
			if (row._facilityId == facilityId && row._default)
				return row;
		}
		return null;
	}
}

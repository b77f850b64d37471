/*
 * Loads the RumorSchedule table into a dictionary keyed by _index and looks rows up by id.
 * LoadRumorTables is called by LoadTable, and a reload replaces the whole dictionary.
 */
using System.Collections.Generic;

public partial class TableManager
{
    public Dictionary<int, DesignRumorSchedule> _rumorScheduleTable = new Dictionary<int, DesignRumorSchedule>();

    public void LoadRumorTables()
    {
        _rumorScheduleTable = LoadTableDictionary("RumorSchedule", (DesignRumorSchedule data) => data._index);
    }

    /// <summary>
    /// null when the id has no row.
    /// </summary>
    public DesignRumorSchedule getRumorSchedule(int id)
    {
        DesignRumorSchedule data = null;
        _rumorScheduleTable.TryGetValue(id, out data);
        return data;
    }
}

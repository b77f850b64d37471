using System;

[Serializable]
public class DesignRumorSchedule
{
    public int _index;
    public int _title;          // string id
    public int _description;    // string id
}

using System;

[Serializable]
public class EssenceData
{
    public long _idx;
    public int _essenceId;
    public int _worldId;
    public long _count;
}

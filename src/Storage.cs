using System;

/// <summary>
/// One mail storage entry. _type tells which mail tab it belongs to.
/// </summary>
[Serializable]
public class Storage
{
    public enum eType
    {
        eNormal = 0,
        eAuction = 1,
        eMaster = 2,
    }

    public long _idx;
    public eType _type;
    public int _itemType;
    public long _itemValue;
    public string _message;
    public double _sendTimeDouble;
}

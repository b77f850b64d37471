using UnityEngine;
using System;

/// <summary>
/// A stat of type _type earns _star stars from _value upward.
/// </summary>
[Serializable]
public class DesignDungeonStat
{
    public enum StatType
    {
        Size,
        Style,
        Resource,
        Relic
    }

    public int _index;
    public StatType _type;
    public int _star;
    public int _value;
}

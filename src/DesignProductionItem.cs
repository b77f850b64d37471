using UnityEngine;
using System;

/// <summary>
/// One item a dungeon produces once its resource or relic stat reaches _stat.
/// </summary>
[Serializable]
public class DesignProductionItem
{
    public int _itemId;
    public int _itemCount;
    public int _stat;
}

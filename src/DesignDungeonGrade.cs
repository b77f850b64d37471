/*
 * Dungeon grade row that GetDesignDungeonGrade looks up by _dungeonGrade.
 */
using UnityEngine;
using System;

[Serializable]
public class DesignDungeonGrade
{
    public int _index;
    public int _name;
    public int _maxExtend;
}

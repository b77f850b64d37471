/*
 * Adventurer row that DesignMonster._adventurer names by its _index.
 */
using UnityEngine;
using System;

[Serializable]
public class DesignAdventurer
{
    public int _index;
    public int _name;
}

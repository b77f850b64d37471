/*
 * Dungeon table row with base and grow values for each stat, plus what remodelling and extending
 * need. Its helpers fetch the grade and extend rows from TableManager and build sprite names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DesignDungeon
{
    public enum Type
    {
        Normal,
        Special,
        Fortress
    }

    public int _index;
    public int _name;
    public Type _type;
    // Dungeons of one _dungeonType can be remodelled into each other.
    public int _dungeonType;
    public int _dungeonGrade;
    public int _attribute;
    public string _icon;

    public int _needExtendItemType;
    public List<int> _canRemodelingDungeonIdList = new List<int>();
    public int _needHonor;
    public int _needIndustryType;
    public int _needIndustryValue;
    /// <summary>
    /// Key is an item design id and value the count needed, as CheckConsumeDungeonRemodel reads
    /// them.
    /// </summary>
    public Dictionary<int, int> _needRemodelingItemList = new Dictionary<int, int>();
    public int _needRemodelingItemType2;
    public int _needRemodelingItemValue2;

    public int _reserves;
    public int _resourceType;
    public int _relicType;

    public int _size;
    public int _growSize;
    public int _style;
    public int _growStyle;
    public int _resource;
    public int _growResource;
    public int _relic;
    public int _growRelic;

    public DesignDungeonGrade GetDesignDungeonGrade()
    {
        return TableManager.Instance.GetDungeonGrade(_dungeonGrade);
    }

    public string GetAttributeSpriteName()
    {
        // For example, _attribute 2 gives "icon_attribute2".
        return string.Format("icon_attribute{0}", _attribute);
    }

    // The extend step of this dungeon's extend item at that level, or null when there is none.
    public DesignDungeonExtend GetDesignDungeonExtend(int extendLevel)
    {
        return TableManager.Instance.GetDungeonExtend(_needExtendItemType, extendLevel);
    }

    public void SetDungeonIcon(UISprite spr)
    {
        // Only the sprite name changes, so the sprite's current atlas must already hold _icon.
        spr.spriteName = _icon;
    }
}

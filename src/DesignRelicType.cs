/*
 * Relic type row: a name id and items its relic stat thresholds unlock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DesignRelicType
{
    public int _index;
    public int _name;
    public List<DesignProductionItem> _relicList = new List<DesignProductionItem>();
}

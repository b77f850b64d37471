/*
 * Resource type row: a name id and items its resource stat thresholds unlock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class DesignResourceType
{
    public int _index;
    public int _name;
    public List<DesignProductionItem> _resourceList = new List<DesignProductionItem>();
}

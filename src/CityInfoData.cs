/*
 * One city entry: its world, its city id and a new flag.
 */
using System;

[Serializable]
public class CityInfoData
{
    public long _idx;
    public int _worldId;
    public int _cityId;
    public bool _isNew;
}

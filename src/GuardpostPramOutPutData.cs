using System;

[Serializable]
public class GuardpostPramOutPutData
{
    public long _idx;       // 0 = no guard post
    public int _userId;
    public int _worldId;
    public int _cityId;
    public int _guardpostId;
    public int _tileId;
}

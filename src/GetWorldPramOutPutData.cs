using System;

[Serializable]
public class GetWorldPramOutPutData
{
    public long _idx;
    public int _worldId;
    public byte _state;
    public long _essenceIdx;    // 0 = no essence in this world
}

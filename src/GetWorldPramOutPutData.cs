using System;

[Serializable]
public class GetWorldPramOutPutData
{
    public int _worldId;
    public byte _state;
    public long _essenceIdx;    // 0 = no essence in this world
}

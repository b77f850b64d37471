using System;

[Serializable]
public class GuardpostPramOutPutData
{
    public long _idx;       // 0 = no guard post
}

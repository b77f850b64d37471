using System;

/// <summary>
/// JsonUtility does not fill _firstmetTime; it is rebuilt from _firstmetTimeDouble.
/// </summary>
[Serializable]
public class GetMonsterPramOutPutData
{
    public long _idx;
    public System.DateTime _firstmetTime;
    public double _firstmetTimeDouble;
}

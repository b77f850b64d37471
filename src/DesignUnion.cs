using System;

[Serializable]
public class DesignUnion
{
    /// <summary>
    /// What a union's progress counts.
    /// </summary>
    public enum Condition
    {
        None = 0,
        Establish_UnionCount = 1,
    }

    public int _index;
    public int _name;           // string id
    public Condition _condition;
}

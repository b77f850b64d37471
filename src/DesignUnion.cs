using System;

[Serializable]
public class DesignUnion
{
    /// <summary>
    /// What a union's progress counts.
    /// </summary>
    public enum Condition
    {
        Establish_UnionCount = 1,
    }
}

using System;

/// <summary>
/// Base of the records the inventory holds; items are read back through it with `as Item`.
/// </summary>
[Serializable]
public class BaseObject
{
}

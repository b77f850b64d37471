using System;

/// <summary>
/// What a production (a facility's _period) makes (Table/Production).
/// </summary>
[Serializable]
public class DesignProduction
{
	public int _index;
	public int _productionItem;
}

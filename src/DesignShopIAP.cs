using System;

/// <summary>
/// A store product (Table/ShopIAP); _productValue is the store's product id.
/// </summary>
[Serializable]
public class DesignShopIAP
{
	public int _index;
	public string _productValue;
}

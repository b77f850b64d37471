using UnityEngine;

/// <summary>
/// Enums shared across the game, named as Define.X.
/// </summary>
namespace Define
{
	public enum PopupAnimation
	{
		None,
		Open,
		Close,
	}

	/// <summary>
	/// Shop tabs; cast to int for PopupQuickShopList.QuickShop.
	/// </summary>
	public enum ShopTabType
	{
		Cash = 0,
	}

	/// <summary>
	/// Collection entry kinds; compared as int with DesignCollection.DataCollection._type.
	/// </summary>
	public enum eCollectType
	{
		Character = 1,
		Monster = 2,
	}
}

using UnityEngine;

/// <summary>
/// Loads views and atlases from Resources: GetObject("Prefab/Object/", "Prefab_ItemCard") loads
/// Resources/Prefab/Object/Prefab_ItemCard.prefab.
/// </summary>
public class ResManager
{
	private static string MakePath(string folder, string name)
	{
		if (string.IsNullOrEmpty(folder))
			return name;
		if (folder.EndsWith("/"))
			return folder + name;
		return folder + "/" + name;
	}

	public static GameObject GetObject(string folder, string name)
	{
		GameObject obj = Resources.Load<GameObject>(MakePath(folder, name));
		if (obj == null)
		{
			Log.Error("ResManager.GetObject missing " + MakePath(folder, name));
		}
		return obj;
	}

	/// <summary>
	/// The UIAtlas of the atlas view folder/atlas, or null.
	/// </summary>
	public static UIAtlas GetAtlas(string folder, string atlas)
	{
		GameObject obj = GetObject(folder, atlas);
		if (obj == null)
			return null;
		return obj.GetComponent<UIAtlas>();
	}

	/// <summary>
	/// Sets the item's round icon on the sprite.
	/// </summary>
	public static void SetAtlasRound(ref UISprite spr, ref DesignItem item)
	{
		spr.atlas = GetAtlas(item._roundFolder, item._roundAtlas);
		spr.spriteName = item._roundImage;
	}
}

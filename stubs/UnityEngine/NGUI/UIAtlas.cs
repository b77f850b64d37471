// Stand-in for NGUI's UIAtlas (NGUI not included): no art; every sprite name is taken as present unless spriteList lists them.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public float pixelSize = 1f;

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		if (spriteList.Count == 0)
			return new UISpriteData { name = name };
		foreach (UISpriteData s in spriteList)
		{
			if (s.name == name)
				return s;
		}
		return null;
	}

	public List<string> GetListOfSprites()
	{
		List<string> names = new List<string>();
		foreach (UISpriteData s in spriteList)
			names.Add(s.name);
		return names;
	}

	public void MarkAsChanged() { }
}

// Stand-in for NGUI's UIBasicSprite, UISprite and UISpriteData (NGUI not included): the atlas and sprite name it would draw.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public Flip flip = Flip.Nothing;
	public FillDirection fillDirection = FillDirection.Radial360;
	public float fillAmount = 1f;
	public bool invert;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	public bool isValid { get { return GetAtlasSprite() != null; } }

	public UISpriteData GetAtlasSprite()
	{
		if (atlas == null || string.IsNullOrEmpty(spriteName))
			return null;
		return atlas.GetSprite(spriteName);
	}
}

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

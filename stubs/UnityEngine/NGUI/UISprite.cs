// Stand-in for NGUI's UIBasicSprite and UISprite (NGUI not included): the atlas and sprite name it would draw.

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally }

	public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

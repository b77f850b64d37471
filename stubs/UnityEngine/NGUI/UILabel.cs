// Stand-in for NGUI's UILabel (NGUI not included): the text it shows.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Effect { None, Shadow, Outline, Outline8 }

	private string mText = "";

	public int fontSize = 16;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public int maxLineCount;
	public bool supportEncoding = true;
	public int spacingX;
	public int spacingY;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public string processedText { get { return mText; } }

	public void ProcessText() { }

	public void UpdateNGUIText() { }
}

// Stand-in for NGUI's UIPanel (NGUI not included): alpha, depth and clipping values, no drawing.
using UnityEngine;

public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	private float mAlpha = 1f;

	public int depth;
	public int sortingOrder;
	public int startingRenderQueue = 3000;
	public Clipping clipping = Clipping.None;
	public Vector2 clipOffset = Vector2.zero;
	public Vector2 clipSoftness = new Vector2(4f, 4f);
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh() { }

	public void SetDirty() { }
}

// Stand-in for NGUI's UIPanel (NGUI not included): its depth, no drawing.

public class UIPanel : UIRect
{
	public int depth;
}

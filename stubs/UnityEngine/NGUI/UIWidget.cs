// Stand-in for NGUI's UIRect and UIWidget (NGUI not included): no drawing, just the values.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
}

public class UIWidgetContainer : MonoBehaviour
{
}

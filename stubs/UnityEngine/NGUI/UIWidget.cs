// Stand-in for NGUI's UIRect and UIWidget (NGUI not included): no drawing, just the values.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public virtual bool isAnchored { get { return false; } }

	public void SetAnchor(Transform t) { }

	public virtual void Invalidate(bool includeChildren) { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public bool autoResizeBoxCollider;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && color.a > 0.001f; } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public virtual void MarkAsChanged() { }

	public virtual void MakePixelPerfect() { }

	public void ResizeCollider() { }

	public UIPanel panel { get { return GetComponentInParent<UIPanel>(true); } }
}

public class UIWidgetContainer : MonoBehaviour
{
}

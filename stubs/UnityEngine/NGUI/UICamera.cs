// Stand-in for NGUI's UICamera (NGUI not included): no raycasts; UICamera.Tap is how the host and tests touch an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime;
		public float clickTime;
		public bool touchBegan = true;
		public bool pressStarted;
		public bool dragStarted;
	}

	public static RaycastHit lastHit;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static UICamera current;
	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static bool isDragging;

	private static GameObject mSelected;

	public bool useTouch = true;
	public bool useMouse = true;
	public bool useKeyboard = true;

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value)
				return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null)
				old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			UIInput.OnSelected(value);
			if (value != null)
				value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	// A tap on go: lastHit is its collider, it becomes the selected object, an enabled collider gets
	// OnClick (a UIButton runs its onClick when enabled), and Input reports one touch that ends
	// during the next frame. As on a device, the click happens in that frame (NGUI sends it from
	// UICamera's Update): behaviours it creates get their first Update a frame later, after the touch.
	public static void Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy)
		{
			Debug.LogWarning("UICamera.Tap: " + (go == null ? "null" : go.name + " is inactive"));
			return;
		}
		Collider col = go.GetComponent<Collider>();
		Vector3 pos = go.transform.position;
		lastHit = new RaycastHit { collider = col, point = pos };
		lastTouchPosition = new Vector2(pos.x, pos.y);
		currentTouchID = 0;
		currentTouch = new MouseOrTouch { pos = lastTouchPosition, lastPos = lastTouchPosition, current = go, pressed = go, pressTime = Time.time, clickTime = Time.time };
		hoveredObject = go;
		Input.AddTouch(TouchPhase.Ended, lastTouchPosition);
		UnityEngine.Player._inClick = true;
		try
		{
			selectedObject = go;
			if (col == null || col.enabled)
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		finally
		{
			UnityEngine.Player._inClick = false;
		}
	}

	public static bool IsPressed(GameObject go)
	{
		return currentTouch != null && currentTouch.pressed == go;
	}

	internal static void ResetState()
	{
		lastHit = new RaycastHit();
		currentTouch = null;
		currentTouchID = -100;
		current = null;
		hoveredObject = null;
		mSelected = null;
		isDragging = false;
	}
}

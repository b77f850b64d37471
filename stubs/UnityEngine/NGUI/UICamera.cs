// Stand-in for NGUI's UICamera (NGUI not included): no raycasts; UICamera.Tap is how the host and tests touch an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	private static GameObject mSelected;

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
		lastHit = new RaycastHit { collider = col };
		Input.AddTouch(TouchPhase.Ended);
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

	internal static void ResetState()
	{
		lastHit = new RaycastHit();
		mSelected = null;
	}
}

using UnityEngine;

/// <summary>
/// Keeps the effect part drawn relative to a target widget: its render queue follows the target's
/// depth plus an offset.
/// </summary>
public class TargetRenderQChanger : MonoBehaviour
{
	private UIWidget _target;
	private int _offset;

	public void SetTarget(UIWidget target, int offset)
	{
		_target = target;
		_offset = offset;
		Apply();
	}

	void Update()
	{
		Apply();
	}

	private void Apply()
	{
		if (_target == null)
			return;

		RenderQChanger changer = GetComponent<RenderQChanger>();
		if (changer != null)
		{
			changer._renderQ = _target.depth + _offset;
		}
	}
}

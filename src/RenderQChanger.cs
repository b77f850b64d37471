using UnityEngine;

/// <summary>
/// Marks an effect part whose render queue is set from outside.
/// </summary>
public class RenderQChanger : MonoBehaviour
{
	public int _renderQ = 0;
}

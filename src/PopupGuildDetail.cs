using UnityEngine;

/// <summary>
/// Guild detail popup; holds the member positions.
/// </summary>
public class PopupGuildDetail : PopupBase
{
	public enum ePosition
	{
		member = 0,
		owner = 1,
	}
}

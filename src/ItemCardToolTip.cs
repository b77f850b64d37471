using UnityEngine;

/// <summary>
/// Tooltip shared by the item cards of a popup; _panelDepth is the depth it draws at, above the cards.
/// </summary>
public class ItemCardToolTip : MonoBehaviour
{
	public int _panelDepth;
}

using UnityEngine;

/// <summary>
/// A workshop facility (type 11): its name and level, shown as PopupFacility shows them.
/// </summary>
public class PopupFacility2 : PopupFacility
{
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the event page views; each registers itself so GetCompEvent finds it by its event index.
/// </summary>
public class CompEvent : MonoBehaviour
{
	private static List<CompEvent> _compEvents = new List<CompEvent>();

	public int _eventIdx;

	void Awake()
	{
		_compEvents.Add( this );
	}

	/// <summary>
	/// Null when no live view has that event index.
	/// </summary>
	public static CompEvent GetCompEvent( int eventIdx )
	{
		_compEvents.RemoveAll( comp => comp == null );
		foreach( CompEvent comp in _compEvents )
		{
			if( comp._eventIdx == eventIdx )
				return comp;
		}
		return null;
	}
}

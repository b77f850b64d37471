using UnityEngine;

/// <summary>
/// Event page version of the daily login view: its day rows are CompLoginEvent children.
/// </summary>
public class CompEventLogin : CompEvent
{
	public void SetLoginEventDataReward( byte day )
	{
		foreach( CompLoginEvent comp in GetComponentsInChildren<CompLoginEvent>( true ) )
		{
			if( comp._data != null && comp._data._day == day )
				comp.SetReward();
		}
	}
}

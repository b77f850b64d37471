using System;
using System.Collections.Generic;

public partial class Inventory
{
	public int _loginEventID;
	public DateTime _loginEventStartTime;
	private Dictionary<byte, GetLoginEventOutPutData> _loginEventRewards = new Dictionary<byte, GetLoginEventOutPutData>();

	/// <summary>
	/// Kept from the login reply: the event id, the player's own start and the days claimed.
	/// </summary>
	public void setLoginEventData( int loginEventID, DateTime startTime, List<GetLoginEventOutPutData> rewards )
	{
		_loginEventID = loginEventID;
		_loginEventStartTime = startTime;
		_loginEventRewards.Clear();
		if( rewards == null )
			return;
		foreach( GetLoginEventOutPutData data in rewards )
			_loginEventRewards[data._day] = data;
	}

	public DateTime GetLoginEventStartTime()
	{
		return _loginEventStartTime;
	}

	/// <summary>
	/// Day 1 is the player's start day; server time is UTC plus 9 hours.
	/// </summary>
	public byte GetLoginEventToday()
	{
		TimeSpan span = DateTime.UtcNow.AddHours( 9 ) - _loginEventStartTime;
		if( span.TotalDays < 0 )
			return 0;
		return (byte)Math.Min( 255, (int)span.TotalDays + 1 );
	}

	/// <summary>
	/// Day 0 is the final reward; null when the player has no entry for the day.
	/// </summary>
	public GetLoginEventOutPutData GetLoginEventReward( byte day )
	{
		GetLoginEventOutPutData data = null;
		_loginEventRewards.TryGetValue( day, out data );
		return data;
	}

	public void SetLoginEventReward( byte day )
	{
		GetLoginEventOutPutData data = GetLoginEventReward( day );
		if( data == null )
		{
			data = new GetLoginEventOutPutData();
			data._day = day;
			_loginEventRewards.Add( day, data );
		}
		data._checkDayReward = true;
	}

	/// <summary>
	/// The days claimed, the final reward (day 0) not counted.
	/// </summary>
	public int GetLoginEventSuccessCount()
	{
		int count = 0;
		foreach( GetLoginEventOutPutData data in _loginEventRewards.Values )
		{
			if( data._day > 0 && data._checkDayReward )
				count++;
		}
		return count;
	}
}

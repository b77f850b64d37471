using System;
using System.Collections.Generic;

/// <summary>
/// Login event row (table LoginEvent); times are UTC plus 9 hours.
/// </summary>
public class DesignLoginEvent
{
	public int _index;
	public int _name;
	public int _desc;

	public string _folder;
	public string _atlas;
	public string _image;

	public DateTime _startTime;
	public DateTime _endTime;

	public int _eventDay;

	public int _successCount;
	public int _successRewardType;
	public int _successRewardValue;

	public Dictionary<byte, LoginEventData> _rewardData = new Dictionary<byte, LoginEventData>();
}

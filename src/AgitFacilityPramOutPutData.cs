using System;

/// <summary>
/// One facility of a guild agit; _idx 0 means the slot is empty. Times are UTC plus 9 hours.
/// </summary>
[Serializable]
public class AgitFacilityPramOutPutData
{
	public long _idx;
	public long _guildId;
	public int _facilityId;
	public short _slot;
	public bool _isActive;
	public DateTime _timeActive;
	public DateTime _timeLimit;
	public byte _direction;
}

using System;
using System.Collections.Generic;

/// <summary>
/// The guild agit the player sees (from the login reply): whose it is, the player's position in the
/// guild and its facilities.
/// </summary>
[Serializable]
public class AgitData
{
	public long _guildId;
	public PopupGuildDetail.ePosition _position = PopupGuildDetail.ePosition.member;
	public List<AgitFacilityPramOutPutData> _facilities = new List<AgitFacilityPramOutPutData>();

	/// <summary>
	/// Never null: an empty slot gives a record with _idx 0.
	/// </summary>
	public AgitFacilityPramOutPutData GetFacility( short slot )
	{
		foreach( AgitFacilityPramOutPutData facility in _facilities )
		{
			if( facility._slot == slot )
				return facility;
		}

		AgitFacilityPramOutPutData empty = new AgitFacilityPramOutPutData();
		empty._guildId = _guildId;
		empty._slot = slot;
		return empty;
	}

	/// <summary>
	/// True when this agit belongs to the player's own guild.
	/// </summary>
	public bool CheckMyAgit()
	{
		return _guildId != 0 && _guildId == Global.Instance._GameData._guildId;
	}
}

using UnityEngine;
using System;

/// <summary>
/// One facility slot of the player's town (a GetTownPramOutPutData kept in the inventory); _idx 0 is an empty slot.
/// </summary>
public class Town
{
	public long _idx;
	public short _slot;
	public int _facilityId;
	public short _level;
	public byte _direction;
	public short _type;
	public long _period;
	public long _profit;
	public bool _isEnable;
	public DateTime _time;
	public long _value;
	public int _facilityThema;
	public bool _isUpdate;
	public long _afterPeriod;
	public long _addProfit;
	public bool _afterIsEnable;

	public void Set(GetTownPramOutPutData data)
	{
		_idx = data._idx;
		_slot = data._slot;
		_facilityId = data._facilityId;
		_level = data._level;
		_direction = data._direction;
		_type = data._type;
		_period = data._period;
		_profit = data._profit;
		_isEnable = data._isEnable;
		// The time arrives as milliseconds since 1970 (server time).
		_time = Util.gettimeof64bit(data._timeDouble);
		_value = data._value;
		_facilityThema = data._facilityThema;
		_isUpdate = data._isUpdate;
		_afterPeriod = data._afterPeriod;
		_addProfit = data._addProfit;
		_afterIsEnable = data._afterIsEnable;
	}

	public void Copy(ref GetTownPramOutPutData data)
	{
		if (null == data)
			data = new GetTownPramOutPutData();

		data._idx = _idx;
		data._slot = _slot;
		data._facilityId = _facilityId;
		data._level = _level;
		data._direction = _direction;
		data._type = _type;
		data._period = _period;
		data._profit = _profit;
		data._isEnable = _isEnable;
		data._time = _time;
		data._timeDouble = (_time == default(DateTime)) ? 0 : Util.gettimeof64bit(_time);
		data._value = _value;
		data._facilityThema = _facilityThema;
		data._isUpdate = _isUpdate;
		data._afterPeriod = _afterPeriod;
		data._addProfit = _addProfit;
		data._afterIsEnable = _afterIsEnable;
	}

	/// <summary>
	/// The theme in use; 0 (none chosen) means the facility's default image.
	/// </summary>
	public int GetThemaId()
	{
		if (0 < _facilityThema)
			return _facilityThema;

		DesignFacilityImage image = TableManager.Instance.GetFacilityImageDefault(_facilityId);
		return (null != image) ? image._id : 0;
	}

	/// <summary>
	/// Draws the facility with its theme image, or the facility's own image when it has no theme rows.
	/// </summary>
	public void SetTownThema(UISprite sprite)
	{
		DesignFacilityImage image = TableManager.Instance.GetFacilityImage(GetThemaId());
		if (null != image)
		{
			sprite.atlas = ResManager.GetAtlas(image._folder, image._atlas);
			sprite.spriteName = image._image;
			return;
		}

		DesignFacility facility = TableManager.Instance.GetFacility(_facilityId);
		if (null != facility)
		{
			sprite.atlas = ResManager.GetAtlas(facility._folder, facility._atlas);
			sprite.spriteName = facility._image;
		}
	}
}

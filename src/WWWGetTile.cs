/*
 * Loads the tiles, guard post and city info of the other-world city currently set in game data,
 * and stores them in the inventory. Req reads the world id, city id and city index from game data,
 * so those must be set before it runs. Ack copies the city's new flag into game data, stores the
 * city info, the guard post when one exists and the tile list, then has UnionManager recheck the
 * guard post count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GetTileParamInput : WWWParamInput
{
    public int _worldId;
    public int _cityId;
    public long _cityIdx;
}

public class GetTileParamOutput : WWWParamOutput
{
    public List<TilePramOutPutData> _list = new List<TilePramOutPutData> ();
    public GuardpostPramOutPutData _guardpost = new GuardpostPramOutPutData ();
    public CityInfoData _cityInfo = new CityInfoData ();
}

[Serializable]
public class TilePramOutPutData
{
    public long _idx;
    public int _userId;
    public int _worldId;
    public int _cityId;
    public int _tileId;
    public byte _state;
    public long _guardpostIdx;
    public int _guardpostId;
    public long _fortIdx;
    public int _fortId;
    public System.DateTime _fortLimit;
    public double _fortLimitDouble;
    public long _newEssenceIdx;
    public int _newEssenceId;
}


public class WWWGetTile : WWWData
{
	private string _baseURL = "content/otherworld/GetTile/";
	
	public GetTileParamInput _inputParam = new GetTileParamInput();
	public GetTileParamOutput _outputParam = new GetTileParamOutput();

    public WWWGetTile()
    {
    }
	
	public override void Req()
	{
        _inputParam._userId = Global.Instance._GameData._userId;
        _inputParam._worldId = Global.Instance._GameData._otherWorldID;
        _inputParam._cityId = Global.Instance._GameData._otherWorldCityID;
        _inputParam._cityIdx = Global.Instance._GameData._otherWorldCityIdx;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false); //some one can Req, No Lock
		base.Req();
	}

	public WWWParamOutput Ack(string res)
	{
		_outputParam = JsonUtility.FromJson<GetTileParamOutput>(res);

        // A second name for _outputParam; changes through it change the same object.
        GetTileParamOutput response = _outputParam;

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

        // The flag is moved to game data and then cleared on the response, so the city info the
        // inventory receives always has _isNew false.
        Global.Instance._GameData._otherWorldIsNew = response._cityInfo._isNew;
        response._cityInfo._isNew = false;

        Global.Instance.GetInventory().SetCityInfo (response._cityInfo);

        // A guard post index of 0 or less is not passed on, leaving the inventory's current guard
        // post as it is.
        if (0 < response._guardpost._idx)
        {
            Global.Instance.GetInventory().SetGuardPost(response._guardpost);
        }

        Global.Instance.GetInventory ().setOtherWorldTileListData (_outputParam._list);
        // Runs last, after the city info, guard post and tiles are stored.
        UnionManager.Instance.CheckGuardPostCount();

		return _outputParam;
	}
}

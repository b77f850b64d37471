/*
 * Downloads the shop banner list and replaces the shared banner list in game data with it, ordered
 * by display number. ShopBanner is the JSON row; its two DateTime properties parse the string
 * times again on every read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class GetShopBannerParamInput : WWWParamInput
{
}

public class GetShopBannerParamOutput : WWWParamOutput
{
    public List<ShopBanner> _listData = new List<ShopBanner>();
}

public class WWWGetShopBanner : WWWData
{
    private string _baseURL = "content/item/getShopBanner/";

    public GetShopBannerParamInput _inputParam = new GetShopBannerParamInput();
    public GetShopBannerParamOutput _outputParam = new GetShopBannerParamOutput();

    public WWWGetShopBanner()
    {
    }

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;

        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false); //some one can Req, No Lock
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetShopBannerParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // Clear, AddRange, then Sort: the old banners are dropped first, so an empty reply leaves
        // the shared list empty.
        Global.Instance._GameData._shopBannerList.Clear();
        Global.Instance._GameData._shopBannerList.AddRange(this._outputParam._listData);
        // Ascending by _orderNumber, e.g. 3, 1, 2 becomes 1, 2, 3; List.Sort is not stable, so
        // banners sharing a number may come out in either order.
        Global.Instance._GameData._shopBannerList.Sort((ShopBanner a, ShopBanner b) =>
        {
            return a._orderNumber.CompareTo(b._orderNumber);
        });

        return _outputParam;
    }
}

[Serializable]
public class ShopBanner
{
    public int _idx;
    public bool _isActive;
    public int _orderNumber;
    public string _strStartTime;
    public string _strEndTime;
    public string _name;
    public string _imageUrl;
    public string _imageUrlJpn;
    public string _imageUrlEng;
    public string _imageUrlChn;
    public string _link;
    public string _linkJpn;
    public string _linkEng;
    public string _linkChn;
    public DateTime _startTime
    {
        // Convert.ToDateTime uses the current culture; a null string yields DateTime.MinValue and
        // a malformed one throws FormatException.
        get { return Convert.ToDateTime(_strStartTime); }
    }

    public DateTime _endTime
    {
        get { return Convert.ToDateTime(_strEndTime); }
    }
}

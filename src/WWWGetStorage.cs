/*
 * Loads the mailbox storage pages, either all tabs at once or one tab, and keeps the paging state
 * in Global. Req() starts over: it clears the stored list, zeroes the page counters and fixes a
 * new inquiry time; Req(tab) fetches the next page of one tab against that same inquiry time, so
 * Req() has to run first. Ack advances the page counter of each tab it asked for, sets PopupMail's
 * per-tab "not enough" flags when a page holds fewer than 20 items, stores the list and the
 * totals, and tells an open mail popup how many items arrived.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GetStorageParamInput : WWWParamInput
{
    /// <summary>
    /// Holds a PopupMail.eTab value cast to byte; Ack casts it back to choose its branch.
    /// </summary>
    public byte _type;
    /// <summary>
    /// Assigned the Global array itself, not a copy, so it shows the counters as they currently
    /// stand in Global.
    /// </summary>
    public int[] loadedPageNumber;
    /// <summary>
    /// Milliseconds since 1970-01-01 of the inquiry time, sent as 0 when under 1.
    /// </summary>
    public double _inquiryTimeDouble;
}

public class GetStorageParamOutput : WWWParamOutput
{
    public byte _type;

    public int _normalStorageCount;
    public int _auctionStorageCount;
    public int _masterStorageCount;

    public int _normalStorageLastIdx;
    public int _auctionStorageLastIdx;
    public int _masterStorageLastIdx;

    public List<Storage> _listData = new List<Storage>();
}


public class WWWGetStorage : WWWData
{
    private string _baseURL = "content/Storage/getStorage/";

    public GetStorageParamInput _inputParam = new GetStorageParamInput();
    public GetStorageParamOutput _outputParam = new GetStorageParamOutput();

    public WWWGetStorage()
    {
    }

    public override void Req()
    {
        Global.Instance.GetInventory().clearStorageList();

        // Walks the enum from eNormal to eAuction inclusive, resetting the counter of every tab in
        // that range.
        for (var i = PopupMail.eTab.eNormal; i <= PopupMail.eTab.eAuction; i++)
        {
            Global.Instance._loadedPageNumber[(int)i] = 0;
        }

        _inputParam._userId = Global.Instance._GameData._userId;
        _inputParam._type = (byte)PopupMail.eTab.eAll;
        _inputParam.loadedPageNumber = Global.Instance._loadedPageNumber;
        // The inquiry time is taken nine hours ahead of UTC and kept in Global for the follow-up
        // Req(tab) calls.
        Global.Instance._inquiryTime = DateTime.UtcNow.AddHours(9);
        var inquirySpan = Global.Instance._inquiryTime - new DateTime(1970, 1, 1);
        // Example: an inquiry time one second after the 1970 epoch gives 1000; any time before the
        // epoch gives a negative span and so 0.
        _inputParam._inquiryTimeDouble =
            1 > inquirySpan.TotalMilliseconds ? 0 : inquirySpan.TotalMilliseconds;

        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        base.Req();
    }

    public void Req(PopupMail.eTab tab)
    {
        _inputParam._userId = Global.Instance._GameData._userId;
        _inputParam._type = (byte)tab;
        _inputParam.loadedPageNumber = Global.Instance._loadedPageNumber;
        // Reuses the inquiry time from the last Req(); if Global still holds default(DateTime),
        // the span is negative and 0 is sent.
        var inquirySpan = Global.Instance._inquiryTime - new DateTime(1970, 1, 1);
        _inputParam._inquiryTimeDouble =
            1 > inquirySpan.TotalMilliseconds ? 0 : inquirySpan.TotalMilliseconds;

        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetStorageParamOutput>(response);

        // This interval state is logged at normal level and returns before any counter, flag or
        // list changes.
        if (_outputParam._result == STATE.STATE_TIME_INTERVAL_ABNORMAL_STORAGE)
        {
            Log.Normal("response content error - STATE_TIME_INTERVAL_ABNORMAL");
            return _outputParam;
        }

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // For eAll both the normal and auction counters advance by one, even when the page is
        // empty.
        if (_inputParam._type == (byte)PopupMail.eTab.eAll)
        {
            Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eNormal]++;
            Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eAuction]++;
            int normalCnt = 0;
            int auctionCnt = 0;
            int masterCnt = 0;

            foreach (var el in _outputParam._listData)
            {
                if (el._type == Storage.eType.eNormal)
                {
                    normalCnt++;
                }
                else if (el._type == Storage.eType.eAuction)
                {
                    auctionCnt++;
                }
                else if (el._type == Storage.eType.eMaster)
                {
                    masterCnt++;
                }
            }

            // Example: a page with 20 normal and 7 auction items leaves the normal flag false and
            // sets the auction flag true.
            if (20 > normalCnt)
            {
                PopupMail.isLastCount_NotEnough_Normal = true;
            }
            else
            {
                PopupMail.isLastCount_NotEnough_Normal = false;
            }

            if (20 > auctionCnt)
            {
                PopupMail.isLastCount_NotEnough_Auction = true;
            }
            else
            {
                PopupMail.isLastCount_NotEnough_Auction = false;
            }
        }
        else if (_inputParam._type == (byte)PopupMail.eTab.eNormal)
        {
            Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eNormal]++;
            // A single-tab request counts the whole list, since only that tab's items were asked
            // for.
            if (20 > _outputParam._listData.Count)
            {
                PopupMail.isLastCount_NotEnough_Normal = true;
            }
            else
            {
                PopupMail.isLastCount_NotEnough_Normal = false;
            }
        }
        else if (_inputParam._type == (byte)PopupMail.eTab.eAuction)
        {
            Global.Instance._loadedPageNumber[(int)PopupMail.eTab.eAuction]++;
            if (20 > _outputParam._listData.Count)
            {
                PopupMail.isLastCount_NotEnough_Auction = true;
            }
            else
            {
                PopupMail.isLastCount_NotEnough_Auction = false;
            }
        }

        // Stored whether or not the list is empty; the popup below is called only when at least
        // one item came back.
        Global.Instance._GameData._inventory.setStorageListData(_outputParam._listData);

        if (_outputParam._listData.Count > 0)
        {
            GameObject popup = PopupManager.Instance.GetPopup(PopupManager.PopupType.Mail);
            if (null != popup)
            {
                var mailPopup = popup.gameObject.GetComponent<PopupMail>();
                if (null != mailPopup)
                {
                    // Passes the requested tab and the number of items received.
                    mailPopup.nextStorageEnd((PopupMail.eTab)_inputParam._type, _outputParam._listData.Count);
                }
            }
        }

        // The totals and last indexes are updated even when the page itself was empty.
        Global.Instance.GetInventory().setStorageCount(
            _outputParam._normalStorageCount, _outputParam._auctionStorageCount, _outputParam._masterStorageCount,
            _outputParam._normalStorageLastIdx, _outputParam._auctionStorageLastIdx, _outputParam._masterStorageLastIdx);

        return _outputParam;
    }
}

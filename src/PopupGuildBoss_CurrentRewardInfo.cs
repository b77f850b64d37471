/*
 * Shows a guild boss reward popup: InitPopup looks up the schedule and then its reward row, and
 * closes the popup if either is missing. It then fills four labels and a description from a power
 * formula. Only GuildAchiveReward and ContributionReward set any text; the other eType values
 * leave the labels unchanged. Message closes the popup on the No or Close button.
 */
using System;
using UnityEngine;

using Newtonsoft.Json;

using DAO;

public class PopupGuildBoss_CurrentRewardInfo : PopupBase
{
    public enum eType
    {
        GuildAchiveReward = 0,
        TryReward = 1,
        ContributionReward = 2,             //기여분표시.

        Rank1st = 3,
        Rank2nd = 4,
        Rank3rd = 5,
        MoreReward = 6
    }


    /// <summary>
    /// These fields keep the InitPopup arguments but are only read inside InitPopup itself.
    /// </summary>
    private eType _type;
    private int _schedule;
    private int _lv;
    private int _rage;
    private int _sumRage;

    public PopupGuildBoss_CurrentRewardInfo()
    {

    }

    public void InitPopup(eType type, int schedule, int lv, int rage, int sumRage)
    {
        _type = type;
        _schedule = schedule;
        _lv = lv;
        _rage = rage;
        _sumRage = sumRage;

        DesignGuildBossSchedule dataSchedule = TableManager.Instance.GetGuildBossSchedule(_schedule);

        // The reward row is found through the schedule, so a missing schedule stops the popup
        // before the second lookup.
        if (dataSchedule == null)
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
            return;
        }

        DesignGuildBossReward dataReward = TableManager.Instance.GetGuildBossReward(dataSchedule._guildBossRewardId);

        if (dataReward == null)
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
            return;
        }

        UILabel label1 = transform.Find("Label1").GetComponent<UILabel>();
        UILabel label2 = transform.Find("Label2").GetComponent<UILabel>();
        UILabel label3 = transform.Find("Label3").GetComponent<UILabel>();
        UILabel label4 = transform.Find("Label4").GetComponent<UILabel>();
        UILabel descLabel = transform.Find("DescLabel").GetComponent<UILabel>();

        if (_type == eType.GuildAchiveReward)
        {
            descLabel.text = TableManager.String(60605);

            // The reward is lv^(balance/10000) + bonus, rounded up. For example, lv=4,
            // balance=5000 and bonus=3 give 2+3=5; for level 5 the next line gives about 5.236,
            // which rounds up to 6.
            double gold = Math.Pow(_lv, dataReward._guildRewardBalance / 10000.0) + dataReward._guildRewardBonus;
            int current = (int)Math.Ceiling(gold);
            // Math.Ceiling makes any positive result at least 1, so this only turns zero or
            // negative results into 0.
            if (current < 1)
            {
                current = 0;
            }

            label1.text = string.Format(TableManager.String(60611), _lv);
            label2.text = string.Format(TableManager.String(60612), current);

            gold = Math.Pow((_lv + 1), dataReward._guildRewardBalance / 10000.0) + dataReward._guildRewardBonus;
            int next = (int)Math.Ceiling(gold);
            if (next < 1)
            {
                next = 0;
            }

            label3.text = string.Format(TableManager.String(60613), _lv + 1);
            label4.text = string.Format(TableManager.String(60614), next);
        }
        else if (_type == eType.ContributionReward)
        {
            descLabel.text = TableManager.String(60607);
            // This type shows a single value, so the "next level" row is hidden.
            label3.gameObject.SetActive(false);
            label4.gameObject.SetActive(false);

            // Each term divides the input by a ten-thousandths scale and raises it to a
            // ten-thousandths power. For example, rage=200 with scale 20000 and power 5000 gives
            // 10, and sumRage=900 with scale 10000 and power 5000 gives 30, for a total of 40.
            double gold = Math.Pow(_rage / (dataReward._rageGainBonusBalance/10000.0), dataReward._rageGainBonusBalance2 / 10000.0) + Math.Pow(_sumRage / (dataReward._rageGainBonusBalance3 / 10000.0), dataReward._rageGainBonusBalance4 / 10000.0);
            int current = (int)Math.Ceiling(gold);
            if (current < 1)
            {
                current = 0;
            }

            label1.text = string.Format(TableManager.String(60617), _rage);
            label2.text = string.Format(TableManager.String(60612), current);
        }
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("No") || btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
    }
}

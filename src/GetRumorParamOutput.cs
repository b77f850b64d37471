/*
 * Rumor reply fields: a schedule id and the open date as text.
 */
using UnityEngine;

public class GetRumorParamOutput : WWWParamOutput
{
    public int _rumorScheduleId;
    public string _strRumorOpenDate;
}

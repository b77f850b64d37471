using UnityEngine;

/// <summary>
/// Input of WWWGetRumor. eInit only loads the schedule; eOpen also shows the rumor popup.
/// </summary>
public class GetRumorParamInput : WWWParamInput
{
    public enum eType
    {
        eInit = 0,
        eOpen = 1,
    }

    public eType _type;
}

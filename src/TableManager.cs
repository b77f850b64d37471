/*
 * Holds the state fields of the partial TableManager class: counters, grades, first and last boss
 * fight money entries, theme switches and a loaded flag, with no logic here.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class TableManager
{
    #region fields

    private int _waitFrameCount = 0;
    private const int FRAME_RATE = 800;

    public int _minGuildVote;
    public int _lastCharacterGrade;
    public int _lastCharacterJobGrade;
    public int _cntProfitFacility;
    public int _lastBattleAttributeIdx;

    private DesignBossMonsterFightMoney _firstDesignBossMonsterFightMoney;
    private DesignBossMonsterFightMoney _lastDesignBossMonsterFightMoney;
    
    public bool _existSpecialDungeon;

    /// <summary>
    /// Both theme switches start false, so they are off until set.
    /// </summary>
    private bool _enableTownThema = false;
    private bool _enableFacilityThema = false;

    /// <summary>
    /// Starts false, so the tables count as not loaded until set to true.
    /// </summary>
    public bool _isLoaded = false;

    #endregion
}

/*
 * Runs the town screen: builds the NGUI layout from a prefab, places a facility card or an empty
 * build base in each numbered position slot, and routes button clicks to popups, server requests
 * and scene changes. InitScene caches the UI references and the slot dictionary, so it must run
 * before EnterScene, whose Update calls rebuild the cards and refresh money, town name, pub
 * marker, extend marker and theme. Update rotates warnings from PopupTownStatInfo's shortage list
 * every frame. SetSelectMode and SelectPosition form a two-step placement flow: a select mode puts
 * PosSelect markers on eligible slots, and picking one sends a build or move request and returns
 * to None. Most menu actions are blocked while an expedition is active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class TownScene : SceneBase
{
    /// <summary>
    /// Size acts as a count: UpdateEditorMode loops from Off up to but not including Size and looks
    /// up a child of the EditorMode form named after each value, so every value below Size needs a
    /// matching child object.
    /// </summary>
    public enum EditorMode
    {
        Off,
        On,

        Size,
    }

    /// <summary>
    /// Static, so it can be read without a TownScene reference; InitScene loads it from the stored
    /// option and UpdateEditorMode rewrites it.
    /// </summary>
    public static EditorMode _editorMode = EditorMode.Off;

    public GameObject _townRoot = null;
    private UISprite _townIcon = null;
    private UILabel _townName = null;
    private UILabel _moneyLabel = null;
    private UILabel _cashLabel = null;

    /// <summary>
    /// Position in the shortage list of the warning being shown and the seconds it has been on
    /// screen; UpdateWarning advances the index after 3 seconds and wraps it back to 0.
    /// </summary>
    private int _warningIndex = 0;
    private float _warningTime = 0.0f;
    private GameObject _warningRoot = null;
    private UILabel _warning = null;
    private UISprite _warningBack = null;	// 경고 메세지 박스

    /// <summary>
    /// New marker on the Extend menu button, shown when ExtendAble reports that the next town level
    /// can be bought.
    /// </summary>
    private GameObject _extendAble = null;
    private GameObject _buildMsg = null;
    private UILabel _buildMsgLabel = null;
    private Transform _formExtend = null;
    private GameObject _cancelSelect = null;
    /// <summary>
    /// Remembered on the NameChage click so OnSubmitTownName can hand it to the rename request;
    /// null until that click.
    /// </summary>
    private UIButton _changeTownNameBtn = null;
    /// <summary>
    /// New marker on the pub card; UpdateFacilityList clears and looks it up again on each rebuild,
    /// so UpdatePubNew does nothing while no pub is built.
    /// </summary>
    private Transform _formPubNew = null;
    public enum SelectMode
    {
        None = 0,
        BuildSelect,
        MoveSelect
    }
    /// <summary>
    /// None means normal browsing; the other values mean PosSelect markers are shown and the next
    /// pick goes to SelectPosition.
    /// </summary>
    SelectMode _selectMode = SelectMode.None;
    /// <summary>
    /// Holds the facility design id to build in BuildSelect mode and the source slot number in
    /// MoveSelect mode, as SelectPosition reads it.
    /// </summary>
    private int _selectFacility = 0;

    private Transform _editorModeForm = null;
    /// <summary>
    /// Position anchors keyed by the slot number parsed from each anchor's name; filled once in
    /// InitScene and read by every rebuild.
    /// </summary>
    private Dictionary<short, GameObject> _facilityPosList = new Dictionary<short, GameObject>();
    /// <summary>
    /// Cards and empty bases created by UpdateFacilityList; all are destroyed and recreated on each
    /// call. Cards are named after their slot so FacilityRotate and FacilityMove can find them.
    /// </summary>
    private List<GameObject> _facilityList = new List<GameObject>();


    /// <summary>
    /// Runs each frame so the warning timer advances with Time.deltaTime.
    /// </summary>
    private void Update()
    {
        UpdateWarning();
    }

    /// <summary>
    /// Order matters: the prefab must be added under _root before any Find, and _editorModeForm,
    /// _buildMsg and _cancelSelect must be set before UpdateEditorMode and SetSelectMode use them.
    /// </summary>
    public override void InitScene()
    {
        InitSceneStart();

        GameObject uiPrefab = ResManager.GetObject("Town/", "Prefab_TownScene");
        _townRoot = NGUITools.AddChild(_root, uiPrefab);

        Transform ui = _townRoot.transform.Find("UI");

        Transform topInfo = ui.Find("TownTopInfo");
        _townIcon = topInfo.Find("TownIcon").GetComponent<UISprite>();
        _townName = topInfo.Find("TownName").Find("Label").GetComponent<UILabel>();

        Transform townFacilitys = _townRoot.transform.Find("BackgroundRoot").Find("Town").Find("FacilityPosition");
        // Each child of FacilityPosition must be named with a number, e.g. a child named 3 becomes
        // key 3; a non-numeric name makes short.Parse throw and a repeated name makes Add throw.
        for (int i_Index = 0; i_Index < townFacilitys.childCount; i_Index++)
        {
            Transform formPosParent = townFacilitys.GetChild(i_Index);
            if (null == formPosParent)
                continue;

            GameObject formPos = formPosParent.gameObject;
            _facilityPosList.Add(short.Parse(formPos.name), formPos);
        }

        // System Calculation
        PopupTownStatInfo.Calculation();

        _warningRoot = ui.Find("Warning").gameObject;
        _warning = _warningRoot.transform.Find("Label").GetComponent<UILabel>();
        _warningBack = _warningRoot.transform.Find("Background").GetComponent<UISprite>();

        _extendAble = ui.Find("TownMenus").Find("Extend").Find("New").gameObject;

        _buildMsg = ui.Find("BuildMessage").gameObject;
        _buildMsgLabel = _buildMsg.transform.Find("Label").GetComponent<UILabel>();

        _formExtend = _townRoot.transform.Find("BackgroundRoot").Find("Town").Find("Extend");
        _cancelSelect = _townRoot.transform.Find("BackgroundRoot").Find("CancelSelect").gameObject;

        _moneyLabel = ui.Find("Money").Find("Count").GetComponent<UILabel>();
        _cashLabel = ui.Find("Cash").Find("Count").GetComponent<UILabel>();

        // The theme button is visible only when the table reports town themes as enabled.
        ui.Find("TownMenus").Find("Thema").gameObject.SetActive(TableManager.Instance.EnableTownThema());

        _editorModeForm = ui.Find("EditorMode");
        // The stored option is an int cast straight to EditorMode; it selects which toggle child
        // is visible.
        UpdateEditorMode((EditorMode)Option.GetOption(Option.OptionType.TownEditorMode));
        // Starting in None hides the build message and cancel overlay and clears any PosSelect
        // markers.
        SetSelectMode(SelectMode.None);

        InitSceneEnd();
    }

    public override void EnterScene()
    {
        EnterSceneStart();

        // Wires button clicks under _root to Message; empty bases get SelectEmpty separately in
        // UpdateFacilityList.
        SceneDirector.BuildButtonMessage(_root, this, "Message");

        if (!Global.Instance._GameData._expeditionInfo._isExpedition)
        {
            Tutorial.SendTutorial(DesignTutorial.Group.Town);

            // The TownWarning tutorial is checked only when the TownGuide check returns false and
            // some shortage entry has a state index of 5 or more; the loop stops at the first such
            // entry.
            bool showGuideTutorial = Tutorial.CheckTutorial(DesignTutorial.Group.TownGuide);
            if (false == showGuideTutorial)
            {
                foreach (KeyValuePair<string, DesignFacilityState> facilityState in PopupTownStatInfo._shortageFacilityList)
                {
                    if (5 <= facilityState.Value._index)
                    {
                        Tutorial.CheckTutorial(DesignTutorial.Group.TownWarning);
                        break;
                    }
                }
            }
        }

        // The flag is consumed here so the income ranking popup reopens only once on this return
        // to town.
        if (true == Global.Instance._GameData._isOtherWorldFromIncomeRanking)
        {
            Global.Instance._GameData._isOtherWorldFromIncomeRanking = false;

            if (Global.Instance._GameData._expeditionInfo._isExpeditionChange)	// 탐험 파티를 바꾸었을 경우 탐험파티 정보 리셋
            {
                Global.Instance._GameData._expeditionInfo._isExpeditionExit = false;
                Global.Instance._GameData._expeditionInfo._isExpeditionChange = false;
                Global.Instance._GameData._expeditionInfo._isExpedition = false;
            }

            PopupIncomeRanking ranking = PopupManager.Instance.Show<PopupIncomeRanking>(PopupManager.PopupType.IncomeRanking);	// 수입 랭킹 팝업
            ranking.InitPopup();
        }

        // Cards are rebuilt first so the UpdatePubNew call below sees the newly found pub marker.
        UpdateFacilityList();
        UpdateTownInfo();
        UpdatePubNew();
        UpdateExtendAble();
        UpdateMoneyInfo();
        UpdateThema();

        EnterSceneEnd();
    }

    public void UpdateMoneyInfo()
    {
        // N0 adds group separators with no decimals, e.g. 1234567 shows as 1,234,567 under an
        // English culture.
        _moneyLabel.text = string.Format("{0:N0}", Global.Instance._GameData._gold);
        // Shown cash is paid plus event cash, the same total ExtendAble compares against.
        _cashLabel.text = string.Format("{0:N0}", Global.Instance._GameData._cash + Global.Instance._GameData._eventCash);
    }

    public void UpdateTownInfo()
    {
        int townId = Global.Instance.GetInventory().GetTownState(true)._townId;
        DesignTown town = TableManager.Instance.GetTown(townId);

        // Both label checks only skip the matching update when the reference is missing.
        if (null != _townIcon)
        {
            _townIcon.atlas = ResManager.GetAtlas(town._folder, town._atlas);
            _townIcon.spriteName = town._image;
        }

        if (null != _townName)
        {
            _townName.text = Global.Instance.GetInventory().GetTownState(true)._townName;
            if (string.IsNullOrEmpty(_townName.text))  // 마을 이름이 지정되어 있지 않으면 기본 이름 가져옴
                _townName.text = TableManager.String(town._name);
        }
    }

    /// <summary>
    /// Shows each shortage warning for 3 seconds in turn. With two entries: entry 0 is shown, after
    /// 3 s the text is cleared and the index becomes 1, the next frame fills in entry 1, and after
    /// another 3 s the index wraps to 0.
    /// </summary>
    private void UpdateWarning()
    {
        if (null == _warning)
            return;

        // With no shortages the box is hidden and the state reset; the activeSelf check keeps this
        // from repeating every frame.
        if (1 > PopupTownStatInfo._shortageFacilityList.Count)
        {
            if (true == _warningRoot.activeSelf)
            {
                _warningRoot.SetActive(false);
                _warningIndex = 0;
                _warningTime = 0.0f;
                _warning.text = string.Empty;
            }
            return;
        }

        _warningTime += Time.deltaTime;
        if (false == _warningRoot.activeSelf)
            _warningRoot.SetActive(true);

        // If the list now has no more entries than the saved index, rotation restarts at entry 0.
        if (PopupTownStatInfo._shortageFacilityList.Count <= _warningIndex)
        {
            _warningIndex = 0;
            _warningTime = 0.0f;
            _warning.text = string.Empty;
        }

        // Empty text means a new entry must be loaded, which happens after a reset and after each
        // 3-second rollover. The description is a format string whose {0} receives the dictionary
        // key at the same position as the value.
        if (true == string.IsNullOrEmpty(_warning.text))
        {
            DesignFacilityState state = PopupTownStatInfo._shortageFacilityList.Values.ToList()[_warningIndex];
            _warning.text = string.Format(TableManager.String(state._stateDescription), PopupTownStatInfo._shortageFacilityList.Keys.ToList()[_warningIndex]);
            _warningBack.atlas = ResManager.GetAtlas(state._folder, state._atlas);
            _warningBack.spriteName = state._image;
        }

        // After 3 seconds the text is cleared so the next frame loads the following entry.
        if (_warningTime >= 3.0f)
        {
            _warningTime = 0.0f;
            _warning.text = string.Empty;

            // 초기화를 해줘야 Tween Release됨
            _warningRoot.SetActive(false);
            _warningRoot.SetActive(true);

            // Wraps to 0 so the rotation loops, e.g. with 3 entries the index runs 0, 1, 2, 0.
            _warningIndex++;
            if (PopupTownStatInfo._shortageFacilityList.Count <= _warningIndex)
                _warningIndex = 0;
        }
    }

    /// <summary>
    /// Rebuilds every slot view from the inventory: a card for each slot holding a facility (_idx
    /// above 0) and a clickable empty base otherwise. Old objects are destroyed first; Unity defers
    /// Destroy to the end of the frame, so old and new objects coexist briefly.
    /// </summary>
    public void UpdateFacilityList()
    {
        DesignTown town = TableManager.Instance.GetTown(Global.Instance.GetInventory().GetTownState(true)._townId);

        foreach (GameObject facility in _facilityList)
            Destroy(facility);

        _facilityList.Clear();
        // Cleared so no reference to a destroyed card survives when no pub is built anymore.
        _formPubNew = null;

        GameObject oFacility = ResManager.GetObject("Prefab/Object/", "Prefab_FacilityTownCard");
        GameObject oEmpty = ResManager.GetObject("Town/", "Prefab_Town_BuildBase");
        GameObject oReward = ResManager.GetObject("Prefab/Object/", "Prefab_ItemCard");

        FacilityMenu fMenu = null;
        GameObject go = null;
        Transform reward = null;
        ItemCard rewardCard = null;

        foreach (KeyValuePair<short, GameObject> slot in _facilityPosList)
        {
            // Slots above the town's limit get nothing, e.g. with _maxFacility 6 slots 7 and up
            // stay blank.
            if (slot.Key > town._maxFacility)
                continue;

            Town facilityState = Global.Instance.GetInventory().GetTownFacility(slot.Key);
            if (0 < facilityState._idx)  // Create Facility
            {
                go = NGUITools.AddChild(slot.Value, oFacility);
                // Named after the slot number so FacilityRotate and FacilityMove can match the
                // card by name.
                go.name = slot.Key.ToString();

                DesignFacility data = TableManager.Instance.GetFacility(facilityState._facilityId);

                UISprite sprite = go.transform.Find("Icon").GetComponent<UISprite>();
                facilityState.SetTownThema(sprite);
                // _direction 0 keeps the sprite as drawn; any other value mirrors it horizontally.
                // FacilityRotate applies the same rule.
                if (0 == facilityState._direction)
                    sprite.flip = UISprite.Flip.Nothing;
                else
                    sprite.flip = UISprite.Flip.Horizontally;

                UILabel name = go.transform.Find("Name").GetComponent<UILabel>();
                // The label is the level text from string 66301 with the level filled in, a space,
                // then the facility name.
                name.text = string.Format(
                    "{0} {1}",
                    string.Format(TableManager.String(66301), facilityState._level),
                    TableManager.String(data._name));

                // Only the pub card's New marker is remembered, for UpdatePubNew.
                if (data._index == TableManager.Instance.GetFacilityPub()._index)
                    _formPubNew = go.transform.Find("New");

                // Types 6 and 7 show NoVisitor when their special condition is inactive. Type 8
                // shows NotWorking while no alchemy work runs. Other types hide both
                // markers.
                if (6 == data._type || 7 == data._type)
                    go.transform.Find("NoVisitor").gameObject.SetActive(false == PopupTownStatInfo._town.IsActiveFacilitySpecial(data));
                else if (8 == data._type)
                    go.transform.Find("NotWorking").gameObject.SetActive(false == Global.Instance.GetInventory().CheckFacilityAlchemyWorking(facilityState._facilityId));
                else
                {
                    go.transform.Find("NoVisitor").gameObject.SetActive(false);
                    go.transform.Find("NotWorking").gameObject.SetActive(false);
                }

                reward = go.transform.Find("Reward");

                // The reward box appears only while the slot has profit to show.
                if (0 == facilityState._profit)
                    reward.gameObject.SetActive(false);
                else
                {
                    reward.gameObject.SetActive(true);

                    Transform iconPos = reward.Find("IconPosition");
                    // Any earlier icon under IconPosition is removed before the new item card is
                    // added; its collider is disabled so the reward icon itself takes no clicks.
                    Util.RemoveChild(iconPos, true);
                    rewardCard = NGUITools.AddChild(iconPos.gameObject, oReward).GetComponent<ItemCard>();
                    rewardCard.GetComponent<BoxCollider>().enabled = false;

                    Item item = new Item();
                    item._isCondition = true;
                    // For type 8 the reward item comes from the production entry whose id is
                    // stored in _period; when that entry is missing, the item keeps the design id
                    // and count a new Item starts with.
                    if (8 == data._type)
                    {
                        DesignProduction production = TableManager.Instance.GetProduction((int)facilityState._period);
                        if (null != production)
                        {
                            item._designId = production._productionItem;
                            item._count = facilityState._profit;
                        }
                    }
                    else
                    {
                        item._designId = data._rewardItemType;
                        item._count = facilityState._profit;
                    }

                    rewardCard.setCard(item, BaseCard.CardType.Item_Normal, false);
                }

                _facilityList.Add(go);

                // FacilityMenu is added after the card is fully set up, with the Town type.
                fMenu = go.AddComponent<FacilityMenu>();
                fMenu.Init(FacilityMenu.Type.Town);
            }
            else  // Create Empty
            {
                go = NGUITools.AddChild(slot.Value, oEmpty);
                go.name = "Empty";

                // Empty bases send clicks to SelectEmpty, which reads the slot number from an
                // ancestor's name.
                SceneDirector.BuildButtonMessage(go, this, "SelectEmpty");
                _facilityList.Add(go);
            }
        }

        // All Extend markers are activated, then LV2 up to LV(town._index) are hidden. Example:
        // town index 3 hides LV2 and LV3 (i = 0 and 1) and leaves LV4 and later visible. Missing
        // LV names are skipped.
        Util.ActiveChild(_formExtend, true);

        Transform lv = null;
        for (int i_Index = 0; i_Index < _formExtend.childCount; i_Index++)
        {
            lv = _formExtend.Find("LV" + (i_Index + 2));
            if (null == lv)
                continue;

            if (i_Index < town._index - 1)
                lv.gameObject.SetActive(false);
        }

        UpdatePubNew();
    }

    /// <summary>
    /// Applies one slot's stored direction to its card and plays a flip effect on it, so the
    /// inventory must already hold the new direction. Only the first card named after the slot is
    /// touched; the effect object plays its FxDestroy sequence.
    /// </summary>
    public void FacilityRotate(short slot)
    {
        Town town = Global.Instance.GetInventory().GetTownFacility(slot);

        foreach (GameObject facility in _facilityList)
        {
            if (false == facility.name.Equals(slot.ToString()))
                continue;

            UISprite sprite = facility.transform.Find("Icon").GetComponent<UISprite>();
            if (0 == town._direction)
                sprite.flip = UISprite.Flip.Nothing;
            else
                sprite.flip = UISprite.Flip.Horizontally;

            GameObject goFx = ResManager.GetObject("FxData/", "Prefab_Fx_Teleport_Flip");
            GameObject go = NGUITools.AddChild(facility, goFx);
            AnimationSequence animSequence = go.AddComponent<AnimationSequence>();
            animSequence.PlaySequence("FxDestroy");
            break;
        }
    }

    /// <summary>
    /// Plays the teleport-out effect on each card whose name matches a slot in the list. The cards
    /// are not moved here; their positions change only when UpdateFacilityList rebuilds them.
    /// </summary>
    public void FacilityMove(List<short> slotList)
    {
        GameObject effect = ResManager.GetObject("FxData/", "Prefab_Fx_Teleport_Out");

        foreach (short slot in slotList)
        {
            foreach (GameObject facility in _facilityList)
            {
                if (false == facility.name.Equals(slot.ToString()))
                    continue;

                GameObject go = NGUITools.AddChild(facility, effect);
                AnimationSequence animSequence = go.AddComponent<AnimationSequence>();
                animSequence.PlaySequence("FxDestroy");
            }
        }
    }

    /// <summary>
    /// Checks the typed name before the rename request: it is cut to 8 characters, empty input is
    /// ignored, and prohibited words, any whitespace or a failed INPUTFILTER match show a message
    /// box instead.
    /// </summary>
    public void OnSubmitTownName()
    {
        string townName = InstanceInput.Instance.GetString();
        // Truncation runs before the empty check, so a 10-character name keeps its first 8.
        if (8 < townName.Length)
        {
            townName = townName.Substring(0, 8);
        }
        if (string.IsNullOrEmpty(townName))
            return;

        if (true == TableManager.Instance.CheckProhibitedWords(townName))
        {
            MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60405);
            return;
        }

        string pattern = TableManager.GameConfig("INPUTFILTER");
        // IsMatch succeeds on a match anywhere in the string, so how far the filter restricts the
        // name depends on how the configured pattern is anchored.
        if (true == Regex.IsMatch(townName, @"[\s]", RegexOptions.None) ||
            false == Regex.IsMatch(townName, pattern, RegexOptions.None))
        {
            MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, TableManager.String(54863));
            return;
        }

        WWWChangeTownName www = WebConnector.Instance.Add<WWWChangeTownName>();
        www._inputParam._townName = townName;
        // The button stored by the NameChage click is passed along with the request.
        www._reqButton = _changeTownNameBtn;
        www.Req();
    }

    /// <summary>
    /// The pub New marker is shown only outside expeditions when the inventory reports a pub
    /// update; with no pub card nothing changes.
    /// </summary>
    public void UpdatePubNew()
    {
        if (!Global.Instance._GameData._expeditionInfo._isExpedition && true == Global.Instance._GameData._inventory.isPubUpdate())
        {
            if (null != _formPubNew)
                _formPubNew.gameObject.SetActive(true);
        }
        else
        {
            if (null != _formPubNew)
                _formPubNew.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Checks whether the next town level (current id + 1) can be bought. Returns false during an
    /// expedition, when no next town exists, when the honor rank or required industry is missing,
    /// or when any required gold, cash or item count falls short. Example: a need of 5000 gold with
    /// 4000 gold in hand returns false at that entry.
    /// </summary>
    public static bool ExtendAble()
    {
        if (Global.Instance._GameData._expeditionInfo._isExpedition)
            return false;

        DesignTown town = TableManager.Instance.GetTown(Global.Instance._GameData._inventory.GetTownState(true)._townId + 1);
        if (null == town)
            return false;

        if (0 < town._needHonor)
        {
            DesignHonor honor = TableManager.Instance.GetDesignHonorByPoint(Global.Instance._GameData._honorPoint);
            // The honor rank is the table entry for the current honor points; its _index must
            // reach _needHonor.
            if (honor._index < town._needHonor)
                return false;
        }

        if (0 < town._needIndustry)
        {
            Industry ind = Global.Instance.GetInventory().GetIndustry(town._needIndustry);
            // The industry must exist in the inventory and be enabled.
            if (null == ind || false == ind._isEnable)
                return false;
        }

        bool enableTown = true;
        foreach (KeyValuePair<int, int> change in town._needChangeItemList)
        {
            if ((int)Item.eCode.GOLD == change.Key)
            {
                if (change.Value > Global.Instance._GameData._gold)
                    enableTown = false;
            }
            else if ((int)Item.eCode.CASH == change.Key)
            {
                // Cash needs count paid and event cash together.
                if (change.Value > (Global.Instance._GameData._cash + Global.Instance._GameData._eventCash))
                    enableTown = false;
            }
            else
            {
                if (change.Value > Global.Instance.GetInventory().GetItemCount(change.Key))
                    enableTown = false;
            }

            // Stops at the first shortfall; an empty need list leaves the result true.
            if (false == enableTown)
                break;
        }

        return enableTown;
    }

    /// <summary>
    /// Each time the marker is shown, the TownExtendAble tutorial is also checked.
    /// </summary>
    public void UpdateExtendAble()
    {
        if (null == _extendAble)
            return;

        if (!Global.Instance._GameData._expeditionInfo._isExpedition
            && ExtendAble())
        {
            Tutorial.CheckTutorial(DesignTutorial.Group.TownExtendAble);
            _extendAble.SetActive(true);
        }
        else
            _extendAble.SetActive(false);
    }

    /// <summary>
    /// Only the child of the EditorMode form named after the mode stays active, e.g. mode On
    /// activates On and hides Off.
    /// </summary>
    private void UpdateEditorMode(EditorMode mode)
    {
        _editorMode = mode;

        for (EditorMode i = EditorMode.Off; i < EditorMode.Size; ++i)
        {
            _editorModeForm.Find(i.ToString()).gameObject.SetActive(_editorMode == i ? true : false);
        }
    }

    public SelectMode GetSelectMode()
    {
        return _selectMode;
    }

    /// <summary>
    /// Switching to None shows the Empty bases hidden earlier and destroys each PosSelect marker.
    /// Any other mode shows the message and cancel overlay and adds a PosSelect marker on each
    /// eligible slot: BuildSelect skips occupied slots, MoveSelect includes them, and both skip
    /// slots above _maxFacility.
    /// </summary>
    public void SetSelectMode(SelectMode mode, int selectFacility = 0)
    {
        _selectMode = mode;
        _selectFacility = selectFacility;

        _buildMsg.SetActive(SelectMode.None == mode ? false : true);
        _cancelSelect.SetActive(SelectMode.None == mode ? false : true);

        Transform empty = null;
        if (SelectMode.None == _selectMode)
        {
            foreach (GameObject slot in _facilityPosList.Values)
            {
                empty = slot.transform.Find("Empty");
                if (null != empty)
                {
                    empty.gameObject.SetActive(true);
                }

                empty = slot.transform.Find("PosSelect");
                if (null == empty)
                    continue;

                Destroy(empty.gameObject);
            }
        }
        else
        {
            if (_selectMode == SelectMode.BuildSelect)
                _buildMsgLabel.text = TableManager.String(65515);
            else if (_selectMode == SelectMode.MoveSelect)
                _buildMsgLabel.text = TableManager.String(65516);

            DesignTown town = TableManager.Instance.GetTown(Global.Instance.GetInventory().GetTownState(true)._townId);

            GameObject oEmpty = ResManager.GetObject("Town/", "Prefab_Town_BuildBase");
            GameObject go = null;
            FacilitySelect facilitySelect = null;
            foreach (KeyValuePair<short, GameObject> slot in _facilityPosList)
            {
                Town facilityState = Global.Instance.GetInventory().GetTownFacility(slot.Key);

                // Only BuildSelect requires a free slot (_idx 0); in MoveSelect occupied slots
                // remain targets.
                if ((_selectMode == SelectMode.BuildSelect && facilityState._idx != 0))
                    continue;

                if (slot.Key > town._maxFacility)
                    continue;

                // The empty base is hidden so the PosSelect marker replaces it in that slot.
                empty = slot.Value.transform.Find("Empty");
                if (null != empty)
                {
                    empty.gameObject.SetActive(false);
                }

                go = NGUITools.AddChild(slot.Value, oEmpty);
                go.name = "PosSelect";

                facilitySelect = go.AddComponent<FacilitySelect>();
                facilitySelect.Init(FacilitySelect.Type.Town);
            }
        }
    }

    /// <summary>
    /// Ends a selection. In BuildSelect it asks the server to build the chosen facility at level 1
    /// in the given slot; in MoveSelect it requests a move from the stored source slot. In either
    /// case the mode then returns to None.
    /// </summary>
    public void SelectPosition(short position)
    {
        if (SelectMode.BuildSelect == _selectMode)
        {
            WWWBuildFacility www = WebConnector.Instance.Add<WWWBuildFacility>();
            www._inputParam._data._idx = 0;
            www._inputParam._data._slot = position;
            www._inputParam._data._facilityId = _selectFacility;
            www._inputParam._data._level = 1;
            www.Req();
        }
        else if (SelectMode.MoveSelect == _selectMode)
        {
            // Here _selectFacility holds the source slot, so picking the source itself sends no
            // request.
            if ((short)_selectFacility != position)
            {
                WWWFacilityMove www = WebConnector.Instance.Add<WWWFacilityMove>();
                www._inputParam._beforeSlot = (short)_selectFacility;
                www._inputParam._afterSlot = position;
                www.Req();
            }
        }
        SetSelectMode(SelectMode.None);
    }

    #region Android Back Key
    /// <summary>
    /// Back first cancels an active selection; otherwise it runs the Close button's first onClick
    /// delegate as if it were tapped. Returns true in both cases.
    /// </summary>
    public override bool AndroidBackButton()
    {
        if (SelectMode.None != _selectMode)
        {
            SetSelectMode(SelectMode.None);
            return true;
        }

        UIButton closeButton = _townRoot.transform.Find("UI").Find("Close").GetComponent<UIButton>();
        closeButton.onClick[0].Execute();
        return true;
    }
    #endregion

    #region UIButtonMessage
    /// <summary>
    /// Ignored during an expedition.
    /// </summary>
    private void SelectEmpty(UIButton btn)
    {
        if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            return;

        // The slot number is parsed from the clicked button's great-grandparent, the position
        // anchor named by slot; this depends on the depth of the empty-base prefab.
        short pos = short.Parse(btn.transform.parent.parent.parent.name);
        PopupFacilityShop shop = PopupManager.Instance.Show<PopupFacilityShop>(PopupManager.PopupType.FacilityShop);
        shop.InitPopup(pos);
    }

    /// <summary>
    /// Takes the theme from the expedition town state during an expedition and from the player's
    /// own town state otherwise, falling back to the TOWNTHEMA_DEFAULT config id. The theme atlas
    /// goes to all tile sprites, inactive ones included, except those whose name contains Char, and
    /// to every Extend sprite; then the background effect is replaced.
    /// </summary>
    public void UpdateThema()
    {
        DesignTownThema designTownThema = null;

        if (Global.Instance._GameData._expeditionInfo._isExpedition)
        {
            designTownThema = Global.Instance._GameData._expeditionInfo._townState.GetDesignTownThema();
        }
        else
        {
            designTownThema = Global.Instance._GameData._inventory._townState.GetDesignTownThema();
        }

        if (designTownThema == null)
        {
            designTownThema = TableManager.Instance.GetTownThema(int.Parse(TableManager.GameConfig("TOWNTHEMA_DEFAULT")));
        }

        UIAtlas atlas = ResManager.GetAtlas(designTownThema._folder, designTownThema._atlas);


        Transform back = _townRoot.transform.Find("BackgroundRoot").Find("Town");

        UISprite[] tiles = back.Find("Tiles").GetComponentsInChildren<UISprite>(true);

        foreach (UISprite tile in tiles)
        {
            if (tile.gameObject.name.IndexOf("Char") != -1)		// 캐릭터는 변경 안함
                continue;

            tile.atlas = atlas;
        }

        tiles = back.Find("Extend").GetComponentsInChildren<UISprite>(true);

        foreach (UISprite tile in tiles)
        {
            tile.atlas = atlas;
        }


        // BackAni
        Transform parent = back.Find("effect");
        // Old effect children are removed on each call so a theme change does not stack effects.
        Util.RemoveChild(parent, true);

        // An empty prefab name means the theme has no effect; a prefab that fails to load is
        // skipped as well.
        if (designTownThema._effectsPrefab.Length > 0)
        {
            GameObject oEffect = ResManager.GetObject(designTownThema._effectsFolder, designTownThema._effectsPrefab);

            if (oEffect != null)
            {
                GameObject go = NGUITools.AddChild(parent.gameObject, oEffect);

                RenderQChanger[] changers = go.GetComponentsInChildren<RenderQChanger>(true);
                TargetRenderQChanger changer = null;

                foreach (RenderQChanger target in changers)
                {
                    changer = target.gameObject.GetComponent<TargetRenderQChanger>();
                    if (null == changer)
                        changer = target.gameObject.AddComponent<TargetRenderQChanger>();

                    // Each render-queue changer in the effect gets a TargetRenderQChanger aimed at
                    // the town icon with an offset of -5, reusing one already present.
                    changer.SetTarget(_townIcon, -5);
                }
            }
        }
    }

    /// <summary>
    /// Dispatches clicks by button name. While a selection is active, any click only cancels it.
    /// </summary>
    private void Message(UIButton btn)
    {
        if (SelectMode.None != _selectMode)
        {
            SetSelectMode(SelectMode.None);
            return;
        }

        if (btn.gameObject.name.Equals("Close"))
        {
            SceneDirector.ChangeScene("World", SceneDirector.LoadingType.Fade);
        }
        else if (btn.gameObject.name.Equals("Infomation"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            PopupTownStatInfo info = PopupManager.Instance.Show<PopupTownStatInfo>(PopupManager.PopupType.TownStatInfo);
            info.InitPopup();
        }
        else if (btn.gameObject.name.Equals("Character"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            PopupTownCharacter character = PopupManager.Instance.Show<PopupTownCharacter>(PopupManager.PopupType.TownCharacter);
            character.InitPopup();
        }
        else if (btn.gameObject.name.Equals("Extend"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            int nowTown = Global.Instance.GetInventory().GetTownState(true)._townId;
            int maxTown = TableManager.Instance.GetLastTownId();
            // At or past the last town id a message is shown instead of the extend popup.
            if (nowTown >= maxTown)
            {
                InstanceMsg.Instance.AddMsg(TableManager.String(53514), InstanceMsg.Position.Center, 1.0f);
            }
            else
            {
                PopupTownLevelUp extend = PopupManager.Instance.Show<PopupTownLevelUp>(PopupManager.PopupType.TownLevelUp);
                extend.InitPopup();
            }
        }
        else if (btn.gameObject.name.Equals("NameChage"))
        {
            // Stored before the expedition check, so it is set even when the rename is refused.
            _changeTownNameBtn = btn;

            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            EventDelegate onSubmit = new EventDelegate(this, "OnSubmitTownName");
            InstanceInput.Instance.Reset();
            // The input limit of 8 matches the cut in OnSubmitTownName.
            InstanceInput.Instance.GetInput().characterLimit = 8;
            InstanceInput.Instance.SetOnSubmit(onSubmit);
            InstanceInput.Instance.Select();
        }
        else if (btn.gameObject.name.Equals("Build"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            PopupFacilityShop shop = PopupManager.Instance.Show<PopupFacilityShop>(PopupManager.PopupType.FacilityShop);
            // Passes -1 instead of a slot number, unlike SelectEmpty, which passes the clicked
            // slot.
            shop.InitPopup(-1);
        }
        else if (btn.gameObject.name.Equals("Thema"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            PopupShopTownThema thema = PopupManager.Instance.Show<PopupShopTownThema>(PopupManager.PopupType.ShopTownThema);
            thema.InitPopup();
        }
        else if (btn.gameObject.name.Equals("Ranking"))
        {
            if (true == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top, 1.0f);	// 탐험 중에는 이용할 수 없습니다.
                return;
            }

            PopupIncomeRanking ranking = PopupManager.Instance.Show<PopupIncomeRanking>(PopupManager.PopupType.IncomeRanking);
            ranking.InitPopup();
        }
        else if (btn.transform.parent != null && btn.transform.parent.name.Equals("EditorMode"))
        {
            if (btn.gameObject.name.Equals("On"))
            {
                Option.SetOption(Option.OptionType.TownEditorMode, (int)EditorMode.Off);
                UpdateEditorMode(EditorMode.Off);
            }
            else if (btn.gameObject.name.Equals("Off"))
            {
                Option.SetOption(Option.OptionType.TownEditorMode, (int)EditorMode.On);
                UpdateEditorMode(EditorMode.On);
            }
        }
    }
    #endregion

    /// <summary>
    /// These four overrides only call the base implementation.
    /// </summary>
    public override void InitSceneStart()
    {
        base.InitSceneStart();
    }

    public override void InitSceneEnd()
    {
        base.InitSceneEnd();
    }

    public override void EnterSceneStart()
    {
        base.EnterSceneStart();
    }

    public override void EnterSceneEnd()
    {
        base.EnterSceneEnd();
    }
}

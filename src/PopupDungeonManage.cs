/*
 * Drives a dungeon-management popup that lists every owned dungeon, shows the selected dungeon's
 * assigned monsters, character and production output, and routes to other popups. InitPopup must
 * run first: it caches the child widgets, wires the card buttons and builds the list.
 * InitDungeonList recreates one row per dungeon, registers each row's Demand label in
 * _visitorsLabelList and selects a row. SelectDungeon leads to UpdateDungeonInfo, which calls
 * ChangeProduction, while ChangeReserves rewrites the registered labels in demand or reserves
 * mode. _selectDungeonIdx is shared state that every handler reads to know which dungeon to act
 * on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopupDungeonManage : PopupBase
{
    /// <summary>
    /// Size is used as "no tab chosen yet": _curProduction starts at Size and UpdateDungeonInfo
    /// turns it into Resource the first time the info panel is filled.
    /// </summary>
    public enum Production
    {
        Resource,
        Relic,
        Size
    }

    private GameObject _prefab;
    private UIScrollView _scrollView;
    private UIGrid _grid;
    private Transform _dungeonInfoForm;
    private GameObject _moveDungeon;

    /// <summary>
    /// Index of the dungeon whose row is highlighted; 0 means none, and the MoveDungeon button
    /// refuses any value below 1. SelectDungeon compares against it to ignore a click on the row
    /// that is already selected.
    /// </summary>
    private long _selectDungeonIdx = 0;

    /// <summary>
    /// Holds three cards in slot order, so entry n shows the monster in the dungeon's slot n+1
    /// (_monSlot1.._monSlot3) in UpdateDungeonInfo.
    /// </summary>
    private List<MonsterCard> _monsterCard = new List<MonsterCard>();
    private CharacterCard _characterCard;

    /// <summary>
    /// Remembered across selections, so switching to another dungeon keeps the Resource or Relic
    /// tab the user last picked.
    /// </summary>
    private Production _curProduction = Production.Size;

    /// <summary>
    /// True while the row labels show reserves percentages instead of demand; toggled by the
    /// ChangeButton.
    /// </summary>
    private bool _isReserves = false;
    private GameObject _objDemand = null;
    private GameObject _objReserves = null;
    /// <summary>
    /// Maps dungeon index to that row's Demand label so ChangeReserves can rewrite every row
    /// without searching the grid. Dictionary.Add throws on a repeated key, so the map is cleared
    /// before each rebuild.
    /// </summary>
    private Dictionary<long, UILabel> _visitorsLabelList = new Dictionary<long, UILabel>();
    /// <summary>
    /// Format string copied from the first row's Demand label before any row text is replaced;
    /// ChangeReserves formats demand, size and state name with it, because the labels themselves
    /// have been overwritten by then.
    /// </summary>
    private string _formatDemand = string.Empty;

    private UILabel _dungeonCountLabel;

    /// <summary>
    /// The "Sellect" child of the currently highlighted row, kept so the previous highlight can be
    /// turned off when another row is picked.
    /// </summary>
    private GameObject _selectedHighlight;

    /// <summary>
    /// Widget lookups use fixed child names, so each named child must exist or Find returns null
    /// and the chained calls throw. The cards are cached before InitDungeonList runs, because the
    /// list's default selection fills them straight away.
    /// </summary>
    public void InitPopup()
    {
        _prefab = transform.Find("Prefab_Dungeon").gameObject;
        _scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        _grid = _scrollView.transform.Find("Grid").GetComponent<UIGrid>();

        _objDemand = transform.Find("SubTitle").Find("Demand").gameObject;
        _objReserves = transform.Find("SubTitle").Find("Reserves").gameObject;

        _dungeonInfoForm = transform.Find("DungeonInfo");        
        _moveDungeon = transform.Find("MoveDungeon").gameObject;
        _moveDungeon.SetActive(false);

        // Three iterations, one per monster slot, matching the three slot fields read in
        // UpdateDungeonInfo and ChangeReserves.
        for (int n = 0; n < 3; n++)
        {
            MonsterCard monsterCard = _dungeonInfoForm.Find("MonsterInfo").Find("Monster" + (n + 1)).Find("Card").GetComponentInChildren<MonsterCard>();
            _monsterCard.Add(monsterCard);
            SceneDirector.BuildButtonMessage(monsterCard.gameObject, this, "onMonster");
        }
        _characterCard = _dungeonInfoForm.Find("CharacterInfo").Find("Card").GetChild(0).GetComponent<CharacterCard>();
        SceneDirector.BuildButtonMessage(_characterCard.gameObject, this, "onCharacter");

        _dungeonCountLabel = transform.Find("MaxDungeonCount").GetComponent<UILabel>();
        // The count label is set before the list is built; UpdateDungeonCount is public and can be
        // called again later.
        UpdateDungeonCount();


        InitDungeonList();
    }

    /// <summary>
    /// The click can only open the monster popup when the sender carries a MonsterCard and a
    /// dungeon with the selected index is found; otherwise it does nothing.
    /// </summary>
    private void onMonster(UIButton btn)
    {
        MonsterCard monsterCard = btn.gameObject.GetComponent<MonsterCard>();
        Dungeon dungeon = Global.Instance.GetInventory().GetDungeonOnlyOwner(_selectDungeonIdx);

        if (null == monsterCard)
            return;

        if (null == dungeon)
            return;
            
        PopupDungeonMonster popupDungeonMonster = PopupManager.Instance.Show<PopupDungeonMonster>(PopupManager.PopupType.DungeonMonster, Define.PopupAnimation.Open);
        popupDungeonMonster.InitPopup(dungeon);
    }

    /// <summary>
    /// Same guard pattern as onMonster, opening the character popup for the selected dungeon.
    /// </summary>
    private void onCharacter(UIButton btn)
    {
        CharacterCard characterCard = btn.gameObject.GetComponent<CharacterCard>();
        Dungeon dungeon = Global.Instance.GetInventory().GetDungeonOnlyOwner(_selectDungeonIdx);

        if (null == characterCard)
            return;

        if (null == dungeon)
            return;

        PopupDungeonCharacter popupDungeonCharacter = PopupManager.Instance.Show<PopupDungeonCharacter>(PopupManager.PopupType.DungeonCharacter, Define.PopupAnimation.Open);
        popupDungeonCharacter.InitPopup(dungeon);
    }

    /// <summary>
    /// Returns early when InitPopup has not cached the label yet.
    /// </summary>
    public void UpdateDungeonCount()
    {
        if (null == _dungeonCountLabel)
            return;

        int curCount = Global.Instance.GetInventory().GetDungeonCount();
        int maxCount = Global.Instance.GetInventory().GetMaxDungeonCount();

        // Picks one of two table strings: with 5 of 5 (or more) dungeons the 52078 string is used,
        // with 4 of 5 the 52077 string; both get current and max as arguments.
        if (curCount >= maxCount)
        {
            _dungeonCountLabel.text = string.Format(TableManager.String(52078), curCount, maxCount);
        }
        else
        {
            _dungeonCountLabel.text = string.Format(TableManager.String(52077), curCount, maxCount);
        }
    }

    /// <summary>
    /// Rebuilds the whole list each call: old rows are destroyed, new rows are cloned from the
    /// hidden prefab, row widgets are filled from the dungeon and its design data, and finally one
    /// row is selected.
    /// </summary>
    public void InitDungeonList()
    {
        Util.RemoveChild(_grid.transform, true);

        // Cleared together with the rows so the label map only holds labels that still exist.
        _visitorsLabelList.Clear();

        List<Dungeon> dungeonList = Global.Instance.GetInventory().getDungeonList();
        // With no dungeons the info panel and MoveDungeon button are hidden and the NoDungeon
        // notice is shown; nothing else runs, so _selectDungeonIdx keeps its old value.
        if (0 == dungeonList.Count)
        {
            _dungeonInfoForm.gameObject.SetActive(false);
            _moveDungeon.gameObject.SetActive(false);
            transform.Find("NoDungeon").gameObject.SetActive(true);
            return;
        }

        transform.Find("NoDungeon").gameObject.SetActive(false);

        UISprite attribute = null;
        UILabel label = null;
        GameObject cellObj = null;
        DesignDungeon design = null;
        UIButton defaultSelected = null;
        foreach (Dungeon data in dungeonList)
        {
            design = data.GetDesignDungeon();
            DesignDungeonGrade designGrade = design.GetDesignDungeonGrade();
            cellObj = NGUITools.AddChild(_grid.gameObject, _prefab);
            cellObj.SetActive(true);
            // The row's name holds the dungeon index; SelectDungeon parses it back with
            // long.Parse.
            cellObj.name = data._idx.ToString();

            // The first row is taken as a fallback, and a later row replaces it if its index
            // equals the current selection. Example: selection 7 and rows 3, 7, 9 end with row 7.
            if (null == defaultSelected || data._idx == _selectDungeonIdx)
            {
                defaultSelected = cellObj.GetComponent<UIButton>();
            }

            label = cellObj.transform.Find("Grade").GetComponent<UILabel>();
            label.text = TableManager.String(designGrade._name);

            attribute = cellObj.transform.Find("Attribute").GetComponent<UISprite>();
            attribute.spriteName = design.GetAttributeSpriteName();

            label = cellObj.transform.Find("Name").GetComponent<UILabel>();
            label.text = TableManager.String(design._name);

            // Each label's prefab text acts as the format string; this works because every row is
            // a fresh clone, so the template has not been replaced yet.
            label = cellObj.transform.Find("Size").GetComponent<UILabel>();
            label.text = string.Format(label.text, data.GetSize().ToString());

            label = cellObj.transform.Find("Style").GetComponent<UILabel>();
            label.text = string.Format(label.text, data.GetStyle().ToString());

            label = cellObj.transform.Find("Resource").GetComponent<UILabel>();
            label.text = string.Format(label.text, data.GetResource().ToString());

            label = cellObj.transform.Find("Relic").GetComponent<UILabel>();
            label.text = string.Format(label.text, data.GetRelic().ToString());

            // extend
            label = cellObj.transform.Find("Extend").GetComponent<UILabel>();
            // A positive extend item type gives "current of max" extensions from the dungeon and
            // its grade; otherwise a fixed table string is shown.
            if (0 < design._needExtendItemType)
            {
                label.text = string.Format(label.text, data._extend, designGrade._maxExtend);
            }
            else
            {
                label.text = TableManager.String(52093);
            }


            label = cellObj.transform.Find("Demand").GetComponent<UILabel>();
            // Only the first row fills _formatDemand; it is never reset, so it survives later
            // rebuilds.
            if (string.IsNullOrEmpty(_formatDemand))
            {
                _formatDemand = label.text;
            }
            
            _visitorsLabelList.Add(data._idx, label);

            // Event badges and the upgrade, remodel, warning and special markers are only set when
            // no expedition is running; otherwise they keep the prefab's state.
            if (false == Global.Instance._GameData._expeditionInfo._isExpedition)
            {
                if (Global.Instance._GameData._inventory._dicDungeonEvent.ContainsKey(data._idx))
                {
                    DungeonEvent evt = Global.Instance._GameData._inventory._dicDungeonEvent[data._idx];
                    // An active event hides the row's Demand label and shows the badge for its
                    // type: Attacked, Collapse or Strike.
                    if (evt.isEventTime())
                    {
                        cellObj.transform.Find("Demand").gameObject.SetActive(false);

                        if (evt is DungeonEventAttacked)
                        {
                            cellObj.transform.Find("Attacked").gameObject.SetActive(true);
                        }
                        else if (evt is DungeonEventCollapse)
                        {
                            cellObj.transform.Find("Collapse").gameObject.SetActive(true);
                        }
                        else if (evt is DungeonEventStrike)
                        {
                            cellObj.transform.Find("Strike").gameObject.SetActive(true);
                        }
                    }
                }

                // Upgradeable dungeon
                bool canExtend = true;
                // Extension needs the data for level _extend+1; if there is none the dungeon
                // cannot be extended. If there is, every required item must be held in at least
                // the listed count, and one shortfall ends the check.
                DesignDungeonExtend designExtend = design.GetDesignDungeonExtend(data._extend + 1);
                if(null != designExtend)
                {
                    foreach(KeyValuePair<int, int> item in designExtend._needItemList)
                    {
                        if(item.Value > Global.Instance.GetInventory().GetItemCount(item.Key))
                        {
                            canExtend = false;
                            break;
                        }
                    }
                }
                else
                {
                    canExtend = false;
                }

                // Remodel dungeon
                bool canRemodel = false;
                // The remodel marker shows when at least one target passes every check. Targets
                // missing from the table are skipped without changing the flag. A target that
                // fails honor, industry or items sets it false and the next is tried. Example:
                // targets A (honor too low) then B (all met) end true; A alone ends false.
                foreach (int remodelDungeonId in design._canRemodelingDungeonIdList)
                {
                    DesignDungeon remodelDungeon = TableManager.Instance.GetDungeon(remodelDungeonId);
                    if (null == remodelDungeon)
                        continue;

                    canRemodel = true;
                    if (0 < remodelDungeon._needHonor)
                    {
                        // The honor check compares the rank index reached with the player's honor
                        // points against the target's required rank.
                        DesignHonor honor = TableManager.Instance.GetDesignHonorByPoint(Global.Instance._GameData._honorPoint);
                        if (honor._index < remodelDungeon._needHonor)
                        {
                            canRemodel = false;
                            // A target failing its honor or industry check is skipped; the later
                            // targets are still examined.
                            continue;
                        }
                    }

                    if (0 < remodelDungeon._needIndustryType)
                    {
                        Industry industry = Global.Instance.GetInventory().GetIndustry(remodelDungeon._needIndustryType);
                        // The industry must exist, be enabled and have a level at least the
                        // required value.
                        if (null == industry || false == industry._isEnable || remodelDungeon._needIndustryValue > industry._level)
                        {
                            canRemodel = false;
                            continue;
                        }
                    }

                    foreach (KeyValuePair<int, int> item in remodelDungeon._needRemodelingItemList)
                    {
                        if (item.Value > Global.Instance.GetInventory().GetItemCount(item.Key))
                        {
                            canRemodel = false;
                            break;
                        }
                    }

                    // Stops at the first target that passes, so a later failing target cannot
                    // reset the flag.
                    if (canRemodel)
                        break;
                }


                cellObj.transform.Find("New").gameObject.SetActive(canExtend);
                cellObj.transform.Find("New2").gameObject.SetActive(canRemodel);


                // The warning icon only applies to designs with reserves; it shows when the
                // dungeon's reserves are empty.
                if (0 < design._reserves)
                {
                    cellObj.transform.Find("WarningIcon").gameObject.SetActive(data.EmptyReserves());
                }
                else
                {
                    cellObj.transform.Find("WarningIcon").gameObject.SetActive(false);
                }


                cellObj.transform.Find("SpecialDungeon").gameObject.SetActive((design._type == DesignDungeon.Type.Special) ? true : false);
            }
            
        }

        // Always redraws the rows in demand mode after a rebuild and resets the reserves toggle to
        // false.
        ChangeReserves(false);

        _grid.Reposition();
        _scrollView.ResetPosition();

        // Scrolling is switched off when there are fewer than 12 rows and on at 12 or more.
        if (12 > dungeonList.Count)
            _scrollView.enabled = false;
        else
            _scrollView.enabled = true;

        // Selects the row of the dungeon selected before (after a remodel, the remodelled one), else
        // the first. The rows are new, so the old index is cleared first and SelectDungeon
        // highlights the row and refreshes the info panel even for the same dungeon.
        if (null != defaultSelected)
        {
            _selectDungeonIdx = 0;
            SelectDungeon(defaultSelected);
        }
    }

    /// <summary>
    /// Runs for row clicks and for the default selection. Moves the highlight, shows the
    /// MoveDungeon button and fills the info panel.
    /// </summary>
    private void SelectDungeon(UIButton btn)
    {
        long dungeonIdx = long.Parse(btn.gameObject.name);

        // A second click on the selected row is ignored; InitDungeonList clears the index first to
        // get past this.
        if (_selectDungeonIdx == dungeonIdx)
            return;

        if (null != _selectedHighlight)
            _selectedHighlight.SetActive(false);

        _selectedHighlight = btn.transform.Find("Sellect").gameObject;
        _selectedHighlight.SetActive(true);

        _moveDungeon.SetActive(true);

        UpdateDungeonInfo(dungeonIdx);
    }

    /// <summary>
    /// Public entry that stores the index before checking it, so an index with no dungeon still
    /// becomes the selection while the panel keeps its old content.
    /// </summary>
    public void UpdateDungeonInfo(long dungeonIdx)
    {
        _selectDungeonIdx = dungeonIdx;
        Dungeon data = Global.Instance.GetInventory().GetDungeon(_selectDungeonIdx);
        if (null == data)
            return;

        UISprite sprite = null;
        UILabel label = null;

        Transform monsterInfo = _dungeonInfoForm.Find("MonsterInfo");
        List<long> monsterIdx = new List<long>();
        monsterIdx.Add(data._monSlot1);
        monsterIdx.Add(data._monSlot2);
        monsterIdx.Add(data._monSlot3);
        Monster monsterData = null;
        DesignMonsterConditionPenalty designMonCon = null;
        // For each slot, an assigned monster gets its condition icon, name, background card and
        // tab image from its condition penalty for this dungeon. An empty slot hides those sprites
        // and clears the text, so nothing from the previously selected dungeon stays visible.
        for (int n = 0; n < monsterIdx.Count; n++)
        {
            monsterData = Global.Instance.GetInventory().GetMonsterData(monsterIdx[n]);

            _monsterCard[n].setCard(monsterData, BaseCard.CardType.Monster_DungeonList_Selected, false);

            if (null != monsterData)
            {
                designMonCon = monsterData.GetDesignMonsterConditionPenalty(data);

                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("ConditionIcon").GetComponent<UISprite>();
                sprite.enabled = true;
                sprite.spriteName = designMonCon._image;

                label = monsterInfo.Find("Monster" + (n + 1)).Find("Condition").GetComponent<UILabel>();
                label.text = TableManager.String(designMonCon._name);

                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("Background").GetComponent<UISprite>();
                sprite.enabled = true;
                sprite.spriteName = designMonCon.getCard();

                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("Background").Find("Tap").GetComponent<UISprite>();
                sprite.enabled = true;
                sprite.spriteName = designMonCon._tabImage;
            }
            else
            {
                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("ConditionIcon").GetComponent<UISprite>();
                sprite.enabled = false;

                label = monsterInfo.Find("Monster" + (n + 1)).Find("Condition").GetComponent<UILabel>();
                label.text = string.Empty;

                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("Background").GetComponent<UISprite>();
                sprite.enabled = false;

                sprite = monsterInfo.Find("Monster" + (n + 1)).Find("Background").Find("Tap").GetComponent<UISprite>();
                sprite.enabled = false;
            }
        }

        Character character = Global.Instance.GetInventory().GetCharacterData(data._charSlot1);
        _characterCard.setCard(character, BaseCard.CardType.Character_Dungeon_Selected, false);

        // The production grid is rebuilt on every selection, keeping the last tab or defaulting to
        // Resource.
        ChangeProduction((_curProduction == Production.Size) ? Production.Resource : _curProduction);

        _dungeonInfoForm.gameObject.SetActive(true);

        // All three event panels are hidden first so a panel from the previously selected dungeon
        // never stays open.
        transform.Find("Attacked").gameObject.SetActive(false);
        transform.Find("Collapse").gameObject.SetActive(false);
        transform.Find("Strike").gameObject.SetActive(false);

        // Dungeon Event
        if (false == Global.Instance._GameData._expeditionInfo._isExpedition)
        {
            if (Global.Instance._GameData._inventory._dicDungeonEvent.ContainsKey(dungeonIdx))
            {
                DungeonEvent evt = Global.Instance._GameData._inventory._dicDungeonEvent[dungeonIdx];
                if (evt.isEventTime())
                {
                    // During an active event the info panel is replaced by that event's panel with
                    // its remaining time.
                    _dungeonInfoForm.gameObject.SetActive(false);

                    Transform root = null;
                    UILabel timeLabel = null;
                    if (evt is DungeonEventAttacked)
                    {
                        root = transform.Find("Attacked");

                        timeLabel = root.Find("TimeLabel").GetComponent<UILabel>();
                        // Whole hours are shown when at least one remains, e.g. 2h30m shows 2;
                        // under an hour the minute part is shown, e.g. 45, and Math.Max clamps a
                        // negative span to 0.
                        if (0 < (int)evt.getSpanTime().TotalHours)
                        {
                            timeLabel.text = string.Format(TableManager.String(60704), (int)evt.getSpanTime().TotalHours);
                        }
                        else
                        {
                            timeLabel.text = string.Format(TableManager.String(60705), Math.Max(0, evt.getSpanTime().Minutes));
                        }
                    }
                    else if (evt is DungeonEventCollapse)
                    {
                        root = transform.Find("Collapse");

                        timeLabel = root.Find("TimeLabel").GetComponent<UILabel>();
                        if (0 < (int)evt.getSpanTime().TotalHours)
                        {
                            timeLabel.text = string.Format(TableManager.String(60724), (int)evt.getSpanTime().TotalHours);
                        }
                        else
                        {
                            timeLabel.text = string.Format(TableManager.String(60725), Math.Max(0, evt.getSpanTime().Minutes));
                        }
                    }
                    else if (evt is DungeonEventStrike)
                    {
                        root = transform.Find("Strike");

                        timeLabel = root.Find("TimeLabel").GetComponent<UILabel>();
                        if (0 < (int)evt.getSpanTime().TotalHours)
                        {
                            timeLabel.text = string.Format(TableManager.String(60745), (int)evt.getSpanTime().TotalHours);
                        }
                        else
                        {
                            timeLabel.text = string.Format(TableManager.String(60746), Math.Max(0, evt.getSpanTime().Minutes));
                        }
                    }

                    root.gameObject.SetActive(true);
                }
            }
        } 
        
    }

    /// <summary>
    /// Empties every production slot, then fills slots from the resource or relic table of the
    /// dungeon's design, comparing each entry's required stat with the dungeon's current and max
    /// level and the character's stat.
    /// </summary>
    private void ChangeProduction(Production production)
    {
        _curProduction = production;

        Dungeon data = Global.Instance.GetInventory().GetDungeon(_selectDungeonIdx);
        if (null == data)
            return;

        Character character = Global.Instance.GetInventory().GetCharacterData(data._charSlot1);

        Transform productionRoot = _dungeonInfoForm.Find("CharacterInfo").Find("Production");
        // Each Slot child's own children are removed, keeping the slot containers that the new
        // cards are added to.
        for (int n = 0; n < productionRoot.childCount; n++)
        {
            Util.RemoveChild(productionRoot.GetChild(n), true);
        }

        DesignDungeon design = data.GetDesignDungeon();

        int curLevel = 0;
        int maxLevel = 0;
        // -1 stands for "no character", so any entry with a stat of 0 or more fails the character
        // check.
        int curCharCondition = -1;

        Transform trans = null;
        UIButton btn = null;
        // The item-card prefab is loaded once and cloned for each entry.
        GameObject itemCard = ResManager.GetObject("Prefab/Object/", "Prefab_ItemCard");
        if (_curProduction == Production.Resource)
        {
            btn = _dungeonInfoForm.Find("CharacterInfo").Find("Resource").GetComponent<UIButton>();
            btn.normalSprite = "smalltab-yellow";
            btn = _dungeonInfoForm.Find("CharacterInfo").Find("Relic").GetComponent<UIButton>();
            btn.normalSprite = "smalltab-gray";

            DesignResourceType resourceType = TableManager.Instance.GetResourceType(design._resourceType);
            curLevel = data.GetResource();
            maxLevel = data.GetMaxResource();
            curCharCondition = (null != character) ? character.getProduce() : -1;

            for(int n = 0; n < resourceType._resourceList.Count; n++)
            {
                // The slot is looked up by position, so the panel needs at least as many Slot
                // children as the table has entries.
                trans = productionRoot.Find("Slot" + (n + 1));
                GameObject obj = NGUITools.AddChild(trans.gameObject, itemCard);
                ItemCard card = obj.GetComponent<ItemCard>();

                Item item = new Item();
                item._designId = resourceType._resourceList[n]._itemId; 
                item._count = resourceType._resourceList[n]._itemCount;
                item._isCondition = true;

                // An entry whose stat exceeds the dungeon's max level gets a card set with null;
                // entries within it show the item.
                if(resourceType._resourceList[n]._stat <= maxLevel)
                {
                    card.setCard(item, BaseCard.CardType.Item_Dungeon);

                    // A shown item is blocked when the dungeon level or the character's produce
                    // stat is below its stat. Example: stat 3, level 2 marks it for a dungeon
                    // level-up; stat 3, level 4 and character 2 marks it as needing character
                    // produce 3.
                    if (resourceType._resourceList[n]._stat > curLevel || resourceType._resourceList[n]._stat > curCharCondition)
                    {
                        card.setProhibition(true);

                        if (resourceType._resourceList[n]._stat > curLevel)
                        {
                            card.setDungeonLevelUp(true);
                        }
                        else
                        {
                            card.setDungeonLevelUp(false);

                            if (resourceType._resourceList[n]._stat > curCharCondition)
                            {
                                card.setCharacterProduce(true, resourceType._resourceList[n]._stat);
                            }
                            else
                            {
                                card.setCharacterProduce(true, -1);
                            }
                        }
                    }
                }
                else
                {
                    card.setCard(null, BaseCard.CardType.Item_Dungeon);
                }
            }
        }
        else if (_curProduction == Production.Relic)
        {
            btn = _dungeonInfoForm.Find("CharacterInfo").Find("Resource").GetComponent<UIButton>();
            btn.normalSprite = "smalltab-gray";
            btn = _dungeonInfoForm.Find("CharacterInfo").Find("Relic").GetComponent<UIButton>();
            btn.normalSprite = "smalltab-yellow";

            DesignRelicType relicType = TableManager.Instance.GetRelicType(design._relicType);
            curLevel = data.GetRelic();
            maxLevel = data.GetMaxRelic();
            // The relic path mirrors the resource path, but uses the character's excavate stat and
            // passes false as the first argument to setCharacterProduce.
            curCharCondition = (null != character) ? character.getExcavate() : -1;

            for (int n = 0; n < relicType._relicList.Count; n++)
            {
                trans = productionRoot.Find("Slot" + (n + 1));
                GameObject obj = NGUITools.AddChild(trans.gameObject, itemCard);
                ItemCard card = obj.GetComponent<ItemCard>();

                Item item = new Item();
                item._designId = relicType._relicList[n]._itemId;
                item._count = relicType._relicList[n]._itemCount;
                item._isCondition = true;

                if (relicType._relicList[n]._stat <= maxLevel)
                {
                    card.setCard(item, BaseCard.CardType.Item_Dungeon);

                    if (relicType._relicList[n]._stat > curLevel || relicType._relicList[n]._stat > curCharCondition)
                    {
                        card.setProhibition(true);

                        if (relicType._relicList[n]._stat > curLevel)
                        {
                            card.setDungeonLevelUp(true);
                        }
                        else
                        {
                            card.setDungeonLevelUp(false);

                            if (relicType._relicList[n]._stat > curCharCondition)
                            {
                                card.setCharacterProduce(false, relicType._relicList[n]._stat);
                            }
                            else
                            {
                                card.setCharacterProduce(false, -1);
                            }
                        }
                    }
                }
                else
                {
                    card.setCard(null, BaseCard.CardType.Item_Dungeon);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites every registered row label in one of two modes and shows the matching sub-title.
    /// </summary>
    private void ChangeReserves(bool isReserves)
    {
        _isReserves = isReserves;
        _objDemand.SetActive(!_isReserves);
        _objReserves.SetActive(_isReserves);

        List<long> monsterIdx = new List<long>();
        int demand = 0;
        Monster monsterData = null;
        DesignMonster designMon = null;
        DesignMonsterConditionPenalty designMonPenalty = null;
        DesignDungeon designDungeon = null;
        // Walks the labels registered by the last InitDungeonList; each key is looked up again in
        // the inventory to get current values.
        foreach (KeyValuePair<long,UILabel> item in _visitorsLabelList)
        {
            Dungeon data = Global.Instance.GetInventory().GetDungeon(item.Key);
            designDungeon = data.GetDesignDungeon();
            if (_isReserves)
            {
                // Reserves
                if (0 < designDungeon._reserves)
                {
                    if (data.EmptyReserves())
                    {
                        item.Value.color = Color.red;
                        item.Value.text = string.Format(TableManager.String(52241), 0);
                    }
                    else
                    {
                        item.Value.color = Color.white;
                        // Example: 30 remaining of a 120 limit is 0.25, shown as 25; a design
                        // without reserves shows a fixed table string instead.
                        float percent = (float)data._reservesRemain / (float)data._reservesLimit;
                        item.Value.text = string.Format(TableManager.String(52241), (int)(percent * 100));
                    }
                }
                else
                {
                    item.Value.color = Color.white;
                    item.Value.text = TableManager.String(52242);
                }    
            }
            else
            {
                // Demand
                item.Value.color = Color.white;

                monsterIdx.Clear();
                monsterIdx.Add(data._monSlot1);
                monsterIdx.Add(data._monSlot2);
                monsterIdx.Add(data._monSlot3);
                demand = 0;
                for (int n = 0; n < monsterIdx.Count; n++)
                {
                    monsterData = Global.Instance.GetInventory().GetMonsterData(monsterIdx[n]);
                    if (null == monsterData)
                        continue;

                    designMonPenalty = monsterData.GetDesignMonsterConditionPenalty(data);
                    designMon = monsterData.getDesignData();
                    
                    // A monster's contribution is its max adventurer value, plus its popular value
                    // when its design is popular, scaled by its condition penalty in units of
                    // 1/10000.
                    int total = designMon._maxAdventurerValue;
                    if(Global.Instance._GameData._inventory.isPopularMonster(designMon._index))
                    {
                        total += designMon._maxAdventurerPopularValue;
                    }

                    // Example: total 250 with penalty 8000 gives 250 * 8000 / 10000 = 200; the
                    // +0.005 before truncating keeps a result such as 199.9999 from dropping to
                    // 199.
                    demand += (int)Math.Truncate(total * designMonPenalty._penalty / 10000.0 + 0.005);
                }

                // The dungeon's style value is added on top of the monster total before it is
                // compared with size.
                demand += data.GetStyle();
                int size = data.GetSize();

                // Occupancy (%)
                int per = (int)Math.Truncate(((double)demand / (double)size) * 100.0 + 0.005);

                DesignDungeonState designState = TableManager.Instance.GetDungeonState(per);

                item.Value.text = string.Format(_formatDemand, demand, size, TableManager.String(designState._name));
            }
        }
    }

    /// <summary>
    /// Routes every button in the popup by object name; any button whose parent is named Grid is
    /// treated as a dungeon row.
    /// </summary>
    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.Close);
        }
        else if (btn.gameObject.name.Equals("Exit"))
        {
            PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.Close);
        }
        else if (btn.gameObject.name.Equals("MoveDungeon"))
        {
            // Index 0 means no row was ever selected.
            if (1 > _selectDungeonIdx)
            {
                InstanceMsg.Instance.AddMsg("Select Dungeon!!!", InstanceMsg.Position.Center);
            }
            else 
            {
                // Dungeon Event
                if (Global.Instance._GameData._inventory._dicDungeonEvent.ContainsKey(_selectDungeonIdx))
                {
                    DungeonEvent evt = Global.Instance._GameData._inventory._dicDungeonEvent[_selectDungeonIdx];
                    // During an active event the button opens that event's popup instead, and this
                    // popup stays open.
                    if (evt.isEventTime())
                    {
                        Dungeon data = Global.Instance.GetInventory().GetDungeon(_selectDungeonIdx);

                        if (evt is DungeonEventAttacked)
                        {
                            PopupDungeonEventAttacked popup = PopupManager.Instance.Show<PopupDungeonEventAttacked>(PopupManager.PopupType.DungeonEvent_Attacked, Define.PopupAnimation.Open);
                            popup.InitPopup(data);
                        }
                        else if (evt is DungeonEventCollapse)
                        {
                            PopupDungeonEventCollapse popup = PopupManager.Instance.Show<PopupDungeonEventCollapse>(PopupManager.PopupType.DungeonEvent_Collapse, Define.PopupAnimation.Open);
                            popup.InitPopup(data);
                        }
                        else if (evt is DungeonEventStrike)
                        {
                            PopupDungeonEventStrike popup = PopupManager.Instance.Show<PopupDungeonEventStrike>(PopupManager.PopupType.DungeonEvent_Strike, Define.PopupAnimation.Open);
                            popup.InitPopup(data);
                        }

                        return;
                    }
                }

                
                // The index is copied to a local before this popup closes, and everything after
                // the close reads only the copy.
                long dungeonIdx = _selectDungeonIdx;

                PopupManager.Instance.Close(this.gameObject, Define.PopupAnimation.Close);

                Dungeon dungeon = Global.Instance.GetInventory().GetDungeon(dungeonIdx);
                DesignDungeon designData = dungeon.GetDesignDungeon();

                // Normal and Special dungeons open the general dungeon popup and Fortress dungeons
                // the fortress popup, both on the State tab; for any other type this popup still
                // closes and nothing opens.
                if (designData._type == DesignDungeon.Type.Normal || designData._type == DesignDungeon.Type.Special)
                {
                    PopupDungeon popupDungeon = PopupManager.Instance.Show<PopupDungeon>(PopupManager.PopupType.Dungeon, Define.PopupAnimation.Open);
                    popupDungeon.InitPopup(dungeonIdx, true, PopupDungeon.Tab.State);
                }
                else if (designData._type == DesignDungeon.Type.Fortress)
                {
                    PopupDungeonFortress popupDungeon = PopupManager.Instance.Show<PopupDungeonFortress>(PopupManager.PopupType.DungeonFortress, Define.PopupAnimation.Open);
                    popupDungeon.InitPopup(dungeonIdx, true, PopupDungeonFortress.Tab.State);
                }
            }
        }
        else if (btn.gameObject.name.Equals("Resource"))
        {
            ChangeProduction(Production.Resource);
        }
        else if (btn.gameObject.name.Equals("Relic"))
        {
            ChangeProduction(Production.Relic);
        }
        else if (btn.transform.parent.gameObject.name.Equals("Grid"))
        {
            SelectDungeon(btn);
        }
        else if(btn.gameObject.name.Equals("ChangeButton"))
        {
            ChangeReserves(!_isReserves);
        }
    }
}

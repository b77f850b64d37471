/*
 * Lets the player edit a dungeon monster filter in a popup. InitPopup copies the saved filter from
 * Global game data into a private FilterInfo working copy, binds the grade, attribute and
 * condition buttons, the level and enchant range fields and one list row per adventurer, then
 * draws them. Clicks arrive in Message and text edits in the OnSubmit handlers; each changes only
 * the working copy and then calls UpdateState to repaint every button blue or gray. OK copies the
 * working copy back to the saved filter, while No and Close drop it. InitPopup must run before any
 * handler, since they all use the fields it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupDungeonMonsterFilter : PopupBase
{
    /// <summary>
    /// Holds one filter: three byte masks whose positions 1 to the matching length mark chosen
    /// grades, attributes and conditions, two optional integer ranges with an enable flag each, and
    /// the chosen adventurer indexes. Mask position 1 and list value 0 act as an "all" entry that
    /// ToggleBtn and Message keep in step with the other entries.
    /// </summary>
    public class FilterInfo
    {
        /// <summary>
        /// Positions used per mask; reset, UpdateState and ToggleBtn loop from 1 up to these.
        /// </summary>
        public static byte _gradeLength = 8;
        public static byte _attrLength = 6;
        public static byte _condLength = 6;

        public byte _grade;
        public byte _attr;
        public byte _cond;

        public bool _lvEnable;
        public int _lvMin;
        public int _lvMax;
        public bool _enchantEnable;
        public int _enchantMin;
        public int _enchantMax;

        /// <summary>
        /// Message keeps 0 in this list only while every adventurer table index is also in it.
        /// </summary>
        public List<int> _adventurers = new List<int>();

        public FilterInfo() {}

        /// <summary>
        /// Selects everything: every mask position from 1 to its length is set, both ranges are off
        /// at 0 to 0, and the list holds 0 plus each adventurer table index, so every option shows
        /// as chosen.
        /// </summary>
        public void reset()
        {
            _grade = 0;
            for (int i = 1; i <= _gradeLength; i++)
                _grade = Util.setBit(_grade, i);
            _attr = 0;
            for (int i = 1; i <= _attrLength; i++)
                _attr = Util.setBit(_attr, i);
            _cond = 0;
            for (int i = 1; i <= _condLength; i++)
                _cond = Util.setBit(_cond, i);
            _lvEnable = false;
            _lvMin = 0;
            _lvMax = 0;
            _enchantEnable = false;
            _enchantMin = 0;
            _enchantMax = 0;
            _adventurers.Clear();
            _adventurers.Add(0);
            foreach (KeyValuePair<int, DesignAdventurer> pair in TableManager.Instance._dicDesignAdventurer)
                _adventurers.Add(pair.Value._index);
        }

        /// <summary>
        /// A range's min and max are copied only while that range is enabled and are set to 0
        /// otherwise, so a disabled range carries no old bounds. The adventurer values go into this
        /// instance's own list, so later edits to one filter leave the other unchanged.
        /// </summary>
        public void copy(FilterInfo filter)
        {
            _grade = filter._grade;
            _attr = filter._attr;
            _cond = filter._cond;
            _lvEnable = filter._lvEnable;
            if (filter._lvEnable)
            {
                _lvMin = filter._lvMin;
                _lvMax = filter._lvMax;
            }
            else
            {
                _lvMin = 0;
                _lvMax = 0;
            }
            _enchantEnable = filter._enchantEnable;
            if (filter._enchantEnable)
            {
                _enchantMin = filter._enchantMin;
                _enchantMax = filter._enchantMax;
            }
            else
            {
                _enchantMin = 0;
                _enchantMax = 0;
            }
            _adventurers.Clear();
            _adventurers.AddRange(filter._adventurers);
        }
    }

    UISprite _lv;
    UIButton _lvBtn;
    UIInput _lvMinInput;
    UIInput _lvMaxInput;

    UISprite _enchant;
    UIButton _enchantBtn;
    UIInput _enchantMinInput;
    UIInput _enchantMaxInput;

    Dictionary<int, UISprite> _grades = new Dictionary<int, UISprite>();
    Dictionary<int, UIButton> _gradeBtns = new Dictionary<int, UIButton>();
    Dictionary<int, UISprite> _attrs = new Dictionary<int, UISprite>();
    Dictionary<int, UIButton> _attrBtns = new Dictionary<int, UIButton>();
    Dictionary<int, UISprite> _conds = new Dictionary<int, UISprite>();
    Dictionary<int, UIButton> _condBtns = new Dictionary<int, UIButton>();
    FilterInfo _filter = new FilterInfo();

    GameObject _prefab;
    UIScrollView _scroll;
    UIGrid _grid;
    Dictionary<int, UISprite> _adventurerSprites = new Dictionary<int, UISprite>();
    Dictionary<int, UIButton> _adventurerBtns = new Dictionary<int, UIButton>();

    public void InitPopup()
    {
        // Edits made here reach the saved filter only when OK copies this working copy back in
        // Message.
        _filter.copy(Global.Instance._GameData._dungeonMonsterFilter);

        // Emptied first, so calling InitPopup again refills them instead of adding the same keys.
        _grades.Clear();
        _gradeBtns.Clear();
        _attrs.Clear();
        _attrBtns.Clear();
        _conds.Clear();
        _condBtns.Clear();
        foreach (UIButton button in transform.Find("GradeOption").Find("Filter1").GetComponentsInChildren<UIButton>())
        {
            // The key comes from the digits after the 6-character "Button" prefix. Every child
            // with a UIButton under Filter1 must be named that way, or int.Parse throws. A number
            // repeated within one group makes Add throw.
            _grades.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UISprite>());
            _gradeBtns.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UIButton>());
        }
        foreach (UIButton button in transform.Find("AttributeOption").Find("Filter1").GetComponentsInChildren<UIButton>())
        {
            _attrs.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UISprite>());
            _attrBtns.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UIButton>());
        }
        foreach (UIButton button in transform.Find("ConditionOption").Find("Filter1").GetComponentsInChildren<UIButton>())
        {
            _conds.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UISprite>());
            _condBtns.Add(int.Parse(button.gameObject.name.Substring(6, button.gameObject.name.Length - 6)), button.gameObject.GetComponent<UIButton>());
        }

        EventDelegate eventDelegate = null;

        // Each range field gets its prompt text and loses handlers from an earlier InitPopup
        // before its own is added. It shows the saved bound only while that range is enabled;
        // otherwise its text is left as it was.
        Transform option = transform.Find("RangeOption").Find("LVFilter");
        _lv = option.Find("LV").GetComponent<UISprite>();
        _lvBtn = _lv.GetComponent<UIButton>();
        _lvMinInput = option.Find("MinimumLV").GetComponent<UIInput>();
        _lvMinInput.defaultText = TableManager.String(52228);
        _lvMinInput.onChange.Clear();
        if (_filter._lvEnable)
            _lvMinInput.label.text = _lvMinInput.value = _filter._lvMin.ToString();
        // The handler is bound by method name, so renaming OnSubmitMinLv breaks it. Because it
        // sits on onChange, it runs on each edit of the text, not only on submit.
        eventDelegate = new EventDelegate(this, "OnSubmitMinLv");
        _lvMinInput.onChange.Add(eventDelegate);
        _lvMaxInput = option.Find("MaximumLV").GetComponent<UIInput>();
        _lvMaxInput.defaultText = TableManager.String(52229);
        _lvMaxInput.onChange.Clear();
        if (_filter._lvEnable)
            _lvMaxInput.label.text = _lvMaxInput.value = _filter._lvMax.ToString();
        eventDelegate = new EventDelegate(this, "OnSubmitMaxLv");
        _lvMaxInput.onChange.Add(eventDelegate);

        option = transform.Find("RangeOption").Find("EnchantFilter");
        _enchant = option.Find("Enchant").GetComponent<UISprite>();
        _enchantBtn = _enchant.GetComponent<UIButton>();
        _enchantMinInput = option.Find("MinimumEnchant").GetComponent<UIInput>();
        _enchantMinInput.defaultText = TableManager.String(52231);
        _enchantMinInput.onChange.Clear();
        if (_filter._enchantEnable)
            _enchantMinInput.label.text = _enchantMinInput.value = _filter._enchantMin.ToString();
        eventDelegate = new EventDelegate(this, "OnSubmitMinEnchant");
        _enchantMinInput.onChange.Add(eventDelegate);
        _enchantMaxInput = option.Find("MaximumEnchant").GetComponent<UIInput>();
        _enchantMaxInput.defaultText = TableManager.String(52232);
        _enchantMaxInput.onChange.Clear();
        if (_filter._enchantEnable)
            _enchantMaxInput.label.text = _enchantMaxInput.value = _filter._enchantMax.ToString();
        eventDelegate = new EventDelegate(this, "OnSubmitMaxEnchant");
        _enchantMaxInput.onChange.Add(eventDelegate);

        // The row prefab and grid are needed by UpdateList, which clones the prefab into the grid.
        _prefab = ResManager.GetObject("Prefab/Object/", "Prefab_DungeonMonsterFilterItem");
        _scroll = transform.Find("VisitorOption").Find("ScrollView").GetComponent<UIScrollView>();
        _grid = _scroll.transform.Find("Grid").GetComponent<UIGrid>();

        UpdateList();
        UpdateState();
    }

    /// <summary>
    /// Rebuilds the adventurer rows: it destroys the rows from the last build, then adds an "all"
    /// row named 0 and one row per table entry named by its index. Message parses these names with
    /// int.Parse to learn which adventurer was clicked, and UpdateState looks rows up by the same
    /// keys. Two table entries with one index would make Add throw.
    /// </summary>
    public void UpdateList()
    {
        // DestroyImmediate removes the old rows at once, so they are gone before the grid
        // repositions the new ones.
        foreach (KeyValuePair<int, UISprite> pair in _adventurerSprites)
            NGUITools.DestroyImmediate(pair.Value.gameObject);
        _adventurerSprites.Clear();
        _adventurerBtns.Clear();

        GameObject obj = NGUITools.AddChild(_grid.gameObject, _prefab);
        obj.name = "0";
        UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
        label.text = TableManager.String(54201);
        _adventurerSprites.Add(0, obj.GetComponent<UISprite>());
        _adventurerBtns.Add(0, obj.GetComponent<UIButton>());

        foreach (KeyValuePair<int, DesignAdventurer> pair in TableManager.Instance._dicDesignAdventurer)
        {
            obj = NGUITools.AddChild(_grid.gameObject, _prefab);
            obj.name = string.Format("{0}", pair.Value._index);
            label = obj.transform.Find("Label").GetComponent<UILabel>();
            label.text = TableManager.String(pair.Value._name);
            _adventurerSprites.Add(pair.Value._index, obj.GetComponent<UISprite>());
            _adventurerBtns.Add(pair.Value._index, obj.GetComponent<UIButton>());
        }
        _grid.Reposition();
        _scroll.ResetPosition();
        _grid.enabled = true;

        SceneDirector.BuildButtonMessage(_grid.gameObject, this, "Message");
    }

    /// <summary>
    /// Repaints every control from _filter alone. A handler only has to change the filter and call
    /// this. The indexers throw KeyNotFoundException if a position from 1 to its length has no
    /// ButtonN child, or if the adventurer table gained an entry since UpdateList last ran.
    /// </summary>
    void UpdateState()
    {
        for (int i = 1; i <= FilterInfo._gradeLength; i++)
            SetBtn(_grades[i], _gradeBtns[i], Util.isBit(_filter._grade, i));
        for (int i = 1; i <= FilterInfo._attrLength; i++)
            SetBtn(_attrs[i], _attrBtns[i], Util.isBit(_filter._attr, i));
        for (int i = 1; i <= FilterInfo._condLength; i++)
            SetBtn(_conds[i], _condBtns[i], Util.isBit(_filter._cond, i));

        SetBtn(_lv, _lvBtn, _filter._lvEnable);
        SetBtn(_enchant, _enchantBtn, _filter._enchantEnable);

        SetBtn(_adventurerSprites[0], _adventurerBtns[0], _filter._adventurers.Contains(0));
        foreach (KeyValuePair<int, DesignAdventurer> pair in TableManager.Instance._dicDesignAdventurer)
            SetBtn(_adventurerSprites[pair.Value._index], _adventurerBtns[pair.Value._index], _filter._adventurers.Contains(pair.Value._index));
    }

    public void OnSubmitMinLv()
    {
        // Empty or non-numeric text stores 0 and leaves _lvEnable as it is. A number is stored and
        // turns the level range on. For example, typing 15 sets _lvMin to 15 and _lvEnable to
        // true, and UpdateState then paints the LV button blue.
        string inputValue = _lvMinInput.label.text;
        if (string.IsNullOrEmpty(inputValue))
        {
            _filter._lvMin = 0;
        }
        else
        {
            int num = 0;
            if (!int.TryParse(inputValue, out num))
            {
                _filter._lvMin = 0;
            }
            else
            {
                _filter._lvMin = num;
                _filter._lvEnable = true;
            }
        }
        // Writes the shown text back into the field value so the two stay equal.
        _lvMinInput.value = _lvMinInput.label.text;
        UpdateState();
    }

    public void OnSubmitMaxLv()
    {
        // Same steps as OnSubmitMinLv, applied to the upper level bound.
        string inputValue = _lvMaxInput.label.text;
        if (string.IsNullOrEmpty(inputValue))
        {
            _filter._lvMax = 0;
        }
        else
        {
            int num = 0;
            if(!int.TryParse(inputValue, out num))
            {
                _filter._lvMax = 0;
            }
            else
            {
                _filter._lvMax = num;
                _filter._lvEnable = true;
            }
        }
        _lvMaxInput.value = _lvMaxInput.label.text;
        UpdateState();
    }
    
    public void OnSubmitMinEnchant()
    {
        // Same steps as OnSubmitMinLv, applied to the lower enchant bound and _enchantEnable.
        string inputValue = _enchantMinInput.label.text;
        if (string.IsNullOrEmpty(inputValue))
        {
            _filter._enchantMin = 0;
        }
        else
        {
            int num = 0;
            if (!int.TryParse(inputValue, out num))
            {
                _filter._enchantMin = 0;
            }
            else
            {
                _filter._enchantMin = num;
                _filter._enchantEnable = true;
            }
        }
        _enchantMinInput.value = _enchantMinInput.label.text;
        UpdateState();
    }

    public void OnSubmitMaxEnchant()
    {
        // Same steps as OnSubmitMinLv, applied to the upper enchant bound and _enchantEnable.
        string inputValue = _enchantMaxInput.label.text;
        if (string.IsNullOrEmpty(inputValue))
        {
            _filter._enchantMax = 0;
        }
        else
        {
            int num = 0;
            if (!int.TryParse(inputValue, out num))
            {
                _filter._enchantMax = 0;
            }
            else
            {
                _filter._enchantMax = num;
                _filter._enchantEnable = true;
            }
        }
        _enchantMaxInput.value = _enchantMaxInput.label.text;
        UpdateState();
    }

    /// <summary>
    /// Also sets the chosen sprite as the button's normal sprite, so after hover or press the
    /// button returns to the on or off look rather than an older one.
    /// </summary>
    void SetBtn(UISprite sprite, UIButton btn, bool isOn)
    {
        sprite.spriteName = string.Format("bigbt01-{0}", (isOn ? "blue" : "gray"));
        btn.normalSprite = sprite.spriteName;
    }

    /// <summary>
    /// Position 1 is "all": clicking it clears the whole mask if bit 1 is set and otherwise sets
    /// every position from 1 to length. Clicking another position clears it along with 1, or sets
    /// it and then also sets 1 once positions 2 to length are all set. With length 6 and all set,
    /// clicking 3 clears 3 and 1. Clicking 3 again sets 3, finds 2 to 6 set, and sets 1.
    /// </summary>
    void ToggleBtn(ref byte bits, int pos, int length)
    {
        if (pos == 1)
        {
            if (Util.isBit(bits, 1))
                bits = 0;
            else
            {
                bits = 0;
                for (int i = 1; i <= length; i++)
                    bits = Util.setBit(bits, i);
            }
        }
        else
        {
            if (Util.isBit(bits, pos))
            {
                bits = Util.resetBit(bits, pos);
                bits = Util.resetBit(bits, 1);
            }
            else
            {
                bits = Util.setBit(bits, pos);
                bool allOptionsOn = true;
                for (int i = 2; i <= length; i++)
                {
                    if (false == Util.isBit(bits, i))
                    {
                        allOptionsOn = false;
                        break;
                    }
                }
                if (true == allOptionsOn)
                {
                    bits = Util.setBit(bits, 1);
                }
            }
        }
    }

    public override void Message(UIButton btn)
    {
        string name = btn.gameObject.name;
        // Closing without copying drops the working copy, so the next InitPopup starts again from
        // the saved filter.
        if (name.Equals("No") || name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
        else if(name.Equals("OK"))
        {
            // Saves the working copy, then calls UpdateList on the dungeon monster popup when
            // GetPopupScript returns one.
            Global.Instance._GameData._dungeonMonsterFilter.copy(_filter);
            PopupDungeonMonster popup = PopupManager.Instance.GetPopupScript<PopupDungeonMonster>(PopupManager.PopupType.DungeonMonster);
            if (null != popup)
                popup.UpdateList();
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
        else if (name.Equals("LV"))
        {
            // Flips the range without touching the field text. With the range off, the next OK
            // stores 0 bounds because copy zeroes them.
            _filter._lvEnable = !_filter._lvEnable;
            UpdateState();
        }
        else if (name.Equals("Enchant"))
        {
            _filter._enchantEnable = !_filter._enchantEnable;
            UpdateState();
        }
        else if (name.StartsWith("Button"))
        {
            // A bare "Button" name has no digits, so nothing is toggled but the state is still
            // redrawn. The grandparent is the option group above Filter1, and its name picks the
            // mask. A button under any other group changes nothing.
            if (6 < name.Length)
            {
                int idx = int.Parse(name.Substring(6, name.Length - 6));
                if (btn.transform.parent.parent.name.Equals("GradeOption"))
                {
                    ToggleBtn(ref _filter._grade, idx, FilterInfo._gradeLength);
                }
                else if (btn.transform.parent.parent.name.Equals("AttributeOption"))
                {
                    ToggleBtn(ref _filter._attr, idx, FilterInfo._attrLength);
                }
                else if (btn.transform.parent.parent.name.Equals("ConditionOption"))
                {
                    ToggleBtn(ref _filter._cond, idx, FilterInfo._condLength);
                }
            }
            UpdateState();
        }
        else if (btn.transform.parent.name.Equals("Grid"))
        {
            // Rows are named by adventurer index in UpdateList, so the name parses straight back
            // to that index.
            int idx = int.Parse(name);
            // If the "all" row is on, clicking it empties the list. Otherwise every table index is
            // added and 0 is appended.
            if (0 == idx)
            {
                if (_filter._adventurers.Contains(0))
                {
                    _filter._adventurers.Clear();
                }
                else
                {
                    _filter._adventurers.Clear();
                    foreach (KeyValuePair<int, DesignAdventurer> pair in TableManager.Instance._dicDesignAdventurer)
                    {
                        _filter._adventurers.Add(pair.Value._index);
                    }
                    _filter._adventurers.Add(0);
                }
            }
            else
            {
                // Removing one adventurer also removes 0. Adding one puts 0 back once every table
                // index is present. With adventurers 1 and 2 and the list [0, 1, 2], clicking 2
                // leaves [1]. Clicking 2 again gives [1, 2], and then 0 is added.
                if (_filter._adventurers.Contains(idx))
                {
                    _filter._adventurers.Remove(idx);
                    _filter._adventurers.Remove(0);
                }
                else
                {
                    _filter._adventurers.Add(idx);
                    bool allSelected = true;
                    foreach (KeyValuePair<int, DesignAdventurer> pair in TableManager.Instance._dicDesignAdventurer)
                    {
                        if (!_filter._adventurers.Contains(pair.Value._index))
                        {
                            allSelected = false;
                            break;
                        }
                    }
                    if (true == allSelected && !_filter._adventurers.Contains(0))
                        _filter._adventurers.Add(0);
                }
            }
            UpdateState();
        }
    }
}

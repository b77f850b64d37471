using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The list of dungeon types of one remodel family (DesignDungeon._dungeonType) in the remodel
/// popup. SetDungeonType only keeps its arguments; the rows are built on the next Update, and the
/// current type is then selected through the callback. Tapping a row selects it.
/// </summary>
public class DungeonRemodel : MonoBehaviour
{
    public delegate void OnSelectDungeon(int dungeonId);

    public int _curDungeonId = 0;
    private int _dungeonType = 0;
    private OnSelectDungeon _onSelect = null;
    private bool _isBook = false;
    private bool _isDirty = false;
    private int _selectDungeonId = 0;

    public void SetDungeonType(int curDungeonId, int dungeonType, OnSelectDungeon onSelect, bool isBook)
    {
        _curDungeonId = curDungeonId;
        _dungeonType = dungeonType;
        _onSelect = onSelect;
        _isBook = isBook;
        _isDirty = true;
    }

    // Rebuilds the list at once, selecting _curDungeonId.
    public void ResetDungeon()
    {
        _isDirty = false;
        BuildList();
    }

    void Update()
    {
        if (false == _isDirty)
            return;

        _isDirty = false;
        BuildList();
    }

    private void BuildList()
    {
        Util.RemoveChild(transform, true);

        GameObject prefab = ResManager.GetObject("Prefab/Object/", "Prefab_DungeonRemodelItem");
        List<DesignDungeon> list = TableManager.Instance.GetDungeonList();
        list.Sort((a, b) => a._index.CompareTo(b._index));
        foreach (DesignDungeon design in list)
        {
            if (design._dungeonType != _dungeonType)
                continue;

            GameObject obj = NGUITools.AddChild(gameObject, prefab);
            obj.name = design._index.ToString();
            design.SetDungeonIcon(obj.transform.Find("Icon").GetComponent<UISprite>());
            obj.transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
            obj.transform.Find("Grade").GetComponent<UILabel>().text = TableManager.String(design.GetDesignDungeonGrade()._name);
            // The owned type is marked; a catalogue view owns none.
            obj.transform.Find("Current").gameObject.SetActive(false == _isBook && design._index == _curDungeonId);
        }

        UIGrid grid = GetComponent<UIGrid>();
        if (null != grid)
            grid.Reposition();

        SceneDirector.BuildButtonMessage(gameObject, this, "OnClickItem");

        Select(_curDungeonId);
    }

    private void OnClickItem(UIButton btn)
    {
        Select(int.Parse(btn.gameObject.name));
    }

    private void Select(int dungeonId)
    {
        _selectDungeonId = dungeonId;
        for (int n = 0; n < transform.childCount; n++)
        {
            Transform row = transform.GetChild(n);
            row.Find("Select").gameObject.SetActive(row.name == dungeonId.ToString());
        }

        if (null != _onSelect)
            _onSelect(_selectDungeonId);
    }
}

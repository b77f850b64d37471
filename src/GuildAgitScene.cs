/*
 * InitScene builds the agit UI under _root and maps each FacilityPosition child to its slot
 * number. EnterScene wires every button to Message and places one card per occupied slot. Select
 * mode is shared state: SetSelectMode puts PosSelect markers on the slots, and SelectPosition or a
 * back press ends it. In MoveSelect, SelectPosition first sends the move request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild agit: its facilities (_GameData._agit) as cards in the slots of
/// BackgroundRoot/Agit/FacilityPosition, each with a FacilityMenu of type Agit.
/// </summary>
public class GuildAgitScene : SceneBase
{
	/// <summary>
	/// Each value except Size names a child of the EditorMode form. Size is only the loop bound in
	/// UpdateEditorMode.
	/// </summary>
	public enum EditorMode
	{
		Off,
		On,

		Size,
	}

	/// <summary>
	/// Static like TownScene's, so FacilityMenu reads it without a scene reference.
	/// </summary>
	public static EditorMode _editorMode = EditorMode.Off;

	public enum SelectMode
	{
		None = 0,
		BuildSelect,
		MoveSelect
	}
	/// <summary>
	/// Slot number of the facility being moved; it is 0 when none is given.
	/// </summary>
	SelectMode _selectMode = SelectMode.None;
	private int _selectFacility = 0;

	public GameObject _agitRoot = null;

	private Transform _editorModeForm = null;
	private GameObject _cancelSelect = null;
	/// <summary>
	/// Slot number, parsed from the child's name, mapped to the slot object.
	/// </summary>
	private Dictionary<short, GameObject> _facilityPosList = new Dictionary<short, GameObject>();
	private List<GameObject> _facilityList = new List<GameObject>();

	public override void InitScene()
	{
		InitSceneStart();

		GameObject uiPrefab = ResManager.GetObject("GuildAgit/", "Prefab_GuildAgitScene");
		_agitRoot = NGUITools.AddChild(_root, uiPrefab);

		// The slots are the children of FacilityPosition, named by slot number.
		Transform positions = _agitRoot.transform.Find("BackgroundRoot").Find("Agit").Find("FacilityPosition");
		for (int i = 0; i < positions.childCount; ++i)
		{
			Transform slot = positions.GetChild(i);
			// short.Parse throws on a name that is not a number, and Add throws on a repeated one,
			// so each slot child needs a distinct numeric name.
			_facilityPosList.Add(short.Parse(slot.name), slot.gameObject);
		}

		_cancelSelect = _agitRoot.transform.Find("BackgroundRoot").Find("CancelSelect").gameObject;
		_editorModeForm = _agitRoot.transform.Find("UI").Find("EditorMode");
		// Applies the static mode again, so a re-entered scene shows the mode that was last
		// chosen.
		UpdateEditorMode(_editorMode);
		// Starts with no markers and the CancelSelect backdrop hidden.
		SetSelectMode(SelectMode.None);

		InitSceneEnd();
	}

	public override void EnterScene()
	{
		EnterSceneStart();

		SceneDirector.BuildButtonMessage(_root, this, "Message");

		UpdateFacilityList();

		EnterSceneEnd();
	}

	public void UpdateFacilityList()
	{
		// Old cards are destroyed first, so repeated calls do not stack cards in a slot.
		foreach (GameObject facility in _facilityList)
			Destroy(facility);
		_facilityList.Clear();

		GameObject oFacility = ResManager.GetObject("GuildAgit/", "Prefab_FacilityAgitCard");
		AgitData agit = Global.Instance._GameData._agit;

		foreach (KeyValuePair<short, GameObject> slot in _facilityPosList)
		{
			AgitFacilityPramOutPutData facility = agit.GetFacility(slot.Key);
			// An _idx of 0 marks an empty slot, which gets no card.
			if (facility._idx == 0)
				continue;

			GameObject go = NGUITools.AddChild(slot.Value, oFacility);
			// FacilityMenu reads its slot from the card's name.
			go.name = slot.Key.ToString();

			DesignFacility data = TableManager.Instance.GetFacility(facility._facilityId);
			UILabel name = go.transform.Find("Name").GetComponent<UILabel>();
			name.text = (data == null) ? string.Empty : TableManager.String(data._name);

			UISprite sprite = go.transform.Find("Icon").GetComponent<UISprite>();
			// Direction 0 keeps the icon as drawn; any other value mirrors it.
			sprite.flip = (0 == facility._direction) ? UISprite.Flip.Nothing : UISprite.Flip.Horizontally;

			_facilityList.Add(go);

			FacilityMenu fMenu = go.AddComponent<FacilityMenu>();
			fMenu.Init(FacilityMenu.Type.Agit);
		}
	}

	private void UpdateEditorMode(EditorMode mode)
	{
		_editorMode = mode;

		for (EditorMode i = EditorMode.Off; i < EditorMode.Size; ++i)
		{
			// Only the child named after the current mode stays active; with On, child On shows
			// and Off hides.
			_editorModeForm.Find(i.ToString()).gameObject.SetActive(_editorMode == i);
		}
	}

	public SelectMode GetSelectMode()
	{
		return _selectMode;
	}

	/// <summary>
	/// In MoveSelect, selectFacility is the source slot; every other slot gets a PosSelect marker.
	/// </summary>
	public void SetSelectMode(SelectMode mode, int selectFacility = 0)
	{
		_selectMode = mode;
		_selectFacility = selectFacility;

		_cancelSelect.SetActive(SelectMode.None != mode);

		// Markers from the previous mode are removed before new ones are placed, so none are left
		// over.
		foreach (GameObject slot in _facilityPosList.Values)
		{
			Transform posSelect = slot.transform.Find("PosSelect");
			if (null != posSelect)
				Destroy(posSelect.gameObject);
		}

		if (SelectMode.None == _selectMode)
			return;

		GameObject oSelect = ResManager.GetObject("GuildAgit/", "Prefab_Agit_PosSelect");
		foreach (KeyValuePair<short, GameObject> slot in _facilityPosList)
		{
			// The source slot gets no marker. With the default 0 for BuildSelect, every slot gets
			// one unless a slot is numbered 0.
			if (slot.Key == (short)_selectFacility)
				continue;

			GameObject go = NGUITools.AddChild(slot.Value, oSelect);
			go.name = "PosSelect";

			FacilitySelect facilitySelect = go.AddComponent<FacilitySelect>();
			facilitySelect.Init(FacilitySelect.Type.Agit);
		}
	}

	public void SelectPosition(short position)
	{
		// In BuildSelect nothing is sent here; the choice only clears the selection.
		if (SelectMode.MoveSelect == _selectMode)
		{
			// Picking the source slot itself sends no request.
			if ((short)_selectFacility != position)
			{
				AgitFacilityPramOutPutData facility = Global.Instance._GameData._agit.GetFacility((short)_selectFacility);

				// The request sends the guild, both slots and the current direction. This method
				// does not move any card itself.
				WWWAgitFacilityMove www = WebConnector.Instance.Add<WWWAgitFacilityMove>();
				www._inputParam._guildId = facility._guildId;
				www._inputParam._beforeSlot = (short)_selectFacility;
				www._inputParam._afterSlot = position;
				www._inputParam._direction = facility._direction;
				www.Req();
			}
		}
		// Every choice ends select mode, whether a move was sent or not.
		SetSelectMode(SelectMode.None);
	}

	public override bool AndroidBackButton()
	{
		// The first back press only cancels a selection; the next one leaves for World. Both cases
		// report the press as handled.
		if (SelectMode.None != _selectMode)
		{
			SetSelectMode(SelectMode.None);
			return true;
		}

		SceneDirector.ChangeScene("World", SceneDirector.LoadingType.Fade);
		return true;
	}

	void Message(UIButton btn)
	{
		// Any press during select mode only cancels the selection.
		if (SelectMode.None != _selectMode)
		{
			SetSelectMode(SelectMode.None);
			return;
		}

		if (btn.gameObject.name.Equals("Close"))
		{
			SceneDirector.ChangeScene("World", SceneDirector.LoadingType.Fade);
		}
		else if (btn.transform.parent != null && btn.transform.parent.name.Equals("EditorMode"))
		{
			// The button shown names the current mode, so pressing On switches editing off and
			// pressing Off switches it on.
			if (btn.gameObject.name.Equals("On"))
				UpdateEditorMode(EditorMode.Off);
			else if (btn.gameObject.name.Equals("Off"))
				UpdateEditorMode(EditorMode.On);
		}
	}
}

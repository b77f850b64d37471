/*
 * Runs a popup for remodeling an owned dungeon into another dungeon type, and a book mode for
 * browsing a dungeon type with no owned instance. One of the public InitPopup overloads loads the
 * data first, and the shared setup then wires the dungeon list so that each pick calls
 * DungeonSelect. DungeonSelect replaces _designDungeon with the picked type and redraws the info,
 * stat gauges, production rewards, entry conditions, cost and button layout. It records the number
 * of unmet conditions in _checkCondition. Message routes clicks by button name, and the two
 * remodel buttons recheck that state before sending a server request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupDungeonRemodel : PopupBase
{
	/// <summary>
	/// The owned dungeon instance being remodeled. It stays null in book mode, and the level, gauge
	/// and list setup code tests for that null.
	/// </summary>
	private Dungeon	_dungeon = null;
	/// <summary>
	/// Starts as the owned dungeon's own type, but DungeonSelect overwrites it with the picked
	/// type, so after a pick it describes the target, not the owned dungeon.
	/// </summary>
	private DesignDungeon _designDungeon;
	/// <summary>
	/// Dungeon type picked in the list; 0 or below means nothing is picked.
	/// </summary>
	private int		_selectDungeonID = 0;
	private Transform _unSelect = null;
	private Transform _disable = null;
	private Transform _selectForm = null;

	/// <summary>
	/// Number of entry conditions the picked type has that the player has not met yet; remodeling
	/// is allowed only when it is 0.
	/// </summary>
	private int			_checkCondition = 0;

	private DungeonRemodel _dungeonRemodel = null;
	private CheckConsumeDungeonRemodel _checkConsumeScript;
	private GameObject	_findInfo;

	/// <summary>
	/// Size is never drawn by ChangeProduction, so it serves as the "no tab chosen yet" start value
	/// that DungeonSelect turns into Resource.
	/// </summary>
	private PopupDungeonManage.Production _curProduction = PopupDungeonManage.Production.Size;

	/// <summary>
	/// These three hold the labels' authored text, captured on first use and reused as format
	/// templates, because the labels' text is overwritten afterwards.
	/// </summary>
	string				_formatLevel = string.Empty;
	string				_formatConditionCount = string.Empty;
	string				_formatCondition = string.Empty;	
	
	/// <summary>
	/// Shared setup that needs _designDungeon already set, so it is reached only through the public
	/// overloads. DungeonSelect becomes the list's pick callback, and the last argument is true in
	/// book mode. All three state roots start hidden until the first pick.
	/// </summary>
	protected void InitPopup()
	{
		// default setting
		_unSelect = transform.Find("UnSelectRoot");
		_disable = transform.Find("DisableRoot");
		_selectForm = transform.Find("SelectRoot");

		// list setting
		_dungeonRemodel = transform.Find("DungeonList").Find("ScrollView").Find("Grid").GetComponent<DungeonRemodel>();
		_dungeonRemodel.SetDungeonType(_designDungeon._index, _designDungeon._dungeonType, DungeonSelect,  null == _dungeon);

		// resource 
		_checkConsumeScript = _selectForm.Find("Resource").Find("CheckConsume").GetComponent<CheckConsumeDungeonRemodel>();
				
		_disable.gameObject.SetActive(false);
		_unSelect.gameObject.SetActive(false);
		_selectForm.gameObject.SetActive(false);
		_findInfo = transform.Find("FindInfo").gameObject;
	}

	public void InitPopup(long dungeonIdx)
	{
		// Normal mode: looks up the owned instance by its inventory index and starts from its
		// current type.
		_dungeon = Global.Instance.GetInventory().GetDungeon(dungeonIdx);
		_designDungeon = _dungeon.GetDesignDungeon();

		this.InitPopup();
	}

	bool isBook = false;

	public void InitPopup(int dungeonId)
	{
		// Book mode: no owned instance, only the table entry for the type. Because of this, the
		// level-up and Change buttons are hidden below and Back is shown instead.
		isBook = true;
		_dungeon = null;
		_designDungeon = TableManager.Instance.GetDungeon(dungeonId);

		this.InitPopup();

		transform.Find ("2btns").Find ("LevelUpInfo").gameObject.SetActive (false);
		transform.Find ("2btns").Find ("Change").gameObject.SetActive (false);
		transform.Find ("Back").gameObject.SetActive (true);
	}

	/// <summary>
	/// Reloads the owned instance after a change and moves the list's current marker to its new
	/// type before the list redraws.
	/// </summary>
	public void ResetDungeon(long dungeonIdx)
	{
		_dungeon = Global.Instance.GetInventory().GetDungeon(dungeonIdx);
		_designDungeon = _dungeon.GetDesignDungeon();

		_dungeonRemodel._curDungeonId = _dungeon._dungeonId;
		_dungeonRemodel.ResetDungeon();
	}

	/// <summary>
	/// A value of 0 or below shows the "nothing selected" root and leaves _designDungeon unchanged.
	/// </summary>
	public void DungeonSelect(int dungeonID)
	{
		_selectDungeonID = dungeonID;
		if(0 >= _selectDungeonID)
		{
			_disable.gameObject.SetActive(false);
			_unSelect.gameObject.SetActive(true);
			_selectForm.gameObject.SetActive(false);
			return;
		}
		_designDungeon = TableManager.Instance.GetDungeon(_selectDungeonID);
		DesignDungeonGrade designDungeonGrade = _designDungeon.GetDesignDungeonGrade();

		_unSelect.gameObject.SetActive(false);
		_selectForm.gameObject.SetActive(true);

		UISprite spr = null;
		UILabel label = null;

		Transform infoTF = _selectForm.Find("Infomation");
		spr = infoTF.Find("Icon").GetComponent<UISprite>();
		_designDungeon.SetDungeonIcon(spr);

		label = infoTF.Find("Level").GetComponent<UILabel>();
		// The first call keeps the label's authored text as the template, for example a template
		// such as "{0}/{1}".
		if(string.IsNullOrEmpty(_formatLevel))
		{
			_formatLevel = label.text;
		}
		// The current extend appears only when the picked type is the one already owned; any other
		// type, or book mode, shows 0 out of the grade's maximum.
		if(null == _dungeon || _dungeon._dungeonId != _selectDungeonID)
		{
			label.text = string.Format(_formatLevel, 0, designDungeonGrade._maxExtend);
		}
		else
		{
			label.text = string.Format(_formatLevel, _dungeon._extend.ToString(), designDungeonGrade._maxExtend);
		}

		label = infoTF.Find("Name").GetComponent<UILabel>();
		label.text = TableManager.String(_designDungeon._name);

		label = infoTF.Find("Grade").GetComponent<UILabel>();
		label.text = TableManager.String(designDungeonGrade._name);

		spr = infoTF.Find("Attribute").Find("Icon").GetComponent<UISprite>();
		spr.spriteName = _designDungeon.GetAttributeSpriteName();

		Transform graphTF = _selectForm.Find("Graph");

		// Like the level label, the gauges start from the owned dungeon's extend only for the owned
		// type; other types, and book mode, start from 0.
		int extend = 0;
		if(null == _dungeon || _dungeon._dungeonId != _selectDungeonID)
			extend = 0;
		else
			extend = _dungeon._extend;

		StarGauge gauge = graphTF.Find("Size").Find("Gauge").GetComponent<StarGauge>();
		gauge.SetGauge(DesignDungeonStat.StatType.Size, extend, designDungeonGrade._maxExtend, _designDungeon._size, _designDungeon._growSize);
		
		gauge = graphTF.Find("Style").Find("Gauge").GetComponent<StarGauge>();
		gauge.SetGauge(DesignDungeonStat.StatType.Style, extend, designDungeonGrade._maxExtend, _designDungeon._style, _designDungeon._growStyle);

		gauge = graphTF.Find("Resource").Find("Gauge").GetComponent<StarGauge>();
		gauge.SetGauge(DesignDungeonStat.StatType.Resource, extend, designDungeonGrade._maxExtend, _designDungeon._resource, _designDungeon._growResource);
		
		gauge = graphTF.Find("Relic").Find("Gauge").GetComponent<StarGauge>();
		gauge.SetGauge(DesignDungeonStat.StatType.Relic, extend, designDungeonGrade._maxExtend, _designDungeon._relic, _designDungeon._growRelic);

		Transform productionTF = _selectForm.Find("Production");
		
		DesignResourceType resourceType = TableManager.Instance.GetResourceType(_designDungeon._resourceType);
		label = productionTF.Find("Resource").GetComponent<UILabel>();
		label.text = TableManager.String(resourceType._name);

		DesignRelicType relicType = TableManager.Instance.GetRelicType(_designDungeon._relicType);
		label = productionTF.Find("Relic").GetComponent<UILabel>();
		label.text = TableManager.String(relicType._name);

		// Keeps the tab the user last chose across picks; only the initial Size state falls back
		// to the Resource tab.
		ChangeProduction( _curProduction == PopupDungeonManage.Production.Size ? PopupDungeonManage.Production.Resource : _curProduction);

		Transform conditionTF = _selectForm.Find("Condition");

		// Counts every condition the type requires, then subtracts each one that is met. For
		// example, if both honor and industry are required and only honor is met, _checkCondition
		// goes 2 → 1, and the count label shows 1 of 2 in red markup.
		_checkCondition = 0;

		if(0 < _designDungeon._needHonor)
        {
			_checkCondition ++;
        }
		if(0 < _designDungeon._needIndustryType)
		{
			_checkCondition ++;
		}

		int conditionCount = _checkCondition;

		DesignHonor honor = null;
		string honorString = string.Empty;

		DesignHonor honorByPoint = null;

		if(0 < _designDungeon._needHonor)
        {
			honor = TableManager.Instance.GetDesignHonor(_designDungeon._needHonor);
			// The player's current honor rank is derived from their honor points, and its index is
			// compared against the required honor index.
			honorByPoint = TableManager.Instance.GetDesignHonorByPoint(Global.Instance._GameData._honorPoint);
			if(honorByPoint._index < _designDungeon._needHonor)
			{
				honorString = string.Format("[ff0000]{0} {1}[-]", TableManager.String(honor._name), TableManager.String(honor._subName));
			}
			else
			{
				honorString = string.Format("{0} {1}", TableManager.String(honor._name), TableManager.String(honor._subName));
				_checkCondition -= 1;
			}
        }

		string industryString = string.Empty;
		if(0 < _designDungeon._needIndustryType)
		{
			Industry industry = Global.Instance.GetInventory().GetIndustry(_designDungeon._needIndustryType);
			DesignIndustry designIndustry = TableManager.Instance.getIndustry(_designDungeon._needIndustryType);
			// The industry must be owned, enabled, and at least the required level; a missing
			// industry counts as unmet.
			if(null != industry && industry._isEnable == true && _designDungeon._needIndustryValue <= industry._level)
			{
				// Both the met and unmet branches use the same table format string; the unmet
				// branch only wraps it in red color markup.
				industryString = string.Format(TableManager.String(52079), TableManager.String(designIndustry._name), _designDungeon._needIndustryValue);	
				_checkCondition -= 1;
			}
            else
            {
				industryString = string.Format("[ff0000]{0}[-]", string.Format(TableManager.String(52079), TableManager.String(designIndustry._name), _designDungeon._needIndustryValue));
			}
		}


		label = conditionTF.Find("ConditionCount").GetComponent<UILabel>();
		if(string.IsNullOrEmpty(_formatConditionCount))
		{
			_formatConditionCount = label.text;
		}
		if(_checkCondition == 0)
		{
			// The count label takes the met count (total minus unmet) and the total; its color and
			// lead string depend on whether every condition is met.
			label.text = string.Format("[00C42F]{0}[-]", string.Format(_formatConditionCount, TableManager.String(50305), conditionCount-_checkCondition, conditionCount));
		}
		else
		{
			label.text = string.Format("[FF0000]{0}[-]", string.Format(_formatConditionCount, TableManager.String(50306), conditionCount-_checkCondition, conditionCount));
		}

		label = conditionTF.Find("ConditionList").GetComponent<UILabel>();
		if(string.IsNullOrEmpty(_formatCondition))
		{
			_formatCondition = label.text;
		}
		// Cleared first so that the industry line can tell whether an honor line already exists
		// and should be joined with a newline.
		label.text = string.Empty;
		if(0 < _designDungeon._needHonor)
		{
			label.text = string.Format(_formatCondition, TableManager.String(50302), honorString);
		}
		if(0 < _designDungeon._needIndustryType)
		{
			if(string.IsNullOrEmpty(label.text))
            {
				label.text = industryString;
			}
			else
            {
				label.text = string.Format("{0}\n{1}", label.text, industryString);
			}
		}

		_checkConsumeScript.init(_designDungeon, this);
		
		// In book mode, the find-info button appears only when the table lists worlds where this
		// type can be explored.
		if (isBook) 
		{
			Dictionary<int, DesignWorld> worlds = TableManager.Instance.GetExploreDungeonFromDungeonIdToWorldList(_selectDungeonID);
			if (null != worlds && 0 < worlds.Count) 
			{
				_findInfo.SetActive(true);
			}
			else 
			{
				_findInfo.SetActive(false);
			}
		}

		UpdateRemodelItem();
	}

	/// <summary>
	/// Picks the button layout. The three-button layout with the item-use option is shown only when
	/// the type requires a second remodel item with positive type and count, that item exists in
	/// the table, and the popup is not in book mode; every other case falls back to two buttons.
	/// </summary>
	public void UpdateRemodelItem()
	{
		Transform t_3btns = transform.Find("3btns");
		Transform t_2btns = transform.Find("2btns");

		if(1 > _designDungeon._needRemodelingItemType2 || 1 > _designDungeon._needRemodelingItemValue2)
		{
			t_3btns.gameObject.SetActive(false);
			t_2btns.gameObject.SetActive(true);
			return;
		}

		var designItem = TableManager.Instance.GetDesignItem(_designDungeon._needRemodelingItemType2);
		if(designItem == null)
		{
			t_3btns.gameObject.SetActive(false);
			t_2btns.gameObject.SetActive(true);
			return;
		}

		if(isBook)
		{
			t_3btns.gameObject.SetActive(false);
			t_2btns.gameObject.SetActive(true);
			return;
		}

		long ownedCount = Global.Instance.GetInventory().GetItemCount(_designDungeon._needRemodelingItemType2);
		bool isLacking = ownedCount < _designDungeon._needRemodelingItemValue2;

		t_3btns.gameObject.SetActive(true);
		t_2btns.gameObject.SetActive(false);

		Transform t_Price = t_3btns.Find("ItemUse").Find("Price");
		UISprite s_card = t_Price.GetComponent<UISprite>();
		ResManager.SetAtlasRound(ref s_card, ref designItem);

		UILabel l_Exchange_Count = t_Price.Find("Label").GetComponent<UILabel>();
		// The format string differs by whether the player owns fewer than needed, and it receives
		// owned and required counts, for example 3 owned against 5 needed.
		l_Exchange_Count.text = string.Format(TableManager.String(isLacking ? 52236 : 52235), ownedCount, _designDungeon._needRemodelingItemValue2);
	}

	/// <summary>
	/// Refreshes the dungeon popup, if it is open, on its State tab for the same instance, then
	/// reloads this popup's owned dungeon and list.
	/// </summary>
	public void RemodelSuccess()
	{
		GameObject go = PopupManager.Instance.GetPopup(PopupManager.PopupType.Dungeon);
		if(null != go )
		{
			PopupDungeon pd = go.GetComponent<PopupDungeon>();
			pd.InitPopup(_dungeon._idx,pd._isOpenDungeonList,PopupDungeon.Tab.State);
		}

		ResetDungeon(_dungeon._idx);
	}

    /// <summary>
    /// Dispatches on the clicked button's GameObject name, so the buttons in the prefab must keep
    /// these names.
    /// </summary>
    public override void	Message(UIButton btn)
	{
		if(btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject,Define.PopupAnimation.Close);
			return;
		}
		else if(btn.gameObject.name.Equals("Change"))
		{
			// 조건 체크
			if(0 != _checkCondition)
			{
				InstanceMsg.Instance.AddMsg(TableManager.String(53516),  InstanceMsg.Position.Center, 1f );
				return;
			}

			// 아무것도 선택이 되지 않았을 때
			if(0 == _selectDungeonID)
            {
				InstanceMsg.Instance.AddMsg("No Select", InstanceMsg.Position.Center, 1f);
				return;
			}

			// 개조하기엔 너무 같은 던전을 선택했을 때
			if(_selectDungeonID == _dungeon._dungeonId)
            {
				InstanceMsg.Instance.AddMsg(TableManager.String(53518), InstanceMsg.Position.Center, 1f);
				return;
			}

			// 선택한 개조 던전이 개조 가능한 리스트에 없을 때
			DesignDungeon selectDesignDungeon = _dungeon.GetDesignDungeon();
			if(false == selectDesignDungeon._canRemodelingDungeonIdList.Contains(_selectDungeonID) )
            {
				InstanceMsg.Instance.AddMsg(53517, InstanceMsg.Position.Top, 1f);
				return;
			}

			// 선행 체크
			CheckConsume.eResult enResult = _checkConsumeScript.check();
			if(CheckConsume.eResult.Success != enResult )
			{
				MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, TableManager.String(53503), null);
				return;
			}

		
			// The request carries the instance index, its current type and the target type; the
			// clicked button is passed along with the request.
			WWWChangeDungeon www = WebConnector.Instance.Add<WWWChangeDungeon>();
			www._inputParam._dungeonIdx		= _dungeon._idx;
			www._inputParam._dungeonId		= _dungeon._dungeonId;
			www._inputParam._changeDungeonId= _selectDungeonID;
			www._reqButton					= btn;
			www.Req();

			return;
		}
		else if(btn.gameObject.name.Equals("ItemUse"))
		{
			// 조건 체크
			if(0 != _checkCondition)
			{
				InstanceMsg.Instance.AddMsg(TableManager.String(53516),  InstanceMsg.Position.Center, 1f );
				return;
			}

			// 아무것도 선택이 되지 않았을 때
			if(0 == _selectDungeonID)
            {
				InstanceMsg.Instance.AddMsg("No Select", InstanceMsg.Position.Center, 1f);
				return;
			}

			// 개조하기엔 너무 같은 던전을 선택했을 때
			if(_selectDungeonID == _dungeon._dungeonId)
            {
				InstanceMsg.Instance.AddMsg(TableManager.String(53518), InstanceMsg.Position.Center, 1f);
				return;
			}

			// 선택한 개조 던전이 개조 가능한 리스트에 없을 때
			DesignDungeon selectDesignDungeon = _dungeon.GetDesignDungeon();
			if(false == selectDesignDungeon._canRemodelingDungeonIdList.Contains(_selectDungeonID) )
            {
				InstanceMsg.Instance.AddMsg(53517, InstanceMsg.Position.Top, 1f);
				return;
			}

			// This path replaces the resource check with the second remodel item, counted against
			// the picked type's requirement.
			long ownedCount = Global.Instance.GetInventory().GetItemCount(_designDungeon._needRemodelingItemType2);
			if(ownedCount < _designDungeon._needRemodelingItemValue2)
			{
				InstanceMsg.Instance.AddMsg(TableManager.String(52233), InstanceMsg.Position.Top, 1f);
				return;
			}

			WWWChangeDungeonUseItem www = WebConnector.Instance.Add<WWWChangeDungeonUseItem>();
			www._inputParam._dungeonIdx		= _dungeon._idx;
			www._inputParam._dungeonId		= _dungeon._dungeonId;
			www._inputParam._changeDungeonId= _selectDungeonID;
			www._reqButton					= btn;
			www.Req();
			return;
		}
		else if(btn.gameObject.name.Equals("Resource"))
		{
			ChangeProduction(PopupDungeonManage.Production.Resource);
			return;
		}
		else if(btn.gameObject.name.Equals("Relic"))
		{
			ChangeProduction(PopupDungeonManage.Production.Relic);
			return;
		}
		else if(btn.gameObject.name.Equals("Back"))
		{
			PopupManager.Instance.Close(gameObject,Define.PopupAnimation.Close);
			return;
		}
		else if(btn.gameObject.name.Equals("LevelUpInfo"))
		{
			PopupBookDungeonLevelUp popUp = PopupManager.Instance.Show<PopupBookDungeonLevelUp>(PopupManager.PopupType.BookDungeonLevelUp, Define.PopupAnimation.Open);
			popUp.InitPopup(_designDungeon._index);
			return;
		}

		else if(btn.gameObject.name.Equals("FindInfo"))
		{
			// Uses the type shown in the popup, which is the picked type after any pick. Clicks do
			// nothing when no worlds are listed.
			Dictionary<int, DesignWorld> worlds = TableManager.Instance.GetExploreDungeonFromDungeonIdToWorldList(_designDungeon._index);
			if (null != worlds && 0 < worlds.Count) 
			{
				PopupBookDungeonDrop popUp = PopupManager.Instance.Show<PopupBookDungeonDrop>(PopupManager.PopupType.BookDungeonDrop, Define.PopupAnimation.Open);
				popUp.InitPopup(_designDungeon._index);
			}
			return;
		}
	}

	/// <summary>
	/// Redraws the reward slots for one production tab from the table entry of the picked type, and
	/// stores the tab even when nothing is picked.
	/// </summary>
	private void ChangeProduction(PopupDungeonManage.Production production)
	{
		_curProduction = production;
		DesignDungeon selectDungeon = TableManager.Instance.GetDungeon(_selectDungeonID);
		if(null == selectDungeon)
		{
			return;
		}

		Transform productionObjectTF = _selectForm.Find("ResourceInfo").Find("Production");
		// Existing cards are removed from the production root's children before new ones are
		// added, so that repeated tab switches do not stack cards.
		for(int i = 0; i < productionObjectTF.childCount; ++i)
		{
			Util.RemoveChild(productionObjectTF.GetChild(i), true);
		}

		int current = 0;
		int total = 0;

		Transform slotTF = null;
		UIButton button = null;

		GameObject itemCardPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ItemCard");
		
		if(PopupDungeonManage.Production.Resource == _curProduction)
		{
			// button
			button = _selectForm.Find("ResourceInfo").Find("Resource").GetComponent<UIButton>();
			button.normalSprite = "smalltab-yellow";
			button = _selectForm.Find("ResourceInfo").Find("Relic").GetComponent<UIButton>();
			button.normalSprite = "smalltab-gray";

			// item
			DesignResourceType resourceType = TableManager.Instance.GetResourceType(selectDungeon._resourceType);
			current = selectDungeon._resource;
			DesignDungeonGrade dungeonGrade = TableManager.Instance.GetDungeonGrade(selectDungeon._dungeonGrade);
			// The total is the stat the type reaches at its grade's maximum extend, while current
			// is its base stat. For example, with a base of 10, a max extend of 5 and a growth of
			// 2, the total is 20.
			total = selectDungeon._resource + (dungeonGrade._maxExtend * selectDungeon._growResource);

			// Slots are found by name as Slot1, Slot2, and so on, one per list entry, so the
			// prefab needs at least as many slots as the list has entries.
			for(int i = 0; i < resourceType._resourceList.Count; ++i)
			{
				slotTF = productionObjectTF.Find("Slot"+(i+1));
				GameObject go = NGUITools.AddChild(slotTF.gameObject, itemCardPrefab);
				ItemCard card = go.GetComponent<ItemCard>();
				Item item = new Item();
				item._designId = resourceType._resourceList[i]._itemId;
				item._count = resourceType._resourceList[i]._itemCount;
				item._isCondition = true;
				// An entry whose required stat is within the total gets a card. If it is above the
				// current base, that card is also marked prohibited, so with current 10 and total
				// 20 an entry needing 15 shows prohibited, and one needing 25 gets an empty card.
				if(resourceType._resourceList[i]._stat <= total)
				{
					card.setCard(item, BaseCard.CardType.Item_Reward, false);
					if(resourceType._resourceList[i]._stat > current)
					{
						card.setProhibition(true);
					}				
				}
				else 
				{
					card.setCard(null, BaseCard.CardType.Item_Reward, false);
				}
			}
		}
		else if(PopupDungeonManage.Production.Relic == _curProduction)
		{
			// button
			button = _selectForm.Find("ResourceInfo").Find("Resource").GetComponent<UIButton>();
			button.normalSprite = "smalltab-gray";
			button = _selectForm.Find("ResourceInfo").Find("Relic").GetComponent<UIButton>();
			button.normalSprite = "smalltab-yellow";

			// item
			DesignRelicType relicType = TableManager.Instance.GetRelicType(selectDungeon._relicType);
			current = selectDungeon._relic;
			DesignDungeonGrade dungeonGrade = TableManager.Instance.GetDungeonGrade(selectDungeon._dungeonGrade);
			total = selectDungeon._relic + (dungeonGrade._maxExtend * selectDungeon._growRelic);
			for(int i = 0; i < relicType._relicList.Count; ++i)
			{
				slotTF = productionObjectTF.Find("Slot"+(i+1));
				GameObject go = NGUITools.AddChild(slotTF.gameObject, itemCardPrefab);
				ItemCard card = go.GetComponent<ItemCard>();
				Item item = new Item();
				item._designId = relicType._relicList[i]._itemId;
				item._count = relicType._relicList[i]._itemCount;
				item._isCondition = true;
				if(relicType._relicList[i]._stat <= total)
				{
					card.setCard(item, BaseCard.CardType.Item_Reward, false);
					if(relicType._relicList[i]._stat > current)
					{
						card.setProhibition(true);
					}	
				}
				else
				{
					card.setCard(null, BaseCard.CardType.Item_Reward, false);
				}
			}
		}
	}
}    

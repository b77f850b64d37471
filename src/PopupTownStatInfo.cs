using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town's state: its visitors and what it lacks, worked out from the facilities built and the
/// FacilityState table (Calculation), and the popup that shows them.
/// </summary>
public class PopupTownStatInfo : PopupBase
{
	/// <summary>
	/// The town's figures from its facilities.
	/// </summary>
	public class TownStat
	{
		public int _visitor;
		public Dictionary<int, int> _facilityTypeCount = new Dictionary<int, int>();

		/// <summary>
		/// A special facility (types 6/7) works once the town draws the visitors it needs.
		/// </summary>
		public bool IsActiveFacilitySpecial(DesignFacility data)
		{
			return _visitor >= data._needVisitor;
		}
	}

	public static TownStat _town = new TownStat();

	/// <summary>
	/// Shortages: the text of the lacking facility kind → its state (the most severe one per kind).
	/// </summary>
	public static Dictionary<string, DesignFacilityState> _shortageFacilityList = new Dictionary<string, DesignFacilityState>();

	public static void Calculation()
	{
		_town = new TownStat();
		_shortageFacilityList.Clear();

		foreach (Town facility in Global.Instance.GetInventory().GetTownList())
		{
			DesignFacility design = TableManager.Instance.GetFacility(facility._facilityId);
			if (null == design)
				continue;

			_town._visitor += design._visitor * facility._level;

			int count = 0;
			_town._facilityTypeCount.TryGetValue(design._type, out count);
			_town._facilityTypeCount[design._type] = count + 1;
		}

		foreach (DesignFacilityState state in TableManager.Instance.GetFacilityStateList())
		{
			int count = 0;
			_town._facilityTypeCount.TryGetValue(state._facilityType, out count);
			if (count >= state._needCount)
				continue;

			string key = TableManager.String(state._name);
			DesignFacilityState old = null;
			if (_shortageFacilityList.TryGetValue(key, out old) && old._index >= state._index)
				continue;

			_shortageFacilityList[key] = state;
		}
	}

	public void InitPopup()
	{
		Calculation();

		TownState townState = Global.Instance.GetInventory().GetTownState(true);
		DesignTown town = TableManager.Instance.GetTown(townState._townId);

		transform.Find("Name").GetComponent<UILabel>().text = string.IsNullOrEmpty(townState._townName) ? TableManager.String(town._name) : townState._townName;
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._index);
		transform.Find("Visitor").GetComponent<UILabel>().text = string.Format("{0:N0}", _town._visitor);

		Transform grid = transform.Find("Grid");
		GameObject clone = transform.Find("MsgClone").gameObject;
		Util.RemoveChild(grid, true);
		foreach (KeyValuePair<string, DesignFacilityState> shortage in _shortageFacilityList)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, clone);
			go.SetActive(true);
			go.GetComponent<UILabel>().text = string.Format(TableManager.String(shortage.Value._stateDescription), shortage.Key);
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}

using UnityEngine;

/// <summary>
/// The facilities to build. Opened for a slot it builds the chosen facility there; opened with -1
/// the town then asks for the slot (BuildSelect).
/// </summary>
public class PopupFacilityShop : PopupBase
{
	private short _slot = -1;

	public void InitPopup(short slot)
	{
		_slot = slot;

		Transform grid = transform.Find("Grid");
		GameObject clone = transform.Find("ItemClone").gameObject;
		Util.RemoveChild(grid, true);

		foreach (DesignFacility facility in TableManager.Instance.GetFacilityList())
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, clone);
			go.SetActive(true);
			// The item is named after the facility id, read back in Select.
			go.name = facility._index.ToString();
			go.transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(facility._name);
			go.transform.Find("Price").GetComponent<UILabel>().text = string.Format("{0:N0}", facility._price);

			UISprite icon = go.transform.Find("Icon").GetComponent<UISprite>();
			icon.atlas = ResManager.GetAtlas(facility._folder, facility._atlas);
			icon.spriteName = facility._image;

			SceneDirector.BuildButtonMessage(go, this, "Select");
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	public void Select(UIButton btn)
	{
		int facilityId = int.Parse(btn.gameObject.name);
		PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);

		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if (null == townScene)
			return;

		townScene.SetSelectMode(TownScene.SelectMode.BuildSelect, facilityId);
		if (0 <= _slot)
			townScene.SelectPosition(_slot);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}

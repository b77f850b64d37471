/*
 * Builds the world map scene from a prefab and routes its button clicks. InitScene puts the prefab
 * under the scene root and attaches GlobalTop, GlobalMenu and WorldManager to its parts, so it
 * must run before EnterScene, which uses all three. EnterScene passes this scene and the method
 * name Message to SceneDirector.BuildButtonMessage, then refreshes the top bar, the menu's
 * collection and the world states. Message picks a scene change or a popup by the clicked button's
 * GameObject name.
 */
using UnityEngine;

/// <summary>
/// The world map: top bar (title, gold, cash) and the menu that leads to the town, the guild agit and the popups.
/// </summary>
public class WorldScene : SceneBase
{
	public GameObject _worldRoot = null;
	public GlobalTop _globalTop = null;
	public GlobalMenu _globalMenu = null;
	private WorldManager _worldManager = null;

	public WorldScene() : base() { }

	public override void InitScene()
	{
		this.InitSceneStart();

		GameObject uiPrefab = ResManager.GetObject("World/", "Prefab_WorldScene");
		_worldRoot = NGUITools.AddChild(_root, uiPrefab);

		// The prefab must hold a child named UI with children GlobalTop and GlobalMenu; Find gives
		// null otherwise and the next lines throw.
		Transform ui = _worldRoot.transform.Find("UI");
		_globalTop = ui.Find("GlobalTop").gameObject.AddComponent<GlobalTop>();
		_globalMenu = ui.Find("GlobalMenu").gameObject.AddComponent<GlobalMenu>();
		_worldManager = _worldRoot.AddComponent<WorldManager>();

		this.InitSceneEnd();
	}

	public override void EnterScene()
	{
		this.EnterSceneStart();

		SceneDirector.BuildButtonMessage(_root, this, "Message");

		UpdateTopInfo();
		_globalMenu.UpdateCollection();
		// Called with no argument, so worldId 0 checks every world in the inventory and refills
		// the changed list.
		_worldManager.UpdateWorldState();

		this.EnterSceneEnd();
	}

	public WorldManager GetWorldManager()
	{
		return _worldManager;
	}

	/// <summary>
	/// Redraws the top bar: gold, cash and title.
	/// </summary>
	public void UpdateTopInfo()
	{
		_globalTop.UpdateMoney();
		_globalTop.UpdateTitle();
	}

	void Message(UIButton btn)
	{
		// A name not listed here matches no case and does nothing.
		switch (btn.gameObject.name)
		{
		case "Town":
			SceneDirector.ChangeScene("Town", SceneDirector.LoadingType.Fade);
			break;
		case "GuildAgit":
			SceneDirector.ChangeScene("GuildAgit", SceneDirector.LoadingType.Fade);
			break;
		case "Option":
			PopupManager.Instance.Show<PopupOption>(PopupManager.PopupType.Option).InitPopup();
			break;
		case "Collection":
			PopupManager.Instance.Show<PopupCollection>(PopupManager.PopupType.Collection).InitPopup(DesignCollection.eType.eCharacter);
			break;
		case "DailyLoginEvent":
			PopupManager.Instance.Show<PopupDailyLoginEvent>(PopupManager.PopupType.DailyLoginEvent).InitPopup();
			break;
		case "DungeonManage":
			PopupManager.Instance.Show<PopupDungeonManage>(PopupManager.PopupType.DungeonManage).InitPopup();
			break;
		case "GuildCreate":
			PopupManager.Instance.Show<PopupGuildCreate>(PopupManager.PopupType.GuildCreate).InitPopup();
			break;
		}
	}
}

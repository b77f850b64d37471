/*
 * InitScene builds the other world's UI under the scene root and attaches the top bar, menu and
 * tile manager to it. EnterScene uses those components, so InitScene must run first.
 */
using UnityEngine;

/// <summary>
/// The other world: its manager follows the tiles; the top bar shows the player's title and money.
/// </summary>
public class OtherWorldScene : SceneBase
{
	public GameObject _otherWorldRoot = null;
	public GlobalTop _globalTop = null;
	public GlobalMenu _globalMenu = null;
	private OtherWorldManager _otherWorldManager = null;

	public OtherWorldScene() : base() { }

	public override void InitScene()
	{
		this.InitSceneStart();

		GameObject uiPrefab = ResManager.GetObject("OtherWorld/", "Prefab_OtherWorldScene");
		_otherWorldRoot = NGUITools.AddChild(_root, uiPrefab);

		Transform ui = _otherWorldRoot.transform.Find("UI");
		_globalTop = ui.Find("GlobalTop").gameObject.AddComponent<GlobalTop>();
		_globalMenu = ui.Find("GlobalMenu").gameObject.AddComponent<GlobalMenu>();
		_otherWorldManager = _otherWorldRoot.AddComponent<OtherWorldManager>();

		this.InitSceneEnd();
	}

	public override void EnterScene()
	{
		this.EnterSceneStart();

		_globalTop.UpdateMoney();
		_globalTop.UpdateTitle();
		// The first call lists every tile as changed, because no states are stored yet.
		_otherWorldManager.UpdateWorldState();

		this.EnterSceneEnd();
	}

	public OtherWorldManager GetOtherWorldManager()
	{
		return _otherWorldManager;
	}
}

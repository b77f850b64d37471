/*
 * Claims a collection's reward by id. On success it records the claim, stores the new item totals,
 * refreshes the open collection list and the world menu, and then opens the reward popup. The id
 * is added only once, so a repeated claim leaves the claimed list unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionRewardParamInput : WWWParamInput
{
	public int _collectionId;
}

public class CollectionRewardParamOutput : WWWParamOutput
{
	public int _collectionId;
	public List<Item> _itemList = new List<Item>();
}

/// <summary>
/// Claims a completed collection's rewards.
/// </summary>
public class WWWCollectionReward : WWWData
{
	private string _baseURL = "content/collection/reward/";

	public CollectionRewardParamInput _inputParam = new CollectionRewardParamInput();
	public CollectionRewardParamOutput _outputParam = new CollectionRewardParamOutput();

	public WWWCollectionReward()
	{
	}

	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;

		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));
		base.Req();
	}

	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<CollectionRewardParamOutput>(response);

		if (_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}

		// The claim is kept by id; CalcCollection reads it back as the row's _isReward.
		if (!Global.Instance._GameData._collectionRewards.Contains(_inputParam._collectionId))
			Global.Instance._GameData._collectionRewards.Add(_inputParam._collectionId);

		// A null item list is skipped, so a claim with no items still records the id and still
		// shows the popup.
		if (_outputParam._itemList != null)
			Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);

		// The list keeps its scroll position, the badge follows the claim.
		PopupCollection collection = PopupManager.Instance.GetPopupScript<PopupCollection>(PopupManager.PopupType.Collection);
		if (collection != null)
			collection.UpdateList(false);

		// The menu badge is refreshed only when the world is the current scene.
		WorldScene scene = SceneDirector.GetCurScene() as WorldScene;
		if (scene != null)
			scene._globalMenu.UpdateCollection();

		// The reward popup opens last and is given the id that was sent, not the _collectionId in
		// the reply.
		PopupCollectionGetReward popup = PopupManager.Instance.Show<PopupCollectionGetReward>(PopupManager.PopupType.CollectionGetReward, Define.PopupAnimation.Open, true);
		popup.InitPopup(_inputParam._collectionId);

		return _outputParam;
	}
}

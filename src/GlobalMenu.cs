/*
 * Walks every collection category from eCharacter up to size and has CalcCollection update the
 * reward flag for each. The event category also counts the running event collections held in
 * GameData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The world's menu buttons; Collection/New marks a collection reward waiting.
/// </summary>
public class GlobalMenu : MonoBehaviour
{
	public void UpdateCollection()
	{
		bool isReward = false;
		for (DesignCollection.eType type = DesignCollection.eType.eCharacter; type < DesignCollection.eType.size; ++type)
		{
			int curCount = 0;
			int countAll = 0;
			// This is a copy, so adding the event collections leaves the list GetCollections
			// returned unchanged.
			List<DesignCollection> list = new List<DesignCollection>(TableManager.Instance.GetCollections((int)type));
			if (type == DesignCollection.eType.eEvent)
				list.AddRange(Global.Instance._GameData._eventCollections.Values);
			CollectionFunc.CalcCollection(list, ref isReward, ref curCount, ref countAll);
		}
		transform.Find("Collection/New").gameObject.SetActive(isReward);
	}
}

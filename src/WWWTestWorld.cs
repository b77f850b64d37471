/*
 * Fetches the test world list for the current user and rebuilds the world data that depends on it.
 * On success, Ack stores the list in the inventory and reads the essence indices from the new
 * world data. If there are any, it sends a WWWGetEssence request for them. Finally, if the current
 * scene is a WorldScene, it updates that scene's world state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestWorldParamInput : WWWParamInput
{
	public TestWorldParamInput ()
	{
	}

}

public class TestWorldParamOutput : WWWParamOutput
{
	public List<GetWorldPramOutPutData> _listData = new List<GetWorldPramOutPutData>();

	public TestWorldParamOutput()
	{
	}
}

public class WWWTestWorld : WWWData 
{
	protected string _baseURL = "test/testWorld/";

	public TestWorldParamInput _inputParam = new TestWorldParamInput();
	public TestWorldParamOutput _outputParam = new TestWorldParamOutput();
	
	
	public WWWTestWorld()
	{
	}
	
	public override void Req()
	{
		_inputParam._userId = Global.Instance._GameData._userId;
		_webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult( this.Ack ));
		base.Req();
	}
	
	public WWWParamOutput Ack(string response)
	{
		_outputParam = JsonUtility.FromJson<TestWorldParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		Global.Instance._GameData._inventory.setWorldListData(_outputParam._listData);

        // The essence indices are read only after setWorldListData, so they come from the newly
        // stored worlds.
        List<long> essenceIdxList = Global.Instance.GetInventory().GetEssenceIdxListFromWorld();

        // An empty list sends no request. Otherwise the request asks for no popup and for an
        // indicator.
        if(0 < essenceIdxList.Count) {
            WWWGetEssence request = WebConnector.Instance.Add<WWWGetEssence>();
            request._inputParam._idxList = essenceIdxList;
            request._inputParam._openPopup = false;
            request.isCreateIndicator = true;
            request.Req();
        }

		WorldScene curScene = (SceneDirector.GetCurScene() as WorldScene);
		// A scene that is not a WorldScene makes the cast return null, which skips the refresh.
		if(curScene != null) {
			WorldManager manager = curScene.GetWorldManager();
			// 状態の変更チェック(指定しないと前回の状態チェックを行う)
			manager.UpdateWorldState();
		}		


		return _outputParam;
	}
}

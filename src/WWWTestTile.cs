/*
 * Sends the test/testTile request for a world and city, then stores the returned guard posts and
 * tiles in the inventory. On success, Ack first applies every guard post, then every tile. If the
 * current scene is an OtherWorldScene that has a manager, it then asks that manager to update the
 * world state.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using ConditionalExpression;

public class TestTileParamInput : WWWParamInput
{

	/// <summary>
	/// The caller must set the world and city ids before Req, because Req fills in only the user
	/// id.
	/// </summary>
	public int _worldId;
	public int _cityId;
	
	public TestTileParamInput()
	{
	}
}

public class TestTileParamOutput : WWWParamOutput
{
	public List<TilePramOutPutData> _list = new List<TilePramOutPutData>();
	public List<GuardpostPramOutPutData> _guardpostList = new List<GuardpostPramOutPutData>();
	
	public TestTileParamOutput()
	{
	}
}

public class WWWTestTile : WWWData 
{
	protected string _baseURL = "test/testTile/";
	
	public TestTileParamInput _inputParam = new TestTileParamInput();
	public TestTileParamOutput _outputParam = new TestTileParamOutput();
	
	
	public WWWTestTile()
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
		_outputParam = JsonUtility.FromJson<TestTileParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// Guard posts are stored before tiles. An empty list in either field simply skips that
		// loop.
		foreach(GuardpostPramOutPutData data in _outputParam._guardpostList)
		{
			Global.Instance.GetInventory().SetGuardPost(data);
		}
		
		foreach(TilePramOutPutData data in _outputParam._list)
		{
			Global.Instance.GetInventory().SetOtherWorldTile(data);
		}
		
		// シーン上に存在する場合は更新する
		OtherWorldScene otherWorldScene = SceneDirector.GetCurScene() as OtherWorldScene;
		if(null != otherWorldScene)
		{
			OtherWorldManager otherWorldManager = otherWorldScene.GetOtherWorldManager();
			// A missing manager is skipped, and so is any scene other than OtherWorldScene, so
			// this refresh is optional.
			if(null != otherWorldManager) otherWorldManager.UpdateWorldState();
		}		

		
		return _outputParam;
	}
}

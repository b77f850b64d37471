/*
 * Holds the request classes and parameter types for buying and applying town and facility themes.
 * Each WWW class follows the same flow: Req fills in the user id, registers Ack, and sends. Ack
 * parses the reply and returns early on a non-success result. After a success, Ack updates the
 * inventory or town data, shows a message, closes or refreshes the related popups, and updates the
 * TownScene if it is current. The last two parameter types here describe a town-theme change and
 * are not used by any request class shown.
 */
using UnityEngine;
using ConditionalExpression;
using System.Collections.Generic;


/**
 * @brief 施設テーマの購入
 */
public class BuyFacilityThemaParamInput : WWWParamInput
{
	/// <summary>
	/// The theme to buy; the caller sets it before Req.
	/// </summary>
	public int	_facilityThemaId;
	
	public BuyFacilityThemaParamInput()
	{
	}
}

public class BuyFacilityThemaParamOutput : WWWParamOutput
{
	/// <summary>
	/// _data is the purchased theme record. _itemList is the item state returned after payment.
	/// </summary>
	public GetFacilityThemaOutPutData _data = new GetFacilityThemaOutPutData();
	public List<Item> _itemList = new List<Item>();
	
	public BuyFacilityThemaParamOutput()
	{
	}
}

public class WWWBuyFacilityThema : WWWData 
{
	protected string _baseURL = "content/Town/buyFacilityThema/";
	
	public BuyFacilityThemaParamInput _inputParam = new BuyFacilityThemaParamInput();
	public BuyFacilityThemaParamOutput _outputParam = new BuyFacilityThemaParamOutput();
	
	public WWWBuyFacilityThema()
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
		_outputParam = JsonUtility.FromJson<BuyFacilityThemaParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// Items are updated before the theme is recorded. The money display refreshed at the end
		// of Ack reads from this item data after both updates.
		Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);
		Global.Instance.GetInventory().SetFacilityThema(_outputParam._data);
		
		// The message is queued and the confirm popup is closed in that order, after both
		// inventory updates.
		InstanceMsg.Instance.AddMsg( 62005, InstanceMsg.Position.Top, 1.0f );
		PopupManager.Instance.Close( PopupManager.PopupType.ShopFacilityThemaConfirm, Define.PopupAnimation.Close); 
		
		PopupShopFacilityThema popup = PopupManager.Instance.GetPopupScript<PopupShopFacilityThema>( PopupManager.PopupType.ShopFacilityThema );
		if(null != popup)
		{
			// The shop popup is refreshed using the theme id from the reply. UpdateSelect then
			// re-applies the popup's own current selection, so the highlighted theme does not
			// change.
			popup.UpdateInfo(_outputParam._data._facilityThemaId);
			popup.UpdateSelect(popup._curSelectThemaId);
		}
		
		// The TownScene money display is refreshed only if the town scene is current.
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if(null != townScene)
		{
			townScene.UpdateMoneyInfo();
		}
		
		return _outputParam;
	}
}




/**
 * @brief タウンテーマの購入
 */
public class BuyTownThemaParamInput : WWWParamInput
{
	/// <summary>
	/// The town theme to buy; the caller sets it before Req.
	/// </summary>
	public int	_townThemaId;
	
	public BuyTownThemaParamInput()
	{
	}
}

public class BuyTownThemaParamOutput : WWWParamOutput
{
	/// <summary>
	/// Mirrors the facility purchase output: the bought town theme plus the updated item list.
	/// </summary>
	public GetTownThemaOutPutData _data = new GetTownThemaOutPutData();
	public List<Item> _itemList = new List<Item>();
	
	public BuyTownThemaParamOutput()
	{
	}
}

public class WWWBuyTownThema : WWWData 
{
	protected string _baseURL = "content/Town/buyTownThema/";
	
	public BuyTownThemaParamInput _inputParam = new BuyTownThemaParamInput();
	public BuyTownThemaParamOutput _outputParam = new BuyTownThemaParamOutput();
	
	public WWWBuyTownThema()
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
		_outputParam = JsonUtility.FromJson<BuyTownThemaParamOutput>(response);
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// Same order as the facility purchase: items first, then the theme record, then the UI.
		Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);
		Global.Instance.GetInventory().SetTownThema(_outputParam._data);
		
		InstanceMsg.Instance.AddMsg( 62005, InstanceMsg.Position.Top, 1.0f );
		PopupManager.Instance.Close( PopupManager.PopupType.ShopTownThemaConfirm, Define.PopupAnimation.Close); 
		
		PopupShopTownThema popup = PopupManager.Instance.GetPopupScript<PopupShopTownThema>( PopupManager.PopupType.ShopTownThema );
		// Only UpdateInfo is called here; this popup is not given a selection update.
		if(null != popup)
		{
			popup.UpdateInfo(_outputParam._data._townThemaId);
		}
		
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if(null != townScene)
		{
			townScene.UpdateMoneyInfo();
		}
		
		return _outputParam;
	}
}




/**
 * @brief 施設テーマに変更
 */
public class ChangeFacilityThemaParamInput : WWWParamInput
{
	public int	_facilityThemaId;
	/// <summary>
	/// Besides the theme id, the request carries a full town record that the caller fills in.
	/// </summary>
	public GetTownPramOutPutData _data = new GetTownPramOutPutData();
	
	public ChangeFacilityThemaParamInput()
	{
	}
}

public class ChangeFacilityThemaParamOutput : WWWParamOutput
{
	/// <summary>
	/// The town record returned by the server after the theme is applied.
	/// </summary>
	public GetTownPramOutPutData _data = new GetTownPramOutPutData();
	
	public ChangeFacilityThemaParamOutput()
	{
	}
}

public class WWWChangeFacilityThema : WWWData 
{
	protected string _baseURL = "content/Town/changeFacilityThema/";
	
	public ChangeFacilityThemaParamInput _inputParam = new ChangeFacilityThemaParamInput();
	public ChangeFacilityThemaParamOutput _outputParam = new ChangeFacilityThemaParamOutput();
	
	public WWWChangeFacilityThema()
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
		_outputParam = JsonUtility.FromJson<ChangeFacilityThemaParamOutput>(response);
		
		if(_outputParam._result != STATE.STATE_SUCCESS)
		{
			Log.Error("response content error");
			return _outputParam;
		}
		
		// The whole town record in the inventory is replaced with the server's version before the
		// facility list is redrawn from it.
		Global.Instance._GameData._inventory.SetTown(_outputParam._data);
		
		TownScene townScene = SceneDirector.GetCurScene() as TownScene;
		if(null != townScene)
		{
			townScene.UpdateFacilityList();
		}
		
		// The theme shop popup is closed after the scene update, and then message 52315 is queued.
		PopupManager.Instance.Close( PopupManager.PopupType.ShopFacilityThema, Define.PopupAnimation.Close); 
		
		InstanceMsg.Instance.AddMsg( 52315, InstanceMsg.Position.Top, 1.0f );
		
		return _outputParam;
	}
}






/**
 * @brief タウンテーマに変更
 */
public class ChangeTownThemaParamInput : WWWParamInput
{
	public int	_townThemaId;
	
	public ChangeTownThemaParamInput()
	{
	}
}

public class ChangeTownThemaParamOutput : WWWParamOutput
{
	/// <summary>
	/// Town state record used as the output of a town-theme change.
	/// </summary>
	public TownStatePramOutPutData _data = new TownStatePramOutPutData();
	
	public ChangeTownThemaParamOutput()
	{
	}
}

/*
 * Lists the theme images of one town facility and lets the player pick one, then either apply an
 * owned theme or open the purchase confirmation. InitPopup builds one card per theme, keys two
 * dictionaries by theme id and names each card by its id, so Select can parse the id back from the
 * pressed button. UpdateInfo redraws the cards, and UpdateSelect moves the highlight and shows at
 * most one of the NowUse, Change or Purchase buttons. Message sends the change request or opens
 * PopupShopFacilityThemaConfirm with the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupShopFacilityThema : PopupBase 
{
	private Town _townFacility;

	private UIScrollView _scrollView;
	private UIGrid _grid;

    private Transform _buttonForm;

	private int _curThemaId;

    /// <summary>
    /// -1 means nothing is selected; Change and Purchase ignore presses then.
    /// </summary>
    public int _curSelectThemaId = -1;
	/// <summary>
	/// Card transforms and their Select highlight objects, both keyed by theme id.
	/// </summary>
	private Dictionary<int, Transform> _objList = new Dictionary<int, Transform>();
    private Dictionary<int, GameObject> _objSelectList = new Dictionary<int, GameObject>();

    /// <summary>
    /// Theme ids in the list must be unique, because Dictionary.Add throws on a repeated key.
    /// </summary>
    public void InitPopup(short slot)
	{
		_townFacility = Global.Instance.GetInventory().GetTownFacility(slot);
		_curThemaId = _townFacility.GetThemaId();


		GameObject itemPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ShopFacilityThemaItem");

		_scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
		_grid = _scrollView.transform.Find("Grid").GetComponent<UIGrid>();

        _buttonForm = transform.Find("Button");


		List<DesignFacilityImage> designFacilityImageList = TableManager.Instance.GetFacilityImageList(_townFacility._facilityId);
		// Old cards are removed before the grid is rebuilt.
		Util.RemoveChild(_grid.transform);

		GameObject itemObj = null;

		foreach(DesignFacilityImage facilityImageData in designFacilityImageList)
		{
			itemObj = NGUITools.AddChild(_grid.gameObject, itemPrefab);
			itemObj.name = facilityImageData._id.ToString();
            SceneDirector.BuildButtonMessage(itemObj, this, "Select");
			_objList.Add(facilityImageData._id, itemObj.transform);
            _objSelectList.Add(facilityImageData._id, itemObj.transform.Find("Select").gameObject);
		}

		_grid.Reposition();
		_scrollView.ResetPosition();

        UpdateInfo();
	}

	public void UpdateInfo()
	{
        foreach(int key in _objList.Keys)
        {
            UpdateInfo(key);
        }
        
		// After the redraw the theme in use becomes the selection.
		UpdateSelect(_curThemaId);
    }

    /// <summary>
    /// Redraws one card: Lock shows when the theme is not owned, and the state area shows Use for
    /// the theme in use, the price for an unowned one and nothing for an owned one not in use; ids
    /// without a card are ignored.
    /// </summary>
    public void UpdateInfo(int facilityThemaId)
	{
        UISprite sprite = null;
        UILabel label = null;

        Transform stateTransform = null;

        Transform itemTransform = null;
        if(true == _objList.TryGetValue(facilityThemaId, out itemTransform))
        {
		    DesignFacilityImage facilityImageData = TableManager.Instance.GetFacilityImage(facilityThemaId);

		    sprite = itemTransform.Find("Image").GetComponent<UISprite>();
            sprite.atlas = ResManager.GetAtlas(facilityImageData._folder, facilityImageData._atlas);
            sprite.spriteName = facilityImageData._image;

		    label = itemTransform.Find("Name").GetComponent<UILabel>();
		    label.text = string.Format(TableManager.String(52311), TableManager.String(facilityImageData._name));
		    
		    stateTransform = itemTransform.Find("State");
		    Util.ActiveChild(stateTransform, false);

            bool bHave = Global.Instance.GetInventory().CheckFacilityThema(facilityThemaId, _townFacility._facilityId);
		    itemTransform.Find("Lock").gameObject.SetActive(!bHave);
		    if(facilityThemaId == _curThemaId)
		    {
			    stateTransform.Find("Use").gameObject.SetActive(true);
		    }
		    else
            {
                if(false == bHave)
                {
			        stateTransform.Find("Cost").gameObject.SetActive(true);

                    DesignItem itemDataForBuy = TableManager.Instance.GetDesignItem(facilityImageData._needItemType);

		            sprite = stateTransform.Find("Cost").Find("Icon").GetComponent<UISprite>();
                    sprite.atlas = ResManager.GetAtlas(itemDataForBuy._roundFolder, itemDataForBuy._roundAtlas);
                    sprite.spriteName = itemDataForBuy._roundImage;
		    
		            label = stateTransform.Find("Cost").Find("Label").GetComponent<UILabel>();
		            label.text = string.Format(TableManager.String(52312), facilityImageData._needItemValue);
                }
            }
        }
    }

    public void UpdateSelect(int select)
    {
        _curSelectThemaId = select;
        foreach(KeyValuePair<int, GameObject> item in _objSelectList)
        {
            if(-1 == _curSelectThemaId)
            {
                item.Value.SetActive(false);
            }
            else
            {
                item.Value.SetActive(item.Key == _curSelectThemaId);
            }
        }

        // All buttons are hidden first; then NowUse shows for the theme in use, Change for an
        // owned one and Purchase otherwise.
        Util.ActiveChild(_buttonForm, false);
        if(-1 != _curSelectThemaId)
        {
            if(_curSelectThemaId == _curThemaId)
            {
        		_buttonForm.Find("NowUse").gameObject.SetActive(true);
            }
            else if(Global.Instance.GetInventory().CheckFacilityThema(_curSelectThemaId, _townFacility._facilityId))
            {
        		_buttonForm.Find("Change").gameObject.SetActive(true);
            }
            else
            {
        		_buttonForm.Find("Purchase").gameObject.SetActive(true);
            }
        }        
    }

	public void Select(UIButton btn)
	{
        // The card name is the theme id set in InitPopup.
        int select = int.Parse(btn.gameObject.name);
		UpdateSelect(select);
    }

    public override void Message(UIButton btn)
    {
		if(btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject);
		}
        else if(btn.gameObject.name.Equals("Change"))
        {
			if(-1 == _curSelectThemaId)
			{
				return;
			}

		    // Sends a copy of the facility's town data with the chosen theme id; the pressed
		    // button is handed to the request.
		    WWWChangeFacilityThema www = WebConnector.Instance.Add<WWWChangeFacilityThema>();
			_townFacility.Copy(ref www._inputParam._data);
            www._inputParam._facilityThemaId = _curSelectThemaId;
            www._reqButton = btn;
            www.Req();
        }
        else if(btn.gameObject.name.Equals("Purchase"))
        {
			if(-1 == _curSelectThemaId)
			{
				return;
			}
            PopupShopFacilityThemaConfirm popupConfirm = PopupManager.Instance.Show<PopupShopFacilityThemaConfirm>(PopupManager.PopupType.ShopFacilityThemaConfirm);
            popupConfirm.InitPopup(_townFacility._slot, _curSelectThemaId);
        }
    }
}

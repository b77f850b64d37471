/*
 * Confirms one shop entry before buying it and routes the purchase by its _sellType. A positive
 * value is an item paid from the player's stock and sent as a WWWBuyItem request, 0 goes to in-app
 * billing after an environment-config and login check, and -1 plays an ad. InitPopup must run
 * first; when _multiple is above 1 it wires a count slider whose range CheckMaxMultipleCount
 * derives from what the player can pay and how many buys remain. Message runs BuyCheck and the
 * limit checks before any request, and the billing and ad paths finish in EndEnvironment and
 * OnAds, which read _currentIAP, _adsType and _adsShopId saved earlier.
 */
using UnityEngine;
using System;

public class PopupShopConfirm : PopupBase 
{
	/// <summary>
	/// Shop row set by InitPopup; most methods read it, so they must not run before InitPopup.
	/// </summary>
	private DesignShop _designShop;
	/// <summary>
	/// IAP row saved by DownLoadEnvironment so EndEnvironment can buy its _productValue once the
	/// config download ends.
	/// </summary>
	private DesignShopIAP _currentIAP;

	private UISlider _countSlider;
	/// <summary>
	/// Set while Plus or Minus writes the slider value, so ChangeCountSlider leaves the count they
	/// chose untouched.
	/// </summary>
	private bool _sliderChangeLock = false;

	private UILabel _priceLabel;
	private UILabel _buyCount;
	private AutoCurrency _buyCurrency;
	
	/// <summary>
	/// Quantity to buy, kept between 1 and _maxCount + 1.
	/// </summary>
	private int _curCount = 1;
	/// <summary>
	/// Slider span, not the quantity cap: CheckMaxMultipleCount stores the largest buyable count
	/// minus one, so the slider's 0..1 value maps onto 1.._maxCount + 1.
	/// </summary>
	private int _maxCount = 1;

	/// <summary>
	/// True from the moment an ad is requested; while set, Close is ignored and a second Buy cannot
	/// start another ad.
	/// </summary>
	private bool _isAds = false;
	/// <summary>
	/// Ad type and shop id kept for the WWWPlayAds report sent after the ad callback.
	/// </summary>
	private int _adsType = -1;
	private int _adsShopId = -1;



	/// <summary>
	/// Fills the popup for one shop row; infoObj is copied under PositionCard with its button
	/// disabled, so the card only displays.
	/// </summary>
	public void InitPopup(DesignShop designShop, GameObject infoObj)
	{
		_isAds = false;
		// A reused popup starts again from a count of 1.
		_curCount = 1;

		_designShop = designShop;

		GameObject itemInfo = NGUITools.AddChild(transform.Find("PositionCard").gameObject, infoObj);
		itemInfo.SetActive(true);
		UIButton button = itemInfo.GetComponent<UIButton>();
		button.isEnabled = false;
		
		UILabel label = transform.Find("LongDesc").GetComponent<UILabel>();

		DesignItem itemData = TableManager.Instance.GetDesignItem(_designShop._itemType);
		int itemValue = _designShop._itemValue;
		
		label.text = string.Format(TableManager.String(_designShop._longDescription), TableManager.String(itemData._name), itemValue);

		UILabel warningLabel = transform.Find("WarningLabel").GetComponent<UILabel>();
		// A _refundNotice of 0 means no notice; any other value is used as a string table key.
		if(0 == _designShop._refundNotice)
		{
			warningLabel.text = string.Empty;
		}
		else
		{
			warningLabel.text = TableManager.String(_designShop._refundNotice);
		}


		// The cost label sits on the copied card, so UpdateCount writes the total price there.
		_priceLabel = itemInfo.transform.Find("Cost").Find("Label").GetComponent<UILabel>();
		// Only rows sold in multiples get the slider; the cap is computed before UpdateCount shows
		// a count of 1 and its price.
		if(1 < _designShop._multiple)
		{			
			CheckMaxMultipleCount();
		
			transform.Find("LongDesc").gameObject.SetActive(false);
			transform.Find("CountSlider").gameObject.SetActive(true);

			Transform countTransform = transform.Find("CountSlider");
			_buyCount = countTransform.Find("Label").GetComponent<UILabel>();
			_countSlider = countTransform.Find("Slider").GetComponent<UISlider>();
			UpdateCount();
			// Reset to 0 before the onChange delegate is added, so this write does not run
			// ChangeCountSlider; clearing the list first keeps a reused popup from stacking
			// delegates.
			_countSlider.value = 0;

			_countSlider.onChange.Clear();
			EventDelegate ed = new EventDelegate();
			ed.Set(this, "ChangeCountSlider");
			_countSlider.onChange.Add(ed);
		}
		else
		{
			transform.Find("LongDesc").gameObject.SetActive(true);
			transform.Find("CountSlider").gameObject.SetActive(false);
		}

		_buyCurrency = transform.Find("BuyCurrency").gameObject.AddComponent<AutoCurrency>();
		// Rows not paid with an item (_sellType 0 or -1) show the cash balance.
		_buyCurrency.SetCurrency(_designShop._sellType > 0 ? _designShop._sellType : (int)Item.eCode.CASH, 0);

		UpdateMoneyInfo();

		GameObject probabilityInfo = transform.Find("PositionCard").Find("ProbabilityInfo").gameObject;
		probabilityInfo.SetActive(TableManager.Instance.isExistGacha(_designShop));
	}

	public void UpdateMoneyInfo()
	{
		if(null != _buyCurrency)
		{
			_buyCurrency.UpdateMyCurrency();
		}
	}

	/// <summary>
	/// Example: price 100, _multiple 10 and 350 owned gives 350 &lt; 1000, so the cap is 350 / 100
	/// = 3; with _limitedCount 5 and 4 already bought the remaining 1 wins, and storing 1 - 1 gives
	/// _maxCount 0, a slider that only yields a count of 1.
	/// </summary>
	private void CheckMaxMultipleCount()
	{
		// Total cost of buying the full multiple.
		int totalPrice = _designShop._price * _designShop._multiple;

		_maxCount = _designShop._multiple;
		if(0 < _designShop._sellType)
		{
			DesignItem costItemData = TableManager.Instance.GetDesignItem(_designShop._sellType);

			long count = Global.Instance.GetInventory().GetItemCount(costItemData._index);

			if(count < totalPrice)
			{
				_maxCount = (int)(count / _designShop._price);
			}
		}

		if(DesignShop.LimitedType.Count == _designShop._limitedType
			|| DesignShop.LimitedType.TimeCount == _designShop._limitedType)
		{
			int curCount = 0;
	        GetShopBuyCountData shopData = Global.Instance.GetInventory().GetShopBuyCount(_designShop._id);
			if(null != shopData)
			{
		        curCount = shopData._count;
			}

			int ableCount = _designShop._limitedCount - curCount;
			// Clamped to 0.._limitedCount, so a purchase record above the limit cannot make the
			// cap negative.
			ableCount = Math.Max(0, ableCount);
			ableCount = Math.Min(_designShop._limitedCount, ableCount);

			_maxCount = Math.Min(ableCount, _maxCount);
		}

		// A cap of 0 (nothing affordable or no buys left) is floored to 0, so a count of 1 is
		// still offered and BuyCheck or the limit check rejects it.
		_maxCount = Math.Max(0, _maxCount - 1);
	}

	/// <summary>
	/// Called from the slider's onChange; maps the value by truncation, e.g. _maxCount 4 and value
	/// 0.6 give (int)2.4 + 1 = 3.
	/// </summary>
	void ChangeCountSlider()
	{
		if(_sliderChangeLock)
		{
			return;
		}

		_curCount = (int)(_maxCount * _countSlider.value) + 1;
		
		UpdateCount();
	}

	void UpdateCount()
	{
		_buyCount.text = _curCount.ToString();
		// Total for the chosen count, formatted with digit grouping and no decimals.
		_priceLabel.text = string.Format("{0:N0}", _designShop._price * _curCount);
	}

	/// <summary>
	/// Returns false after showing a reason when the player cannot pay for _curCount units, cannot
	/// receive the item, or has too low an honor rank; time and count limits are checked later in
	/// Message.
	/// </summary>
	bool BuyCheck(DesignShop data)
	{
		int price = data._price * _curCount;
		if(0 < data._sellType)
		{
			DesignItem costItemData = TableManager.Instance.GetDesignItem(data._sellType);
			// Cost items of type 99 are balances on the game data: detail type 1 is compared with
			// gold, 2 with cash plus event cash, 3 with action points; other detail types pass.
			if(99 == costItemData._type)
			{
				if(1 == costItemData._detailType)
				{
					if(Global.Instance._GameData._gold < price)
					{
    					InstanceMsg.Instance.AddMsg(54503, InstanceMsg.Position.Top);
						return false;
					}
				}
				else if(2 == costItemData._detailType)
				{
					if(Global.Instance._GameData._cash + Global.Instance._GameData._eventCash < price)
					{
                        // A cash shortage offers the cash shop through callbackCashShop instead of
                        // a plain message.
                        MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_Two, 60010, callbackCashShop);
                        return false;
					}
				}
				else if(3 == costItemData._detailType)
				{
					if(Global.Instance._GameData._actionPoint < price)
					{
    					InstanceMsg.Instance.AddMsg("ticket count not enough", InstanceMsg.Position.Center);
						return false;
					}
				}
			}
			else
			{
				// Other cost items are counted by summing every inventory entry whose _designId
				// equals the cost item's _index.
				long count = 0;
	            foreach(BaseObject baseItem in Global.Instance.GetInventory().getItemList())
	            {
	                Item item = baseItem as Item;

	                if(costItemData._index == item._designId)
	                {
	                    count += item._count;
	                }
	            }
				
				if(count < price)
				{
	                InstanceMsg.Instance.AddMsg(53670, InstanceMsg.Position.Top);
					return false;
				}
			}
		}

		// A camp purchase is refused while the current camp ticket still has time left, and the
		// message shows that time.
		if(DesignShop.FunctionType.AddCamp == data._functionType)
		{
			double campRemain = Global.Instance.GetInventory()._campTicketRemainSec;
			if(0.0d < campRemain)
			{
				TimeSpan remainTimeSpan = TimeSpan.FromSeconds(campRemain);
				InstanceMsg.Instance.AddMsg(Util.getStrCampRemainTime(remainTimeSpan), InstanceMsg.Position.Center);
				return false;
			}
		}
		else if(0 == data._packageItem.Count)
		{
			DesignItem itemData = TableManager.Instance.GetDesignItem(data._itemType);
			if(null == itemData)
			{
				return false;
			}

			if(99 != itemData._type)
			{
				if(Global.Instance._GameData.isItemFull(0))
				{
                    MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60012);
					return false;
				}
			}
		}

		// Ranks are compared by table _index: the row the shop requires against the row the
		// player's honor points fall in.
		if(0 < data._needHonor)
		{
			DesignHonor needHonorData = TableManager.Instance.GetDesignHonor(data._needHonor);
			DesignHonor myHonorData = TableManager.Instance.GetDesignHonorByPoint(Global.Instance._GameData._honorPoint);   
			if(needHonorData._index > myHonorData._index)
			{
				string strHonorRank = string.Format("{0} {1}", TableManager.String(needHonorData._name), TableManager.String(needHonorData._subName));
            	MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, string.Format(TableManager.String(53610), strHonorRank));
				return false;
			}
		}

		return true;
	}

    /// <summary>
    /// Answer to the cash shortage box: Yes clears the ad flag, closes this popup and switches the
    /// open shop popup to its cash tab, or opens the quick cash shop when none is open; the box is
    /// closed either way.
    /// </summary>
    void callbackCashShop(GameObject obj, UIButton btn)
    {
        if(btn.gameObject.name.Equals("Yes"))
        {
			PopupShopConfirm ShopConfirmPopup = PopupManager.Instance.GetPopupScript<PopupShopConfirm>(PopupManager.PopupType.ShopConfirm);
			if(null != ShopConfirmPopup)
			{
				ShopConfirmPopup.setIsAds(false);
			}

			PopupManager.Instance.Close(PopupManager.PopupType.ShopConfirm, Define.PopupAnimation.Close);

			PopupShop shopPopup = PopupManager.Instance.GetPopupScript<PopupShop>(PopupManager.PopupType.Shop);
			if(shopPopup != null)
			{
				shopPopup.ChangeTab(PopupShop.Tab.TabCash);
			}
			else
			{
				PopupQuickShopList.QuickShop((int)Define.ShopTabType.Cash);
			}
        }

        MsgBox.Instance.Close(obj);        
    }

	public void setIsAds(bool isAds)
	{
		_isAds = isAds;
	}

	public override void Message(UIButton btn)
	{
		if(btn.gameObject.name.Equals("Close"))
		{
			if(_isAds)
			{				
				return;
			}

			// For real-money rows on a mobile platform, Close is ignored while the billing lock is
			// set.
			if(0 == _designShop._sellType 
				&& Application.isMobilePlatform
				&& AndroidPluginManager._billingLock)
			{
				return;
			}

			PopupManager.Instance.Close(gameObject);
		}
		else if(btn.gameObject.name.Equals("Buy"))
		{
			if(null != _designShop)
			{
				if(0 == _curCount)
				{
					PopupManager.Instance.Close(gameObject);
					return;
				}

				// BuyCheck runs first, so payment and inventory messages come before limit
				// messages.
				if(false == BuyCheck(_designShop))
				{
					return ;
				}

				if(_designShop._limitedType != DesignShop.LimitedType.None) 
				{
					// Time-limited rows are refused when less than one second remains before
					// _endTime, measured against UTC plus nine hours.
					if(_designShop._limitedType == DesignShop.LimitedType.Time)
					{
						DateTime curTime = DateTime.UtcNow.AddHours(9);
						TimeSpan time = _designShop._endTime - curTime;
						if(1 > time.TotalSeconds)
						{
							MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 60030);
							return;
						}
					}
					else
					{
						// Count and TimeCount rows: the purchase record (0 when there is none)
						// plus the chosen count must not exceed _limitedCount.
						int curCount = 0;
				        GetShopBuyCountData countData = Global.Instance.GetInventory().GetShopBuyCount(_designShop._id);
						if(null != countData)
						{
					        curCount = countData._count;
						}

						string limitedMessage = string.Empty;

						if(_designShop._limitedType == DesignShop.LimitedType.Count)
						{
							if(curCount + _curCount > _designShop._limitedCount)
							{
								limitedMessage = TableManager.String(60031);
							}
						}
						else
						{
							if(curCount + _curCount > _designShop._limitedCount)
							{
								// For TimeCount the message also tells when the count resets: each
								// branch finds the next reset after the record's _limitTime,
								// subtracts now and picks a wording by size (under 60 seconds,
								// under 60 minutes, under 24 hours, else days).
								limitedMessage = string.Format("{0}\n\n", TableManager.String(60031));

								DateTime curTime = DateTime.UtcNow.AddHours(9);

								if(DesignShop.LimitedTimeType.Hour == _designShop._limitedTime)
								{
									DateTime limitTime = countData._limitTime;
									// Hour: truncate to the start of that hour and add one hour;
									// e.g. a record at 14:37:12 resets at 15:00, which at 14:50
									// leaves 10 minutes.
									limitTime = limitTime.AddMinutes(-limitTime.Minute).AddSeconds(-limitTime.Second).AddMilliseconds(-limitTime.Millisecond);
									TimeSpan time = limitTime - curTime;
									time = time.Add(new TimeSpan(1, 0, 0));
									if(time.TotalSeconds < 60)
									{
										limitedMessage += string.Format(TableManager.String(60035));
									}
									else if(time.TotalMinutes < 60)
									{
										limitedMessage += string.Format(TableManager.String(60034), time.TotalMinutes);
									}
									else if(time.TotalHours < 24)
									{
										limitedMessage += string.Format(TableManager.String(60033), time.TotalHours);
									}
									else
									{
										limitedMessage += string.Format(TableManager.String(60032), time.TotalDays);
									}
								}
								else if(DesignShop.LimitedTimeType.Day == _designShop._limitedTime)
								{
									DateTime limitTime = countData._limitTime;
									// Day: truncate to midnight, then add one day.
									limitTime = limitTime.AddHours(-limitTime.Hour).AddMinutes(-limitTime.Minute).AddSeconds(-limitTime.Second).AddMilliseconds(-limitTime.Millisecond);
									TimeSpan time = limitTime - curTime;
									time = time.Add(new TimeSpan(1, 0, 0, 0));
									if(time.TotalSeconds < 60)
									{
										limitedMessage += string.Format(TableManager.String(60035));
									}
									else if(time.TotalMinutes < 60)
									{
										limitedMessage += string.Format(TableManager.String(60034), time.TotalMinutes);
									}
									else if(time.TotalHours < 24)
									{
										limitedMessage += string.Format(TableManager.String(60033), time.TotalHours);
									}
									else
									{
										limitedMessage += string.Format(TableManager.String(60032), time.TotalDays);
									}
								}
								else if(DesignShop.LimitedTimeType.Week == _designShop._limitedTime)
								{
									DateTime limitTime = countData._limitTime;
									limitTime = limitTime.AddHours(-limitTime.Hour).AddMinutes(-limitTime.Minute).AddSeconds(-limitTime.Second).AddMilliseconds(-limitTime.Millisecond);

									// Steps at least one day, so a record made on a Monday resets
									// on the next Monday, seven days later.
									do
									{
										limitTime = limitTime.AddDays(1);
									}while(DayOfWeek.Monday != limitTime.DayOfWeek);

									TimeSpan time = limitTime - curTime;
									if(time.TotalSeconds < 60)
									{
										limitedMessage += string.Format(TableManager.String(60035));
									}
									else if(time.TotalMinutes < 60)
									{
										limitedMessage += string.Format(TableManager.String(60034), time.TotalMinutes);
									}
									else if(time.TotalHours < 24)
									{
										limitedMessage += string.Format(TableManager.String(60033), time.TotalHours);
									}
									else
									{
										limitedMessage += string.Format(TableManager.String(60032), time.TotalDays);
									}
								}
								else if(DesignShop.LimitedTimeType.Month == _designShop._limitedTime)
								{
									DateTime limitTime = countData._limitTime;
									limitTime = limitTime.AddHours(-limitTime.Hour).AddMinutes(-limitTime.Minute).AddSeconds(-limitTime.Second).AddMilliseconds(-limitTime.Millisecond);

									// Same stepping to the next 1st of a month; a record made on
									// the 1st resets a month later.
									do
									{
										limitTime = limitTime.AddDays(1);
									}while(1 != limitTime.Day);

									TimeSpan time = limitTime - curTime;
									if(time.TotalSeconds < 60)
									{
										limitedMessage += string.Format(TableManager.String(60035));
									}
									else if(time.TotalMinutes < 60)
									{
										limitedMessage += string.Format(TableManager.String(60034), time.TotalMinutes);
									}
									else if(time.TotalHours < 24)
									{
										limitedMessage += string.Format(TableManager.String(60033), time.TotalHours);
									}
									else
									{
										limitedMessage += string.Format(TableManager.String(60032), time.TotalDays);
									}
								}
							}
						}
						
						if(false == string.IsNullOrEmpty(limitedMessage))
						{
							MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, limitedMessage);
							return;
						}
					}
				}

				// Repeats the billing lock test so a second Buy press cannot start another in-app
				// purchase.
				if(0 == _designShop._sellType 
					&& Application.isMobilePlatform
					&& AndroidPluginManager._billingLock)
				{
					return;
				}

                // Real-money rows pick the product id by platform; with no IAP row the press does
                // nothing and the popup stays open, and non-mobile players only get a message.
                if(0 == _designShop._sellType)
                {
					if(Application.isMobilePlatform)
					{
						DesignShopIAP shopIAP = null;

						if(Application.platform == RuntimePlatform.Android)
						{
							shopIAP = TableManager.Instance.getShopIAP(_designShop._androidProductId);
						}
						else if(Application.platform == RuntimePlatform.IPhonePlayer)
						{
							shopIAP = TableManager.Instance.getShopIAP(_designShop._iosProductId);
						}

						if(null != shopIAP)
						{
							DownLoadEnvironment(shopIAP);
						}
						return;
					}
					else
					{
						string strMessage = string.Format("{0} {1}", TableManager.String(60014), TableManager.String(50306));
        				InstanceMsg.Instance.AddMsg(strMessage, InstanceMsg.Position.Top);
						return;
					}

                }
                else if(-1 == _designShop._sellType)
                {

					int type = 0;
					if(2 == _designShop._itemType)
					{
						type = 0;
					}
					else if(3 == _designShop._itemType)
					{
						type = 1;
					}
					else if(1 == _designShop._itemType)
					{
						type = 2;
					}
					else
					{
						string strMessage = string.Format("{0} {1}", TableManager.String(60014), TableManager.String(50306));
        				InstanceMsg.Instance.AddMsg(strMessage, InstanceMsg.Position.Top);
						return;
					}

					if(_isAds)
					{
						return;
					}

					// Set before the ad is shown, so Close and further Buy presses are ignored
					// while it stays set.
					_isAds = true;
					Ads(type, _designShop._id);

					return ;
                }
                // Item-paid rows: the request carries the shop id and chosen count, and the popup
                // closes right after it is sent.
                WWWBuyItem www = WebConnector.Instance.Add<WWWBuyItem>();
                www._inputParam._shopId = _designShop._id;
                www._inputParam._buyCount = _curCount;
                www.Req();
			}

			PopupManager.Instance.Close(gameObject);
		}
		else if(btn.gameObject.name.Equals("Minus"))
		{
			// Example with _maxCount 4: going from 3 to 2 writes a slider value of 1/4, which the
			// lock keeps from being turned back into a count.
			_sliderChangeLock = true;

			_curCount = _curCount - 1;
			if(_curCount <= 1) {
				_curCount = 1;
				_countSlider.value = 0;
			}
			else {
				_countSlider.value = (float)(_curCount - 1) / _maxCount;
			}

			_sliderChangeLock = false;

			UpdateCount();
		}
		else if(btn.gameObject.name.Equals("Plus"))
		{
			_sliderChangeLock = true;

			_curCount = _curCount + 1;
			// Clamps at _maxCount + 1 and pins the slider at 1; with _maxCount 0 the clamp is hit
			// at once, so the division below never sees 0.
			if(_maxCount + 1 <= _curCount) {
				_curCount = _maxCount + 1;
				_countSlider.value = 1;
			}
			else {
				_countSlider.value = (float)(_curCount - 1) / _maxCount;
			}

			_sliderChangeLock = false;

			UpdateCount();
		}
		else if(btn.gameObject.name.Equals("ProbabilityInfo"))
		{
			Log.Normal("ProbabilityInfo");
		}
	}

	/// <summary>
	/// Starts a real-money purchase: saves the IAP row, shows the shop indicator and requests the
	/// environment config, whose result arrives in EndEnvironment.
	/// </summary>
	public void DownLoadEnvironment(DesignShopIAP designShopIAP)
	{
		_currentIAP = designShopIAP;
		WWWData.createShopIndicator();
		WebConfigManager.Instance.GetDownLoadEnvironment(EndEnvironment);
	}

	/// <summary>
	/// The indicator is removed on every exit except a started purchase.
	/// </summary>
	public void EndEnvironment(bool isResult)
	{
		if(false == isResult)
		{
			WWWData.removeShopIndicator();
			return;
		}

		// A non-empty IAP_BLOCK_MSG blocks the purchase and is shown as it is.
		string iabBlockMsg = Global.Instance.GetEnvironmentConfig("IAP_BLOCK_MSG");
		if(0 < iabBlockMsg.Length)
		{
			//block
			WWWData.removeShopIndicator();
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, iabBlockMsg);
			return;
		}

		// IOS BUY_DEL
		bool bIOSBuyDel = false;
		// IOS_BUY_DEL equal to "1" lets the purchase go ahead without any login; otherwise a
		// Facebook login or a signed-in game service is needed.
		string strIOSBuyDel = Global.Instance.GetEnvironmentConfig("IOS_BUY_DEL");
		if(0 < strIOSBuyDel.Length)
		{
			if("1" == strIOSBuyDel)
			{
				bIOSBuyDel = true;
			}
			else
			{
				bIOSBuyDel = false;
			}
		}

		bool bGamePlatformIdp = false;
		if(true == bIOSBuyDel)
		{
			bGamePlatformIdp = true;
		}

		//check facebook
		if(false == bGamePlatformIdp)
		{
	        if(true == FacebookManager.IsLogin)
			{
				bGamePlatformIdp = true;
			}
		}

		// check gpgl or gcenter
		if(false == bGamePlatformIdp)
		{
			// On iPhone a signed-in game service counts only with a non-empty login id.
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
		        if(true == GameServicesManager.Instance.IsAuthenticated())
				{
					bGamePlatformIdp = true;
				}
                // userID is empty (not allowed)
                if(0 == GameServicesManager.LoginID.Length)
                {
                    bGamePlatformIdp = false;
                }

            }
			else
			{
		        if(true == GameServicesManager.Instance.IsAuthenticated())
				{
					bGamePlatformIdp = true;
				}
			}
		}

		if(true == bGamePlatformIdp)
		{
			// The billing lock set here makes Close and Buy ignore presses on real-money rows.
			AndroidBilling.GetInstance().InAppBuyItem(_currentIAP._productValue);
			AndroidPluginManager._billingLock = true;
		}
		else
		{
			WWWData.removeShopIndicator();
			// Without any login the player is told so, and On53608 then opens the options popup.
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 53608, On53608);
		}
	}

	public void On53608(GameObject popupObj, UIButton btn)
	{
		MsgBox.Instance.Close(popupObj);

		PopupOption popupOption = PopupManager.Instance.Show<PopupOption>(PopupManager.PopupType.Option);
		popupOption.InitPopup();
	}

	/// <summary>
	/// Saves type and shop id for the later report, then shows the ad with OnAds as its callback.
	/// </summary>
	public void Ads(int type, int shopId)
	{
		_adsType = type;
		_adsShopId = shopId;

		AdsIntegration.Instance.Show((AdsIntegration.eType)type, OnAds);
	}

	/// <summary>
	/// The ad play is still reported with the saved type and shop id after the failure box is
	/// dismissed.
	/// </summary>
	public void OnAdsNotShow(GameObject popupObj, UIButton btn)
	{
		WWWPlayAds www = WebConnector.Instance.Add<WWWPlayAds>();
		www._inputParam._type = _adsType;
		www._inputParam._shopId = _adsShopId;
		www.Req();

		MsgBox.Instance.Close(popupObj);
	}

	/// <summary>
	/// Only result 0 clears _isAds and closes the popup; for other results _isAds stays set and the
	/// popup stays open, and any value but 0 and 2 sends the report at once.
	/// </summary>
	public void OnAds(int result)
	{
		//0 == 광고준비중, 1 == 광고성공, 2 == 광고실패
		if(0 == result)
		{
			_isAds = false;

        	MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 53603);
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);

		}
		else if(2 == result)
		{
        	MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, 53604, OnAdsNotShow);
		}
		else
		{
			WWWPlayAds www = WebConnector.Instance.Add<WWWPlayAds>();
			www._inputParam._type = _adsType;
			www._inputParam._shopId = _adsShopId;
			www.Req();
		}
	}
}

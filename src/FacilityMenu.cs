/*
 * Runs the pop-up indicator menu for one facility slot in either the town scene or the guild agit
 * scene, and acts on that menu's buttons. Init reads the slot number from the object's name, adds
 * the indicator prefab as a hidden child, and names Message as the button handler. Message checks
 * whether the action is allowed, then picks an action by button name, or opens and closes the menu
 * when the facility itself is tapped. ShowMenu and the action methods play clips through
 * ChangeMenuAnimation, and every clip except the two In clips hides the menu when it ends. Update
 * closes the open menu when a touch ends outside this facility.
 */
using UnityEngine;

public class FacilityMenu : MonoBehaviour
{
	public enum Type
	{
		None,
		Town,
		Agit,
	}

	/// <summary>
	/// Set once by Init and used in every method to choose between the town branch and the agit
	/// branch.
	/// </summary>
	private Type _type;
	/// <summary>
	/// Parsed from the GameObject's name in Init, so that name must be a decimal integer that fits
	/// a short. For example, an object named "12" gets slot 12; a name like "Slot12" makes
	/// short.Parse throw.
	/// </summary>
	public short _slot;

	private GameObject _menu;
	/// <summary>
	/// Set when a profit request is sent and cleared by EndEffect, so Reward taps are ignored while
	/// the effect plays.
	/// </summary>
	private bool _isReward;
	/// <summary>
	/// Only looked up for Town; it stays null for Agit, and EndEffect checks for that.
	/// </summary>
	private GameObject _reward;

	void Update()
	{
		// _menu exists only after Init, so touches before then are ignored.
		if (_menu == null) return;
		
		// Only the end of the first touch is checked; mouse clicks never reach CheckMenu.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				CheckMenu();
			}
		}
	}

	public void Init(Type type)
	{
		_type = type;
		_slot = short.Parse(gameObject.name);
		_isReward = false;
		
		if (_type == Type.Town)
		{
			// A Town facility object must have a direct child named "Reward", or the .gameObject
			// access throws.
			_reward = transform.Find("Reward").gameObject;
		}

		GameObject menu = ResManager.GetObject("Town/", "Prefab_Town_Indicator");
		_menu = NGUITools.AddChild(gameObject, menu);
		_menu.name = "Menu";
		// The menu starts hidden and appears only through ShowMenu(true).
		_menu.SetActive(false);

		// Message is the method named as the button target; its UIButton argument is the pressed
		// button.
		SceneDirector.BuildButtonMessage(gameObject, this, "Message");
	}

	void CheckMenu()
	{
		// Nothing needs closing if the menu isn't visible.
		if (!_menu.activeInHierarchy)
			return;

		// A touch that ends on nothing the UI camera hit closes the menu.
		if (UICamera.lastHit.collider == null)
		{
			ShowMenu(false);
			return;
		}

		// A hit on this facility or any of its children, including the menu's own buttons, keeps
		// the menu open so the button press can act. A hit on another facility closes this one.
		FacilityMenu touchedMenu = UICamera.lastHit.collider.transform.GetComponentInParent<FacilityMenu>();
		if (touchedMenu != null && touchedMenu.gameObject == gameObject)
			return;

		ShowMenu(false);
	}

	public void ShowMenu(bool isShow)
	{
		// In a select mode, a tap doesn't open the menu. BuildSelect shows message 65514 instead,
		// and MoveSelect takes this slot as the chosen position. Both return before the menu is
		// shown.
		if (isShow)
		{		
			if (_type == Type.Town)
			{
				TownScene townScene = SceneDirector.GetCurScene() as TownScene;

				if (townScene.GetSelectMode() == TownScene.SelectMode.BuildSelect)
				{
					InstanceMsg.Instance.AddMsg(65514, InstanceMsg.Position.Top);
					return;
				}
				else if (townScene.GetSelectMode() == TownScene.SelectMode.MoveSelect)
				{
					townScene.SelectPosition(_slot);
					return;
				}
			}
			else if (_type == Type.Agit)
			{
				GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
				
				if (agitScene.GetSelectMode() == GuildAgitScene.SelectMode.BuildSelect)
				{
					InstanceMsg.Instance.AddMsg(65514, InstanceMsg.Position.Top);
					return;
				}
				else if (agitScene.GetSelectMode() == GuildAgitScene.SelectMode.MoveSelect)
				{
					agitScene.SelectPosition(_slot);
					return;
				}
			}
		}

		if (isShow)
		{
			_menu.SetActive(true);
			
			if (_type == Type.Town)
			{
				// Town uses the _1 clip variants when EnableFacilityThema is true; Agit always
				// uses the base clips.
				if (TableManager.Instance.EnableFacilityThema())
				{
					ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_In_1);
				}
				else
				{
					ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_In);
				}
			}
			else if (_type == Type.Agit)
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_In);
			}
		}
		else
		{
			// Hiding only starts the Out clip; EndIndicator deactivates the menu when the clip
			// finishes.
			if (_type == Type.Town)
			{
				if (TableManager.Instance.EnableFacilityThema())
				{
					ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Out_1);
				}
				else
				{
					ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Out);
				}
			}
			else if (_type == Type.Agit)
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Out);
			}
		}
	}

	/// <summary>
	/// ChangeMenuAnimation passes the member name through ToString as the clip name, so renaming a
	/// member changes which clip it asks for.
	/// </summary>
	public enum MenuAnimation
	{
		Ani_Town_Indicator_In,
		Ani_Town_Indicator_Info,
		Ani_Town_Indicator_Move,
		Ani_Town_Indicator_Filp,
		Ani_Town_Indicator_Out,
		Ani_Town_Indicator_In_1,
		Ani_Town_Indicator_Info_1,
		Ani_Town_Indicator_Move_1,
		Ani_Town_Indicator_Filp_1,
		Ani_Town_Indicator_Thema_1,
		Ani_Town_Indicator_Out_1,
	}
	
	private void ChangeMenuAnimation(MenuAnimation ani)
	{
		if (_menu == null)
			return;

		Animation animation = _menu.GetComponent<Animation>();
		// Asking for the clip that is already playing does nothing, so repeated taps don't restart
		// it.
		if (animation.IsPlaying(ani.ToString()))
			return;
		
		// The old sequence is destroyed and the current clip stopped before one new
		// AnimationSequence is added.
		AnimationSequence aniSequence = _menu.GetComponent<AnimationSequence>();
		if (aniSequence != null)
			Destroy(aniSequence);
		
		if (animation.isPlaying)
			animation.Stop();
		
		aniSequence = _menu.AddComponent<AnimationSequence>();
		// The In clips end in EndIndicatorIn, which leaves the menu visible. Every other clip
		// (Out, Info, Move, Flip, Thema) ends in EndIndicator, which hides it.
		if (ani == MenuAnimation.Ani_Town_Indicator_In || ani == MenuAnimation.Ani_Town_Indicator_In_1)
		{
			aniSequence.PlaySequence(ani.ToString(), EndIndicatorIn);
		}
		else
		{
			aniSequence.PlaySequence(ani.ToString(), EndIndicator);
		}
	}
	
	/// <summary>
	/// Empty on purpose, so the menu stays shown after it opens.
	/// </summary>
	private void EndIndicatorIn(GameObject obj)
	{
	}
	
	private void EndIndicator(GameObject obj)
	{
		_menu.SetActive(false);
	}
	
	/// <summary>
	/// For Town, opens the popup that matches the facility's design; for Agit, checks expiry first
	/// and then requests the facility data.
	/// </summary>
	void OnInfo()
	{
		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				Town town = Global.Instance.GetInventory().GetTownFacility(_slot);
				// An _idx of 0 marks an empty slot, and nothing opens for it.
				if (town._idx == 0)
					return;

				DesignFacility design = TableManager.Instance.GetFacility(town._facilityId);
				DesignFacility desPub = TableManager.Instance.GetFacilityPub();

				// The pub is matched by id before any _type test, so it always gets PopupPub.
				if (town._facilityId == desPub._index)
				{
					PopupPub popup = PopupManager.Instance.Show<PopupPub>(PopupManager.PopupType.Pub);
					popup.InitPopup();
				}
				else if ((design._type == 3 || design._type == 11) && 0 < design._productionType)
				{
					if (design._type == 11)
					{
						PopupFacility2 popup = PopupManager.Instance.Show<PopupFacility2>(PopupManager.PopupType.Facility2);
						popup.InitPopup(town._facilityId, _slot, 0);
					}
					else
					{
						PopupFacility popup = PopupManager.Instance.Show<PopupFacility>(PopupManager.PopupType.Facility);
						popup.InitPopup(town._facilityId, _slot, 0);
					}
				}
				else if (design._type == 6 || design._type == 7)
				{
					PopupFacilityInfoSpecial popup = PopupManager.Instance.Show<PopupFacilityInfoSpecial>(PopupManager.PopupType.FacilityInfo_Special);
					popup.InitPopup(town._facilityId, _slot);
				}
				else if (design._type == 8)
				{
					PopupAlchemy popup = PopupManager.Instance.Show<PopupAlchemy>(PopupManager.PopupType.Alchemy);
					popup.InitPopup(town._facilityId);
				}
				else
				{
					PopupFacilityInfo popup = PopupManager.Instance.Show<PopupFacilityInfo>(PopupManager.PopupType.FacilityInfo);
					popup.InitPopup(town._facilityId, _slot);
				}

				// The menu is only shown in editor mode, so only then does the Info clip play, and
				// it hides the menu when it ends.
				if (TownScene._editorMode == TownScene.EditorMode.On)
				{
					if (TableManager.Instance.EnableFacilityThema())
					{
						ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Info_1);
					}
					else
					{
						ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Info);
					}
				}
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				AgitFacilityPramOutPutData facility = Global.Instance._GameData._agit.GetFacility(_slot);
				if (facility._idx == 0)
					return;

				// nowTime is UTC plus nine hours. It is checked against _timeActive for an active
				// facility and against _timeLimit otherwise. A difference of 0 ms or less counts
				// as expired, so a limit equal to nowTime is already expired.
				System.DateTime nowTime = System.DateTime.UtcNow.AddHours(9.0);
				if (facility._isActive)
				{
					if ((facility._timeActive - nowTime).TotalMilliseconds <= 0)
					{
						// Only the guild owner sends the destroy request; anyone else sees message
						// 53733. In both cases the method returns without fetching.
						if (Global.Instance._GameData._agit._position == PopupGuildDetail.ePosition.owner)
						{
							WWWAgitFacilityDestroy www = WebConnector.Instance.Add<WWWAgitFacilityDestroy>();
							www._inputParam._idx = facility._idx;
							www._inputParam._guildId = facility._guildId;
							www._inputParam._facilityId = facility._facilityId;
							www.Req();
						}
						else
						{
							InstanceMsg.Instance.AddMsg(53733, InstanceMsg.Position.Top);
						}

						return;
					}
				}
				else
				{
					if ((facility._timeLimit - nowTime).TotalMilliseconds <= 0)
					{
						if (Global.Instance._GameData._agit._position == PopupGuildDetail.ePosition.owner)
						{
							WWWAgitFacilityDestroy www = WebConnector.Instance.Add<WWWAgitFacilityDestroy>();
							www._inputParam._idx = facility._idx;
							www._inputParam._guildId = facility._guildId;
							www._inputParam._facilityId = facility._facilityId;
							www.Req();
						}
						else
						{
							InstanceMsg.Instance.AddMsg(53733, InstanceMsg.Position.Top);
						}

						return;
					}
				}

				// Reached only when the facility has not expired.
				WWWAgitFacilityGet web = WebConnector.Instance.Add<WWWAgitFacilityGet>();
				web._inputParam._idx = facility._idx;
				web._inputParam._guildId = facility._guildId;
				web._inputParam._slot = facility._slot;
				web._inputParam._facilityId = facility._facilityId;
				web.Req();

				if (GuildAgitScene._editorMode == GuildAgitScene.EditorMode.On)
				{
					ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Info);
				}
			}
		}

	}

	/// <summary>
	/// Puts the scene into MoveSelect with this slot as the source. The next facility tap (through
	/// ShowMenu) or Select button (through FacilitySelect) gives the target.
	/// </summary>
	void OnMove()
	{
		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				townScene.SetSelectMode(TownScene.SelectMode.MoveSelect, _slot);
			}

			if (TableManager.Instance.EnableFacilityThema())
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Move_1);
			}
			else
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Move);
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				agitScene.SetSelectMode(GuildAgitScene.SelectMode.MoveSelect, _slot);
			}
			
			ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Move);
		}
	}

	/// <summary>
	/// Town sends a rotate request for this slot. Agit sends a move request that keeps the slot and
	/// flips the direction.
	/// </summary>
	void OnRotate()
	{
		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				Town town = Global.Instance.GetInventory().GetTownFacility(_slot);

				WWWFacilityRotate www = WebConnector.Instance.Add<WWWFacilityRotate>();
				www._inputParam._facilityId = town._facilityId;
				www._inputParam._slot = _slot;
				www.Req();
			}

			if (TableManager.Instance.EnableFacilityThema())
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Filp_1);
			}
			else
			{
				ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Filp);
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				AgitFacilityPramOutPutData facility = Global.Instance._GameData._agit.GetFacility(_slot);
				
				WWWAgitFacilityMove www = WebConnector.Instance.Add<WWWAgitFacilityMove>();
				www._inputParam._guildId = facility._guildId;
				www._inputParam._beforeSlot = facility._slot;
				www._inputParam._afterSlot = 0;
				// A direction of 0 becomes 1, and any other value becomes 0.
				www._inputParam._direction = (facility._direction == 0)?(byte)1:(byte)0;
				www.Req();
			}

			ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Filp);
		}
	}

	/// <summary>
	/// Only Town has a theme action; for Agit this does nothing.
	/// </summary>
	void OnThema()
	{
		if (_type == Type.Town)
		{
			PopupShopFacilityThema popup = PopupManager.Instance.Show<PopupShopFacilityThema>(PopupManager.PopupType.ShopFacilityThema);
			popup.InitPopup(_slot);
			ChangeMenuAnimation(MenuAnimation.Ani_Town_Indicator_Thema_1);
		}
	}

	/// <summary>
	/// First checks the gates: a Town tap during an expedition shows message 60485, and an Agit tap
	/// when CheckMyAgit is false shows 53736. Then it dispatches by button name. A press on a
	/// button with none of the listed names falls to the last two branches.
	/// </summary>
	void Message(UIButton btn)
	{
		if (_type == Type.Town)
		{
			if (Global.Instance._GameData._expeditionInfo._isExpedition)
			{
				InstanceMsg.Instance.AddMsg(60485, InstanceMsg.Position.Top);
				return;
			}
		}
		else if (_type == Type.Agit)
		{
			if (!Global.Instance._GameData._agit.CheckMyAgit())
			{
				InstanceMsg.Instance.AddMsg(53736, InstanceMsg.Position.Top);
				return;
			}
		}

		if (btn.gameObject.name.Equals("info_circle"))
		{
			OnInfo();
		}
		else if (btn.gameObject.name.Equals("move_circle"))
		{
			OnMove();
		}
		else if (btn.gameObject.name.Equals("flip_circle"))
		{
			OnRotate();
		}
		else if (btn.gameObject.name.Equals("change_thema"))
		{
			OnThema();
		}
		else if (btn.gameObject.name.Equals("Reward"))
		{
			if (_isReward) return;

			if (_type == Type.Town)
			{
				TownScene townScene = SceneDirector.GetCurScene() as TownScene;
				if (townScene != null)
				{
					Town town = Global.Instance.GetInventory().GetTownFacility(_slot);
					if (town._idx == 0)
						return;
					
					// A full inventory refuses the claim before _isReward is set, so the player
					// can try again later.
					if (Global.Instance._GameData.isItemFull(0))
					{
						InstanceMsg.Instance.AddMsg(TableManager.String(55702), InstanceMsg.Position.Center);
						return;
					}
					
					// Set before the request so a second tap is ignored until EndEffect clears it.
					_isReward = true;

					WWWProfitFacility www = WebConnector.Instance.Add<WWWProfitFacility>();
					town.Copy(ref www._inputParam._data);
					www._reqButton = btn;
					www.Req();

					// The "effect" child plays FxDestroy_1.3sec, and EndEffect runs when that
					// sequence ends.
					GameObject effect = btn.transform.Find("effect").gameObject;
					effect.SetActive(true);

					AnimationSequence ani = effect.AddComponent<AnimationSequence>();
					ani.PlaySequence("FxDestroy_1.3sec", EndEffect);
				}
			}
		}
		else if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				if (TownScene._editorMode == TownScene.EditorMode.Off)
				{
					OnInfo();
				}
				else
				{
					if (_menu.activeInHierarchy)
						ShowMenu(false);
					else
						ShowMenu(true);
				}
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				// Non-owners always get the info popup; only the owner can toggle the menu in
				// editor mode.
				if (Global.Instance._GameData._agit._position == PopupGuildDetail.ePosition.owner)
				{
					if (GuildAgitScene._editorMode == GuildAgitScene.EditorMode.Off)
					{
						OnInfo();
					}
					else
					{
						if (_menu.activeInHierarchy)
							ShowMenu(false);
						else
							ShowMenu(true);
					}
				}
				else
				{
					OnInfo();
				}
			}
		}
	}

	/// <summary>
	/// Clears the reward lock, hides the Town reward marker, and hides the effect object that was
	/// passed in.
	/// </summary>
	void EndEffect(GameObject obj)
	{
		_isReward = false;
		
		if (_type == Type.Town && _reward != null)
		{
			_reward.SetActive(false);
		}

		obj.SetActive(false);
	}
}

/*
 * Handles taps while a town or agit scene is choosing a position. Init finds the background's
 * ScrollItem and PinchZoom and names SelectPosition as the button target. SelectPosition reads the
 * slot from the button's hierarchy and passes it to the current scene. Update leaves select mode
 * when a touch ends on anything other than an object named "Select", but skips the touch end that
 * follows a scroll or pinch.
 */
using UnityEngine;

public class FacilitySelect : MonoBehaviour
{
	public enum Type
	{
		None,
		Town,
		Agit,
	}

	private Type _type;

	/// <summary>
	/// Set by Update while scrolling or pinching. The next CheckMenu consumes it and returns, so
	/// the touch end of a drag or zoom doesn't cancel selection.
	/// </summary>
	private bool _ignoreCheck;
	private ScrollItem _scrollItem;
	private PinchZoom _pinchZoom;

	void Update()
	{
		if (_scrollItem != null && _scrollItem.mStarted) _ignoreCheck = true;
		if (_pinchZoom != null && _pinchZoom.IsScaling()) _ignoreCheck = true;
		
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

		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;

			GameObject town = townScene._townRoot.transform.Find("BackgroundRoot").Find("Town").gameObject;

			_scrollItem = town.GetComponent<ScrollItem>();
			_pinchZoom = town.GetComponent<PinchZoom>();
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			
			GameObject agit = agitScene._agitRoot.transform.Find("BackgroundRoot").Find("Agit").gameObject;
			
			_scrollItem = agit.GetComponent<ScrollItem>();
			_pinchZoom = agit.GetComponent<PinchZoom>();
		}

		SceneDirector.BuildButtonMessage(gameObject, this, "SelectPosition");
	}
	
	void CheckMenu()
	{
		if (_ignoreCheck) 
		{
			_ignoreCheck = false;
			return;
		}
		
		// Unlike FacilityMenu, a touch on nothing keeps the select mode.
		if (UICamera.lastHit.collider == null) 
			return;

		if (UICamera.lastHit.collider.gameObject.name.Equals("Select"))
			return;

		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				// Any other hit leaves select mode and passes slot 0.
				townScene.SetSelectMode(TownScene.SelectMode.None, 0);
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				agitScene.SetSelectMode(GuildAgitScene.SelectMode.None, 0);
			}
		}
	}

	public void SelectPosition(UIButton btn)
	{
		// The slot comes from the name of the button's great-grandparent, which must be a decimal
		// short. For example, a button three levels under an object named "7" selects slot 7.
		short slot = short.Parse(btn.transform.parent.parent.parent.name);

		if (_type == Type.Town)
		{
			TownScene townScene = SceneDirector.GetCurScene() as TownScene;
			if (townScene != null)
			{
				townScene.SelectPosition(slot);
			}
		}
		else if (_type == Type.Agit)
		{
			GuildAgitScene agitScene = SceneDirector.GetCurScene() as GuildAgitScene;
			if (agitScene != null)
			{
				agitScene.SelectPosition(slot);
			}
		}
	}
}

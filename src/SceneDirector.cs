using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Changes scenes and routes button clicks and the back key.
/// A scene named "X" is the root object "X" holding the component XScene.
/// </summary>
public class SceneDirector : MonoBehaviour
{
	public enum LoadingType
	{
		None,
		Fade,
		FadeEffect,
	}

	private static SceneDirector _instance = null;
	private static SceneBase _curScene = null;

	public static SceneDirector Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject("SceneDirector");
				_instance = obj.AddComponent<SceneDirector>();
			}
			return _instance;
		}
	}

	public void InitSceneDirector()
	{
		ChangeScreen();
	}

	/// <summary>
	/// Applies the FullScreen option.
	/// </summary>
	public void ChangeScreen()
	{
		Screen.fullScreen = Option.GetOption(Option.OptionType.FullScreen, 0) == 1;
	}

	public static SceneBase GetCurScene()
	{
		if (_curScene == null)
			return null;
		return _curScene;
	}

	/// <summary>
	/// Destroys the current scene and makes the root object `name` holding `<name>Scene`,
	/// then calls InitScene and EnterScene.
	/// </summary>
	public static void ChangeScene(string name, LoadingType type = LoadingType.None)
	{
		Log.Normal("SceneDirector.ChangeScene " + name);

		Type sceneType = Type.GetType(name + "Scene");
		if (sceneType == null || !typeof(SceneBase).IsAssignableFrom(sceneType))
		{
			Log.Error("SceneDirector.ChangeScene no scene class " + name + "Scene");
			return;
		}

		// Make sure the director runs the back key from the first frame on.
		SceneDirector director = Instance;

		// The open popups belong to the scene that goes.
		PopupManager.Instance.CloseAll();

		if (_curScene != null)
		{
			GameObject.Destroy(_curScene.gameObject);
		}
		_curScene = null;

		GameObject root = new GameObject(name);
		SceneBase scene = (SceneBase)root.AddComponent(sceneType);
		scene._root = root;
		_curScene = scene;

		scene.InitScene();
		// The scene may have changed again while it initialised.
		if (_curScene == scene)
		{
			scene.EnterScene();
		}
	}

	/// <summary>
	/// Gives every UIButton under root an onClick that calls target.method(UIButton) with that button.
	/// </summary>
	public static void BuildButtonMessage(GameObject root, MonoBehaviour target, string method)
	{
		if (root == null)
			return;

		UIButton[] buttons = root.GetComponentsInChildren<UIButton>(true);
		foreach (UIButton btn in buttons)
		{
			EventDelegate del = new EventDelegate(target, method);
			del.parameters[0].value = btn;
			btn.onClick.Clear();
			btn.onClick.Add(del);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackKey();
		}
	}

	/// <summary>
	/// The back key: the topmost popup's close if one is open, else the scene's AndroidBackButton.
	/// </summary>
	public void OnBackKey()
	{
		if (PopupManager.Instance.BackKey())
			return;

		if (_curScene != null)
		{
			_curScene.AndroidBackButton();
		}
	}
}

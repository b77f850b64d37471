using UnityEngine;

/// <summary>
/// Base of every scene. SceneDirector makes the scene's root object, sets _root and calls
/// InitScene then EnterScene.
/// </summary>
public class SceneBase : MonoBehaviour
{
	public GameObject _root;

	/// <summary>
	/// SE volume of the scene's UI sounds.
	/// </summary>
	public float _uiSoundVolume = 1.0f;

	public SceneBase() { }

	public virtual void InitScene()
	{
	}

	public virtual void EnterScene()
	{
	}

	public virtual void InitSceneStart()
	{
	}

	public virtual void InitSceneEnd()
	{
	}

	public virtual void EnterSceneStart()
	{
	}

	public virtual void EnterSceneEnd()
	{
	}

	/// <summary>
	/// The device's back key when no popup is open. true = handled.
	/// </summary>
	public virtual bool AndroidBackButton()
	{
		return false;
	}

	/// <summary>
	/// Applies the SE volume to the scene's UI sounds.
	/// </summary>
	public void UpdateALLUIPlaySoundVolume(float volume)
	{
		_uiSoundVolume = volume;
	}
}

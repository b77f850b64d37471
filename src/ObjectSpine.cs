using UnityEngine;

/// <summary>
/// Shows a unit's spine model (Prefab_ObjectSpine). The Spine renderer is not part of this build, so
/// the component keeps what it is told to show: model, animation, facing and render queue.
/// </summary>
public class ObjectSpine : MonoBehaviour
{
	public enum Animation
	{
		idle,
	}

	public string _spineFolder;
	public string _spineData;
	public Animation _animation = Animation.idle;
	public bool _flipX;
	public int _renderQValue;
	public UISprite _renderTarget;

	public void Init( string spineFolder, string spineData, Animation anim, UISprite renderTarget )
	{
		_spineFolder = spineFolder;
		_spineData = spineData;
		_renderTarget = renderTarget;
		_animation = anim;
	}

	public void SetFlipX( bool flip )
	{
		_flipX = flip;
	}

	public void SetRenderQValue( int value )
	{
		_renderQValue = value;
	}
}

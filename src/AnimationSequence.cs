using UnityEngine;

/// <summary>
/// Plays an Animation clip on its object and calls back with the object when the clip ends.
/// The clip "FxDestroy" removes the object afterwards.
/// </summary>
public class AnimationSequence : MonoBehaviour
{
	public delegate void Callback(GameObject obj);

	private const string DESTROY_CLIP = "FxDestroy";

	private Animation _animation;
	private string _clipName;
	private Callback _callback;
	private bool _isPlaying = false;

	public void PlaySequence(string clipName)
	{
		PlaySequence(clipName, null);
	}

	public void PlaySequence(string clipName, Callback callback)
	{
		_clipName = clipName;
		_callback = callback;

		_animation = GetComponent<Animation>();
		if (_animation == null)
		{
			_animation = gameObject.AddComponent<Animation>();
		}
		_animation.Play(clipName);
		_isPlaying = true;
	}

	void Update()
	{
		if (!_isPlaying)
			return;
		if (_animation != null && _animation.IsPlaying(_clipName))
			return;

		_isPlaying = false;

		if (_callback != null)
		{
			_callback(gameObject);
		}

		if (_clipName.Equals(DESTROY_CLIP))
		{
			Destroy(gameObject);
		}
	}
}

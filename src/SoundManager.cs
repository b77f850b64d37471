using UnityEngine;

/// <summary>
/// BGM and SE volumes, kept on the device. No sound is played in this build.
/// </summary>
public class SoundManager
{
	private const string KEY_BGM = "Sound_BGMVolume";
	private const string KEY_SE = "Sound_SEVolume";

	private static SoundManager _instance = null;

	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SoundManager();
				_instance.LoadVolume();
			}
			return _instance;
		}
	}

	private float _bgmVolume = 1.0f;
	private float _seVolume = 1.0f;

	private void LoadVolume()
	{
		_bgmVolume = PlayerPrefs.GetFloat(KEY_BGM, 1.0f);
		_seVolume = PlayerPrefs.GetFloat(KEY_SE, 1.0f);
	}

	/// <summary>
	/// Loads the sounds and the saved volumes.
	/// </summary>
	public void LoadSound()
	{
		LoadVolume();
	}

	public float GetBGMVolume()
	{
		return _bgmVolume;
	}

	public float GetSEVolume()
	{
		return _seVolume;
	}

	public void SetBGMVolume(float volume)
	{
		_bgmVolume = Mathf.Clamp01(volume);
	}

	public void SetSEVolume(float volume)
	{
		_seVolume = Mathf.Clamp01(volume);
	}

	/// <summary>
	/// Plays the check sound at the SE volume.
	/// </summary>
	public void PlayCheckSE()
	{
		Log.Normal("SoundManager.PlayCheckSE " + _seVolume);
	}

	public void SaveVolum()
	{
		PlayerPrefs.SetFloat(KEY_BGM, _bgmVolume);
		PlayerPrefs.SetFloat(KEY_SE, _seVolume);
		PlayerPrefs.Save();
	}
}

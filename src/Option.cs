/*
 * Reads and writes the player's settings in PlayerPrefs, each under "Option_" plus the setting's
 * enum name, as a string or an int, while the language has its own key "Option_Language". Every
 * setter saves at once, so a change stays even if the app stops right after.
 */
using UnityEngine;

/// <summary>
/// The player's settings, kept on the device (PlayerPrefs).
/// </summary>
public static class Option
{
	/// <summary>
	/// The key is built from the member's name, so renaming a member leaves its saved value unread.
	/// </summary>
	public enum OptionType
	{
		Read_Permission,
		TownEditorMode,
		PushPubUpdate,
		PushSearchWorldComplete,
		PushFullReport,
		LowQuality,
		ScreenSleep,
		Boys,
		FullScreen,
	}

	/// <summary>
	/// The int values are the codes of USING_LANG ("0,2" = Korean and English).
	/// </summary>
	public enum Language
	{
		Unknown = -1,
		Korean = 0,
		Chinese = 1,
		English = 2,
		Japanese = 3,
		/// <summary>
		/// Global and Max follow Japanese, so they are 4 and 5.
		/// </summary>
		Global,
		Max,
	}

	public static string GetOption(OptionType type, string defaultValue)
	{
		return PlayerPrefs.GetString("Option_" + type.ToString(), defaultValue);
	}

	public static int GetOption(OptionType type, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt("Option_" + type.ToString(), defaultValue);
	}

	public static void SetOption(OptionType type, string value)
	{
		PlayerPrefs.SetString("Option_" + type.ToString(), value);
		PlayerPrefs.Save();
	}

	public static void SetOption(OptionType type, int value)
	{
		PlayerPrefs.SetInt("Option_" + type.ToString(), value);
		PlayerPrefs.Save();
	}

	public static Language GetLanguage()
	{
		// Gives Unknown (-1) when no language was ever stored.
		return (Language)PlayerPrefs.GetInt("Option_Language", (int)Language.Unknown);
	}

	public static void SetLanguage(Language language)
	{
		Log.Normal("Option.SetLanguage " + language.ToString());
		PlayerPrefs.SetInt("Option_Language", (int)language);
		PlayerPrefs.Save();
	}
}

// Stand-in for Unity's Application (engine not included): a desktop player; tests may pose as a device with SetForTest.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static RuntimePlatform _platform = DefaultPlatform();
		private static bool _isMobilePlatform;
		private static bool _isEditor;

		public static RuntimePlatform platform { get { return _platform; } }
		public static bool isMobilePlatform { get { return _isMobilePlatform; } }
		public static bool isEditor { get { return _isEditor; } }
		/// <summary>
		/// Only stored here; unlike Unity, which caps the frame rate with it, setting it changes
		/// nothing in this stub.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage
		{
			get { return LanguageOf(CultureInfo.CurrentUICulture); }
		}

		// GAME_DATA_DIR when set, else ~/.gamedata; the folder is made on first use.
		public static string persistentDataPath
		{
			get
			{
				// Unlike Unity, whose path depends on the platform and on the company and product
				// names, this stub ignores both.
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamedata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// Tests pose as a device or the editor; Player.Reset puts back the desktop defaults.
		public static void SetForTest(RuntimePlatform platform, bool isMobilePlatform, bool isEditor)
		{
			_platform = platform;
			_isMobilePlatform = isMobilePlatform;
			_isEditor = isEditor;
		}

		internal static void ResetForTest()
		{
			_platform = DefaultPlatform();
			_isMobilePlatform = false;
			_isEditor = false;
		}

		private static RuntimePlatform DefaultPlatform()
		{
			if (OperatingSystem.IsWindows())
				return RuntimePlatform.WindowsPlayer;
			if (OperatingSystem.IsMacOS())
				return RuntimePlatform.OSXPlayer;
			return RuntimePlatform.LinuxPlayer;
		}

		private static SystemLanguage LanguageOf(CultureInfo culture)
		{
			string n = culture.Name;
			switch (culture.TwoLetterISOLanguageName)
			{
				// Unlike Unity, which asks the operating system, this stub derives the language
				// from the current UI culture; the invariant culture, code iv, gives English.
				case "iv": return SystemLanguage.English;
				case "af": return SystemLanguage.Afrikaans;
				case "ar": return SystemLanguage.Arabic;
				case "eu": return SystemLanguage.Basque;
				case "be": return SystemLanguage.Belarusian;
				case "bg": return SystemLanguage.Bulgarian;
				case "ca": return SystemLanguage.Catalan;
				case "zh":
					if (n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO"))
						return SystemLanguage.ChineseTraditional;
					if (n.Contains("Hans") || n.EndsWith("CN") || n.EndsWith("SG"))
						return SystemLanguage.ChineseSimplified;
					return SystemLanguage.Chinese;
				case "cs": return SystemLanguage.Czech;
				case "da": return SystemLanguage.Danish;
				case "nl": return SystemLanguage.Dutch;
				case "en": return SystemLanguage.English;
				case "et": return SystemLanguage.Estonian;
				case "fo": return SystemLanguage.Faroese;
				case "fi": return SystemLanguage.Finnish;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "el": return SystemLanguage.Greek;
				case "he": return SystemLanguage.Hebrew;
				case "hu": return SystemLanguage.Hungarian;
				case "is": return SystemLanguage.Icelandic;
				case "id": return SystemLanguage.Indonesian;
				case "it": return SystemLanguage.Italian;
				case "ja": return SystemLanguage.Japanese;
				case "ko": return SystemLanguage.Korean;
				case "lv": return SystemLanguage.Latvian;
				case "lt": return SystemLanguage.Lithuanian;
				case "nb":
				case "nn":
				case "no": return SystemLanguage.Norwegian;
				case "pl": return SystemLanguage.Polish;
				case "pt": return SystemLanguage.Portuguese;
				case "ro": return SystemLanguage.Romanian;
				case "ru": return SystemLanguage.Russian;
				case "hr":
				case "sr": return SystemLanguage.SerboCroatian;
				case "sk": return SystemLanguage.Slovak;
				case "sl": return SystemLanguage.Slovenian;
				case "es": return SystemLanguage.Spanish;
				case "sv": return SystemLanguage.Swedish;
				case "th": return SystemLanguage.Thai;
				case "tr": return SystemLanguage.Turkish;
				case "uk": return SystemLanguage.Ukrainian;
				case "vi": return SystemLanguage.Vietnamese;
				default: return SystemLanguage.Unknown;
			}
		}
	}
}

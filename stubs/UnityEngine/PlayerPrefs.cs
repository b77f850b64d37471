// Stand-in for Unity's PlayerPrefs (engine not included): a JSON file PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static string _loadedFrom;
		private static Dictionary<string, object> _values = new Dictionary<string, object>();

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Reads the file again whenever the data folder has changed (GAME_DATA_DIR).
		private static Dictionary<string, object> Values
		{
			get
			{
				string path = FilePath;
				if (path == _loadedFrom)
					return _values;
				_loadedFrom = path;
				_values = new Dictionary<string, object>();
				if (File.Exists(path))
				{
					JObject o = JObject.Parse(File.ReadAllText(path));
					foreach (JProperty p in o.Properties())
					{
						if (p.Value.Type == JTokenType.Integer)
							_values[p.Name] = p.Value.Value<int>();
						else if (p.Value.Type == JTokenType.Float)
							_values[p.Name] = p.Value.Value<float>();
						else
							_values[p.Name] = p.Value.ToString();
					}
				}
				return _values;
			}
		}

		private static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}
}

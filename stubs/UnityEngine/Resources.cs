// Stand-in for Unity's Resources (engine not included): files under Resources/ beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// Set while a prefab is parsed: the objects made then are templates, never live.
		[ThreadStatic]
		internal static bool _loadingTemplate;

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		// A prefab gives a fresh template each call; Instantiate or NGUITools.AddChild makes a live copy.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			string file = Path.Combine(Root, path.Replace('\\', '/'));
			if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
			{
				if (File.Exists(file + ".prefab"))
				{
					GameObject go = PrefabParser.Parse(File.ReadAllText(file + ".prefab"), Path.GetFileName(path));
					if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
						return go;
					return go.GetComponent(systemTypeInstance);
				}
				if (systemTypeInstance != typeof(Object))
					return null;
			}
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				foreach (string ext in new[] { ".json", ".txt", ".bytes", ".csv", ".xml" })
				{
					if (File.Exists(file + ext))
					{
						TextAsset t = new TextAsset(File.ReadAllBytes(file + ext));
						t.name = Path.GetFileName(path);
						return t;
					}
				}
			}
			return null;
		}
	}
}

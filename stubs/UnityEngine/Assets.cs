// Stand-in for the Unity engine: PlayerPrefs kept in a file, and Resources read from the Resources folder
// beside the program (PNG for textures and skins, WAV for sounds).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		// One line a key: key, type letter, value, separated by tabs.
		public static void Save()
		{
			File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
		}

		public static IEnumerable<string> Lines() { return values.OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path, file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			Object o;
			if (loaded.TryGetValue(key, out o))
				return o;
			if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
				o = new AudioClip { name = name };
			else if (File.Exists(file + ".png"))
			{
				byte[] h = File.ReadAllBytes(file + ".png").Take(24).ToArray();
				// Only width and height are read, from the big-endian fields at bytes 16 to 23 of
				// the PNG header; no pixels are loaded, unlike Unity, which decodes the image.
				Texture2D t = new Texture2D((h[16] << 24) | (h[17] << 16) | (h[18] << 8) | h[19], (h[20] << 24) | (h[21] << 16) | (h[22] << 8) | h[23]);
				t.name = name;
				if (type == typeof(GUISkin))
					o = new GUISkin(name, t);
				else if (type == typeof(Texture2D) || type == typeof(Texture))
					o = t;
			}
			return loaded[key] = o;
		}
	}
}

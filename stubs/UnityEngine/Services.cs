// A stand-in for the Unity engine: saved preferences, the on-screen keyboard, web requests and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	// Kept in PlayerPrefs.txt in the working folder, one key=value a line, as on a device.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		static void Save () { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
		public static IEnumerable<string> Keys { get { return Values.Keys.OrderBy(k => k, StringComparer.Ordinal); } }
		public static int GetInt (string key) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], out v) ? v : 0; }
		public static string GetString (string key) { return Values.ContainsKey(key) ? Values[key] : ""; }
		public static void SetInt (string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void SetString (string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll () { Values.Clear(); Save(); }
	}

	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		// The keyboard opened last, which the host types into.
		public static TouchScreenKeyboard last;
		public string text;
		public bool active = true;
		public static TouchScreenKeyboard Open (string text) { return last = new TouchScreenKeyboard { text = text }; }
	}

	// A real HTTP GET, made at once, so it is done when the script yields it.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error;

		public WWW (string url)
		{
			try
			{
				HttpResponseMessage answer = client.GetAsync(url).Result;
				text = answer.Content.ReadAsStringAsync().Result;
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}

		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Resources
	{
		// What the host registers under a name.
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load (string path, Type type) { Object o; return assets.TryGetValue(path, out o) && type.IsInstanceOfType(o) ? o : null; }
	}
}

// Stand-in for the Unity engine: Application, Debug, Screen, SystemInfo, Caching, PlayerPrefs
// and LayerMask, for the Android build the game targets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Japanese = 22 }
	public enum ScreenOrientation { Portrait }

	public static class Application
	{
		static string dataPath;
		/// <summary>The data folder, made if missing as Unity does; the host sets it (default: "data"
		/// under the working directory).</summary>
		public static string persistentDataPath
		{
			// Unity chooses this folder per platform and does not allow it to be set. This stub
			// uses "data" under the working directory unless the host sets a path, and setting a
			// path reloads the prefs.
			get
			{
				var path = dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(path);
				return path;
			}
			set { dataPath = value; PlayerPrefs.Reload(); }
		}
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		/// <summary>Settable by the host to simulate a device without network.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Every URL the game asked the OS to open, oldest first.</summary>
		public static List<string> OpenedURLs { get; } = new List<string>();

		/// <summary>
		/// This stub only records and logs the URL; Unity hands it to the OS to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}
		public static void Quit() { Player.Quit(); }
		internal static void Reset()
		{
			OpenedURLs.Clear();
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		static void Write(string kind, object message)
		{
			var line = kind + message;
			Player.Logs.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 in this stub, whereas Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	/// <summary>Player preferences kept in a JSON file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		internal static void Reload() { values = null; }

		static string Get(string key, char kind) { return Values.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(2) : null; }
		static void Set(string key, char kind, string value) { Values[key] = kind + ":" + value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>The layer's index; a name not seen before gets the next free index from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for an undefined layer name; this stub instead adds the name and
			// returns a new index from 8 upward.
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			while (names.Count < 8) names.Add("");
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}

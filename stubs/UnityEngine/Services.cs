// Stand-in for the Unity engine (not an engine): Application, Screen, PlayerPrefs, Resources,
// Debug, Random, Handheld, Event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static string loadedLevelName { get; internal set; } = "";
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		/// <summary>Reachable, unless the environment variable GAME_OFFLINE is 1.</summary>
		public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
			? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Loads the level at the end of the current (or, between frames, the next) frame.</summary>
		public static void LoadLevel(string name) => EngineLoop.RequestLoad(name, null);
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); EngineLoop.RequestLoad(name, op); return op; }
		/// <summary>Sends OnApplicationQuit to every script and sets EngineLoop.QuitRequested.</summary>
		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.QuitAll(); }
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>Player preferences, kept in the file EngineLoop.PrefsFile; read on first use, written on every change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> ms_dValues;

		static Dictionary<string, object> Values
		{
			get
			{
				if (ms_dValues != null) return ms_dValues;
				ms_dValues = new Dictionary<string, object>();
				if (File.Exists(EngineLoop.PrefsFile))
					foreach (string[] a in File.ReadAllLines(EngineLoop.PrefsFile).Select(l => l.Split('\t')).Where(a => a.Length == 3))
					{
						string v = Uri.UnescapeDataString(a[2]);
						ms_dValues[Uri.UnescapeDataString(a[1])] = a[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: a[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return ms_dValues;
			}
		}

		static T Get<T>(string key, T def) => Values.TryGetValue(key, out object o) && o is T t ? t : def;
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save() => File.WriteAllLines(EngineLoop.PrefsFile, Values.Select(p =>
			(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
			+ Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
	}

	/// <summary>Assets under Resources/ beside the running assembly. Text files (.xml, .txt, .bytes)
	/// load as TextAsset; art has no files here: loading a Texture, Material or Mesh by its type gives
	/// a blank one named after the path.</summary>
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			string sBase = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string sFile = new[] { ".xml", ".txt", ".bytes" }.Select(e => sBase + e).FirstOrDefault(File.Exists);
			if (sFile != null && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(sFile)) { name = Path.GetFileName(path) };
			if (type == typeof(Texture) || type == typeof(Material) || type == typeof(Mesh))
			{
				var o = (Object)Activator.CreateInstance(type);
				o.name = Path.GetFileName(path);
				return o;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Random numbers; `seed` makes a run repeatable.</summary>
	public static class Random
	{
		static System.Random ms_oRandom = new System.Random();
		public static int seed { set => ms_oRandom = new System.Random(value); }
		public static float value => (float)ms_oRandom.NextDouble();
		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
		/// <summary>An int in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max) => max <= min ? min : ms_oRandom.Next(min, max);
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
			=> Debug.Log("Handheld.PlayFullScreenMovie " + path + " (" + controlMode + ")");
	}

	/// <summary>The GUI event being processed; nothing draws here, so it is always a repaint.</summary>
	public sealed class Event
	{
		public static Event current { get; } = new Event();
		public EventType type => EventType.Repaint;
	}
}

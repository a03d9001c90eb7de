// Stand-in for Unity's Time, Input, KeyCode, PlayerPrefs, Screen and Application: only the members
// the scripts call, plus the setters the host uses to feed time and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>
	/// Only the keys the scripts name, numbered in order; Unity's values differ (A is 97 there), so
	/// only the names carry over.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Return, KeypadEnter, Space, LeftShift, RightShift, LeftControl, RightControl,
		Minus, KeypadMinus, Equals, KeypadPlus, Semicolon, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5,
		A, D, I, J, K, L, O, P, S, U, W
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode p_Key) { return s_Held.Contains(p_Key); }
		public static bool GetKeyDown(KeyCode p_Key) { return s_Down.Contains(p_Key); }

		/// <summary>Host: a key goes down or up before the next frame.</summary>
		public static void SetKey(KeyCode p_Key, bool p_Down)
		{
			if (p_Down && s_Held.Add(p_Key)) s_Down.Add(p_Key);
			if (!p_Down) s_Held.Remove(p_Key);
		}

		internal static void EndFrame() { s_Down.Clear(); }
	}

	/// <summary>Kept in a tab-separated file, written on every change.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.txt");

		static Dictionary<string, string> Load()
		{
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]);
		}

		static void Set(string p_Key, string p_Value)
		{
			Dictionary<string, string> _prefs = Load();
			_prefs[p_Key] = p_Value;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Writes the whole file on every set; Unity keeps changes in memory and writes them on
			// quit or on Save.
			File.WriteAllLines(path, _prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string p_Key) { return Load().ContainsKey(p_Key); }
		public static int GetInt(string p_Key) { string _s; return Load().TryGetValue(p_Key, out _s) ? int.Parse(_s) : 0; }
		public static string GetString(string p_Key) { string _s; return Load().TryGetValue(p_Key, out _s) ? _s : ""; }
		public static void SetInt(string p_Key, int p_Value) { Set(p_Key, p_Value.ToString()); }
		public static void SetString(string p_Key, string p_Value) { Set(p_Key, p_Value); }
	}

	public static class Screen
	{
		public static int width;
		public static int height;

		public static void SetResolution(int p_Width, int p_Height, bool p_FullScreen) { width = p_Width; height = p_Height; }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXEditor, OSXPlayer, OSXDashboardPlayer, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
	}
}

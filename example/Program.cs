// The host's part of the program, what Unity does for the scripts: builds the scene, runs frames
// in real time (about 60 a second), takes typed commands on standard input, one a line, and prints
// what the screen shows as it changes, a line each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Last value printed for each key (an object's name, or its name plus " text", " shown" or "
	/// sprite"); a key not yet here counts as its default.
	/// </summary>
	static readonly Dictionary<string, string> s_Shown = new Dictionary<string, string>();

	public static void Main()
	{
		// Invariant culture on this and new threads, so "0.5" parses with a dot on any machine and
		// printed numbers use a dot too.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build();
		// Awake runs once the whole scene is built and wired, so every behaviour can reach the
		// others.
		PlayerLoop.Awake();

		BlockingCollection<string> _lines = new BlockingCollection<string>();
		// ReadLine blocks, so input is read on a background thread while frames run; end of input
		// queues quit, which ends the loop.
		new Thread(() =>
		{
			string _line;
			while ((_line = Console.ReadLine()) != null) _lines.Add(_line);
			_lines.Add("quit");
		}) { IsBackground = true }.Start();

		Stopwatch _clock = Stopwatch.StartNew();
		double _fLast = 0, _fWaitUntil = 0;
		List<KeyCode> _tapped = new List<KeyCode>();
		string _command;
		while (true)
		{
			// Commands are held while a wait is pending: "wait 0.5" lets frames run for half a
			// second before the next command is taken.
			while (_clock.Elapsed.TotalSeconds >= _fWaitUntil && _lines.TryTake(out _command))
			{
				// At most three words, so the last keeps its spaces: "set main._lblDelay.text 1 2"
				// gives the value "1 2".
				string[] _words = _command.Trim().Split(' ', 3);
				try
				{
					switch (_words[0])
					{
					case "quit":
						PlayerLoop.Quit();
						PrintChanges();
						return;
					case "wait": _fWaitUntil = _clock.Elapsed.TotalSeconds + double.Parse(_words[1]); break;
					case "press": Input.SetKey(Enum.Parse<KeyCode>(_words[1], true), true); break;
					case "release": Input.SetKey(Enum.Parse<KeyCode>(_words[1], true), false); break;
					case "tap":
						_tapped.Add(Enum.Parse<KeyCode>(_words[1], true));
						// A tapped key is down for the next frame only, and is released just after
						// that frame runs.
						Input.SetKey(_tapped.Last(), true);
						break;
					case "mouse": Input.mousePosition = new Vector3(float.Parse(_words[1]), float.Parse(_words[2]), 0); break;
					case "click": Click(_words[1], _words.Length > 2 ? _words[2] : null); break;
					case "set": Set(_words[1], _words[2]); break;
					case "show": Console.WriteLine(_words[1] + ": " + Show(Scene.Find(_words[1]))); break;
					case "": break;
					default: Console.WriteLine("unknown command: " + _command); break;
					}
				}
				catch (Exception e)
				{
					// Reflection wraps a script's exception in an outer one, so the inner message
					// is shown when there is one.
					Console.WriteLine("error: " + (e.InnerException ?? e).Message);
				}
			}

			double _fNow = _clock.Elapsed.TotalSeconds;
			PlayerLoop.Frame((float)(_fNow - _fLast));
			_fLast = _fNow;
			foreach (KeyCode cur in _tapped) Input.SetKey(cur, false);
			_tapped.Clear();
			PrintChanges();
			Thread.Sleep(16);
		}
	}

	/// <summary>What a button does: NGUI calls the public method, with its argument if it has one.</summary>
	static void Click(string p_Path, string p_Arg)
	{
		// The name after the last dot is the method: "click GroupControlManager.Toggle_UseDrone 3"
		// finds the manager and calls Toggle_UseDrone(3).
		int _nDot = p_Path.LastIndexOf('.');
		object _target = Scene.Find(p_Path.Substring(0, _nDot));
		MethodInfo _method = _target.GetType().GetMethod(p_Path.Substring(_nDot + 1));
		ParameterInfo[] _params = _method.GetParameters();
		// Only the first parameter is filled, from the text parsed to its type; a method without
		// parameters gets no arguments.
		_method.Invoke(_target, _params.Length == 0 ? null : new[] { Parse(p_Arg, _params[0].ParameterType) });
	}

	/// <summary>Picks a popup item, moves a slider, types into a label.</summary>
	static void Set(string p_Path, string p_Value)
	{
		int _nDot = p_Path.LastIndexOf('.');
		object _target = Scene.Find(p_Path.Substring(0, _nDot));
		// A public field only, not a property; the text is parsed to the field's type before it is
		// set.
		FieldInfo _field = _target.GetType().GetField(p_Path.Substring(_nDot + 1));
		_field.SetValue(_target, Parse(p_Value, _field.FieldType));
	}

	static object Parse(string p_Text, Type p_Type)
	{
		// Enums by name, ignoring case; anything else through Convert, e.g. "0.5" to a float.
		return p_Type.IsEnum ? Enum.Parse(p_Type, p_Text, true) : Convert.ChangeType(p_Text, p_Type);
	}

	/// <summary>A widget's or transform's whole state, or a plain value.</summary>
	static string Show(object p_Object)
	{
		if (p_Object is GameObject) p_Object = ((GameObject)p_Object).transform;
		Component _com = p_Object as Component;
		if (_com == null) return Convert.ToString(p_Object);
		List<object> _objects = new List<object> { _com };
		if (!(_com is Transform)) _objects.Add(_com.transform);
		// The component's own and inherited public fields, but only the transform's declared ones,
		// so enabled is not repeated; value types, strings and string lists only, never
		// references.
		return "active=" + _com.gameObject.activeSelf + " " + string.Join(" ", _objects.SelectMany(o => o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | (o == _com ? 0 : BindingFlags.DeclaredOnly))
			.Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string) || f.FieldType == typeof(List<string>))
			.Select(f => f.Name + "=" + Text(f.GetValue(o)))));
	}

	static string Text(object p_Value)
	{
		if (p_Value is List<string>) return "[" + string.Join(", ", (List<string>)p_Value) + "]";
		// Newlines are escaped so every value stays on one printed line.
		return Convert.ToString(p_Value).Replace("\n", "\\n");
	}

	static void Print(string p_Key, string p_Value, string p_Default, string p_Line)
	{
		string _old;
		// A key never printed compares with its default, so an object that starts active, shown,
		// with empty text and no sprite name prints nothing.
		if (!s_Shown.TryGetValue(p_Key, out _old)) _old = p_Default;
		if (_old == p_Value) return;
		s_Shown[p_Key] = p_Value;
		Console.WriteLine(p_Line);
	}

	/// <summary>A line for each label text, sprite shown, hidden or renamed, object (de)activated.</summary>
	static void PrintChanges()
	{
		foreach (GameObject cur in GameObject.All)
		{
			string _active = cur.activeSelf ? "activated" : "deactivated";
			Print(cur.name, _active, "activated", cur.name + " " + _active);
			foreach (Component com in cur.Components)
			{
				UILabel _label = com as UILabel;
				UISprite _sprite = com as UISprite;
				if (_label != null) Print(cur.name + " text", _label.text, "", cur.name + " = \"" + Text(_label.text) + "\"");
				if (_sprite == null) continue;
				string _shown = _sprite.enabled ? "shown" : "hidden";
				Print(cur.name + " shown", _shown, "shown", cur.name + " " + _shown);
				Print(cur.name + " sprite", _sprite.spriteName, "", cur.name + " sprite " + _sprite.spriteName);
			}
		}
	}
}

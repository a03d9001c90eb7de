// The host's scene, wired as Unity's scene file would wire it: an object for main and each manager,
// ten RobotConnectors and TrimManagers, and a blank placeholder for every other scene field, named
// after its field (main._lblDelay, GameManager._sprEnergy[3]). Strings start empty, as Unity
// serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	static readonly Type[] s_Managers = { typeof(main), typeof(GameManager), typeof(CoDronSensorManager), typeof(ProgramManager), typeof(GroupControlManager) };
	public static readonly Dictionary<string, object> Roots = new Dictionary<string, object>();
	static readonly Queue<KeyValuePair<object, string>> s_ToFill = new Queue<KeyValuePair<object, string>>();

	public static main Build()
	{
		GameObject.All.Clear();
		Roots.Clear();
		foreach (Type cur in s_Managers) Roots[cur.Name] = Make(cur, cur.Name);

		main _main = (main)Roots["main"];
		for (int i = 0; i < 10; i++)
		{
			_main._RobotConnector[i] = (RobotConnector)Make(typeof(RobotConnector), "main._RobotConnector[" + i + "]");
			_main._TrimManager[i] = (TrimManager)Make(typeof(TrimManager), "main._TrimManager[" + i + "]");
			_main._TrimManager[i]._nConnectNumber = i;
			_main._TrimManager[i]._RobotConnector = _main._RobotConnector[i];
		}
		((GameManager)Roots["GameManager"])._RobotConnector = _main._RobotConnector[0];
		((CoDronSensorManager)Roots["CoDronSensorManager"])._RobotConnector0 = _main._RobotConnector[0];

		while (s_ToFill.Count > 0)
		{
			KeyValuePair<object, string> _next = s_ToFill.Dequeue();
			Fill(_next.Key, _next.Value);
		}
		_main._UIDroneList.items.AddRange(new[] { "CoDrone", "Rokit Drone" });
		_main._UIDroneList.value = "CoDrone";
		// The logo starts clear and fades in.
		_main._autoAlphaLogo._spr.alpha = 0;
		return _main;
	}

	static object Make(Type p_Type, string p_Name)
	{
		GameObject _go = new GameObject(p_Name);
		if (p_Type == typeof(GameObject)) return _go;
		if (p_Type == typeof(Transform)) return _go.transform;
		Component _com = _go.AddComponent(p_Type);
		s_ToFill.Enqueue(new KeyValuePair<object, string>(_com, p_Name));
		return _com;
	}

	static void Fill(object p_Object, string p_Name)
	{
		foreach (FieldInfo cur in p_Object.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type _type = cur.FieldType.IsArray ? cur.FieldType.GetElementType() : cur.FieldType;
			object _value = cur.GetValue(p_Object);
			if (_type == typeof(string) && _value == null) cur.SetValue(p_Object, "");
			if (!typeof(Component).IsAssignableFrom(_type) && _type != typeof(GameObject)) continue;
			// The selected cell is chosen at run time; the scene holds none.
			if (_type == typeof(Each_Cell) && !cur.FieldType.IsArray) continue;
			if (s_Managers.Contains(_type)) cur.SetValue(p_Object, Roots[_type.Name]);
			else if (_value is Array)
			{
				for (int i = 0; i < ((Array)_value).Length; i++)
					if (((Array)_value).GetValue(i) == null) ((Array)_value).SetValue(Make(_type, p_Name + "." + cur.Name + "[" + i + "]"), i);
			}
			else if (_value == null) cur.SetValue(p_Object, Make(_type, p_Name + "." + cur.Name));
		}
	}

	/// <summary>An object by its path from a manager: main._RobotConnector[0].State.</summary>
	public static object Find(string p_Path)
	{
		string[] _parts = p_Path.Split('.');
		object _object = Roots[_parts[0]];
		foreach (string cur in _parts.Skip(1)) _object = Member(_object, cur);
		return _object;
	}

	static object Member(object p_Object, string p_Name)
	{
		string[] _parts = p_Name.TrimEnd(']').Split('[');
		Type _type = p_Object.GetType();
		MemberInfo _member = _type.GetField(_parts[0]) ?? (MemberInfo)_type.GetProperty(_parts[0]);
		object _value = _member is FieldInfo ? ((FieldInfo)_member).GetValue(p_Object) : ((PropertyInfo)_member).GetValue(p_Object);
		return _parts.Length > 1 ? ((IList)_value)[int.Parse(_parts[1])] : _value;
	}
}

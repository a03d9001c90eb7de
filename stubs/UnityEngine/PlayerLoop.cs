// Stand-in for Unity's player loop: the messages Unity sends to every behaviour by name (Awake, Start
// before the first Update, Update each frame, OnApplicationQuit), and Invoke on game time. The host
// calls it; an exception in a message is logged and the loop goes on, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// Looked up once for each type and message, not on every frame.
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		static MonoBehaviour[] Behaviours()
		{
			return GameObject.All.SelectMany(g => g.Components).OfType<MonoBehaviour>().ToArray();
		}

		public static void Call(object p_Target, string p_Method)
		{
			KeyValuePair<Type, string> _key = new KeyValuePair<Type, string>(p_Target.GetType(), p_Method);
			MethodInfo _method;
			if (!s_Methods.TryGetValue(_key, out _method))
			{
				_method = s_Methods[_key] = _key.Key.GetMethod(p_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			}
			if (_method == null) return;
			try { _method.Invoke(p_Target, null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(p_Target.GetType().Name + "." + p_Method + ": " + e.InnerException); }
		}

		public static void Awake()
		{
			foreach (MonoBehaviour cur in Behaviours()) Call(cur, "Awake");
		}

		public static void Frame(float p_DeltaTime)
		{
			Time.deltaTime = p_DeltaTime;
			Time.time += p_DeltaTime;
			MonoBehaviour[] _all = Behaviours();
			MonoBehaviour[] _live = _all.Where(b => b.enabled && b.gameObject.activeSelf).ToArray();
			foreach (MonoBehaviour cur in _live.Where(b => !b.started))
			{
				cur.started = true;
				Call(cur, "Start");
			}
			foreach (MonoBehaviour cur in _live) Call(cur, "Update");
			foreach (MonoBehaviour cur in _all)
			{
				var _due = cur.Invokes.Where(i => i.Key <= Time.time).OrderBy(i => i.Key).ToList();
				foreach (var i in _due)
				{
					cur.Invokes.Remove(i);
					Call(cur, i.Value);
				}
			}
			Input.EndFrame();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour cur in Behaviours()) Call(cur, "OnApplicationQuit");
		}
	}
}

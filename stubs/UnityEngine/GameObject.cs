// Stand-in for Unity's GameObject, Component, MonoBehaviour, Transform and the plain components the
// scripts name. Only the members the scripts and the host call; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		public static readonly List<GameObject> All = new List<GameObject>();
		public readonly List<Component> Components = new List<Component>();
		public string name;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string p_Name)
		{
			name = p_Name;
			transform = AddComponent<Transform>();
			All.Add(this);
		}

		public void SetActive(bool p_Value) { activeSelf = p_Value; }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type p_Type)
		{
			Component _com = (Component)Activator.CreateInstance(p_Type);
			_com.gameObject = this;
			Components.Add(_com);
			return _com;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(float p_X, float p_Y, float p_Z)
		{
			localEulerAngles = new Vector3((localEulerAngles.x + p_X) % 360, (localEulerAngles.y + p_Y) % 360, (localEulerAngles.z + p_Z) % 360);
		}
	}

	public class TrailRenderer : Component { }
	public class BoxCollider : Component { }

	public class MonoBehaviour : Component
	{
		internal readonly List<KeyValuePair<float, string>> Invokes = new List<KeyValuePair<float, string>>();
		internal bool started;

		public void Invoke(string p_Method, float p_Time)
		{
			Invokes.Add(new KeyValuePair<float, string>(Time.time + p_Time, p_Method));
		}

		public void CancelInvoke(string p_Method)
		{
			Invokes.RemoveAll(i => i.Value == p_Method);
		}

		/// <summary>
		/// Reaches only this behaviour and skips a missing method silently; Unity tries every
		/// behaviour on the object and logs an error when none has it.
		/// </summary>
		public void SendMessage(string p_Method)
		{
			PlayerLoop.Call(this, p_Method);
		}
	}
}

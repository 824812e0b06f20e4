// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly bool m_scene;
		internal bool m_activeSelf;
		readonly Transform m_transform;

		/// <summary>
		/// This stub accepts any string, unlike Unity, whose tag setter throws for a tag that is
		/// not defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// This stub keeps any int, unlike Unity, which reports an error for a layer outside 0 to
		/// 31.
		/// </summary>
		public int layer;

		public GameObject(string name) : this(name, true, true) { }
		internal GameObject(string name, bool scene, bool active)
		{
			this.name = name;
			m_scene = scene;
			m_activeSelf = active;
			m_transform = (Transform)Attach(new Transform());
			if (scene)
				PlayerLoop.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeInHierarchy {
			get { return m_activeSelf && !m_dying && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			PlayerLoop.Activate(this);
		}

		internal Component Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
			if (m_scene)
				c.OnAdded();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = Attach((Component)Activator.CreateInstance(type, true));
			if (m_scene && c is MonoBehaviour b)
				PlayerLoop.Refresh(b);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in m_components)
				if (c is T t && !c.m_destroyed)
					list.Add(t);
			return list.ToArray();
		}

		// Scene objects are searched when active in hierarchy; objects outside the scene (prefabs) always.
		bool Searchable(bool includeInactive) { return includeInactive || !m_scene || activeInHierarchy; }

		public T GetComponentInChildren<T>()
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!Searchable(includeInactive))
				return;
			list.AddRange(GetComponents<T>());
			foreach (var child in m_transform.m_children.ToArray())
				child.gameObject.Collect(list, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = m_transform; t != null; t = t.m_parent)
				if (t.gameObject.Searchable(false) && t.gameObject.GetComponent(typeof(T)) is T found)
					return found;
			return default;
		}

		/// <summary>
		/// The options are ignored in this stub, unlike Unity, where RequireReceiver logs an error
		/// when no receiver has the method.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value); }

		// Calls the method on every MonoBehaviour of this object (disabled ones too, as Unity does).
		internal void Send(string methodName, bool hasArg, object value)
		{
			if (m_destroyed || !activeInHierarchy)
				return;
			foreach (var c in m_components.ToArray())
				if (c is MonoBehaviour b && !b.m_destroyed)
					PlayerLoop.Call(b, methodName, hasArg, value);
		}

		/// <summary>
		/// This stub matches the whole name only, unlike Unity, which also accepts a path separated
		/// by '/' through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in PlayerLoop.s_objects)
				if (!go.m_destroyed && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		internal virtual void OnAdded() { }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour b && m_gameObject != null && m_gameObject.m_scene)
					PlayerLoop.Refresh(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_on, m_started;

		internal override void OnAdded() { PlayerLoop.s_behaviours.Add(this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done, m_endOfFrame;
		internal double m_wakeTime;
		internal int m_wakeFrame;
		internal Coroutine m_waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): base objects, destruction, cloning and serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped; Unity's HeaderAttribute keeps it in a public header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public class Object
	{
		string m_name = "";
		internal bool m_destroyed, m_dying;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { PlayerLoop.DestroyLater(obj, 0); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj); }
		/// <summary>
		/// This does nothing in this stub; Unity moves the object's root into a scene that is kept
		/// when other scenes load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (var c in PlayerLoop.SceneComponents(type))
				return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var c in PlayerLoop.SceneComponents(typeof(T)))
				list.Add((T)(Object)c);
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		// Clones like Unity: new instances, serialized fields copied, references inside the clone remapped.
		static Object Clone(Object original, Action<Transform> place)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			if (original is GameObject || original is Component) {
				var src = original is Component c ? c.gameObject : (GameObject)original;
				var root = CloneTree(src, map);
				foreach (var pair in map)
					if (pair.Key is Component from)
						CopyFields(from, pair.Value, map);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				place?.Invoke(root.transform);
				PlayerLoop.Activate(root);
				return map[original];
			}
			var copy = (Object)New(original.GetType());
			copy.name = original.name + "(Clone)";
			CopyFields(original, copy, map);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true, src.m_activeSelf);
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			var t = go.transform;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (var c in src.m_components)
				if (!(c is Transform)) {
					var nc = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
					if (c is Behaviour b)
						((Behaviour)nc).m_enabled = b.m_enabled;
					map[c] = nc;
				}
			foreach (var child in src.transform.m_children)
				CloneTree(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		internal static object New(Type t)
		{
			return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray)
				return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v) {
			case null: return null;
			case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
			case string _: return v;
			case Array a:
				var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					arr.SetValue(CopyValue(a.GetValue(i), map), i);
				return arr;
			case IList l:
				var list = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l)
					list.Add(CopyValue(e, map));
				return list;
			}
			var type = v.GetType();
			if (type.IsValueType)
				return v;
			var copy = New(type);
			CopyFields(v, copy, map);
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
	}
}

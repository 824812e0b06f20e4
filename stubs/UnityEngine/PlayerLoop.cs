// Stand-in for the Unity engine (UnityEngine): the player loop that hosts the game, reads the player's commands from stdin and sends the engine messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_starts = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double time)> s_destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			new GameObject("InitGame").AddComponent<InitGame>();
			Run(1);
			string line;
			while (!Application.s_quit && (line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line == "quit")
					break;
				if (line.Length > 0 && !Command(line))
					Console.WriteLine("unknown command: " + line);
			}
			foreach (var b in s_behaviours.ToArray())
				if (!b.m_destroyed && b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			return 0;
		}

		static bool Command(string line)
		{
			var p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string arg = line.Substring(p[0].Length).Trim();
			float x = 0, y = 0;
			bool xy = p.Length == 3 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
			switch (p[0]) {
			case "wait":
				if (p.Length != 2 || !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					return false;
				// Unity advances by the real frame time, while this command runs a fixed number of
				// frames at 60 per second: wait 0.5 gives Math.Round(30) = 30 frames, and wait
				// 0.01 gives Math.Round(0.6) = 1 frame.
				Run((int)Math.Round(seconds * 60));
				return true;
			case "tap":
				if (arg.Length == 0)
					return false;
				bool tapped = true;
				try {
					tapped = UniSWF.StageConsole.Tap(arg);
				} catch (Exception e) {
					Debug.LogException(e);
				}
				if (!tapped)
					Console.WriteLine("no clip to tap: " + arg);
				Run(1);
				return true;
			case "touch":
			case "move":
				if (!xy)
					return false;
				Input.s_mousePosition = new Vector3(x, y, 0);
				if (p[0] == "touch")
					Input.s_held = Input.s_down = true;
				Run(1);
				return true;
			case "release":
				if (p.Length != 1)
					return false;
				Input.s_held = false;
				Input.s_up = true;
				Run(1);
				return true;
			case "key":
				if (p.Length != 2 || !Enum.TryParse(p[1], true, out KeyCode key) || !Enum.IsDefined(key))
					return false;
				Input.s_keysDown.Add(key);
				Run(1);
				return true;
			case "look":
				if (p.Length != 1)
					return false;
				Look();
				return true;
			}
			return false;
		}

		// The GUI stage's texts, then the objects under "Instances" and "Mobs" at their screen position.
		static void Look()
		{
			try {
				foreach (var text in UniSWF.StageConsole.Texts())
					Console.WriteLine(text);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			var camera = Camera.main;
			foreach (var parentName in new[] { "Instances", "Mobs" }) {
				var parent = GameObject.Find(parentName);
				if (parent == null)
					continue;
				foreach (var t in parent.transform.m_children.ToArray())
					if (t.gameObject.activeInHierarchy && t.name != "Mobs") {
						Vector3 p = camera != null ? camera.WorldToScreenPoint(t.position) : t.position;
						Console.WriteLine(t.name + " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")");
					}
			}
		}

		static void Run(int frames)
		{
			for (int i = 0; i < frames && !Application.s_quit; i++) {
				try {
					Frame();
				} catch (Exception e) {
					Debug.LogException(e);
				}
				Input.s_down = Input.s_up = false;
				Input.s_keysDown.Clear();
			}
		}

		static void Frame()
		{
			Time.s_unscaledTime += Time.unscaledDeltaTime;
			Time.s_deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.s_time += Time.s_deltaTime;
			RunStarts();
			while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6) {
				Time.s_fixedTime += Time.fixedDeltaTime;
				Time.s_inFixedStep = true;
				try {
					RunStarts();
					Send("FixedUpdate");
					Physics2D.Step();
				} finally {
					Time.s_inFixedStep = false;
				}
			}
			RunStarts();
			Send("Update");
			RunCoroutines(false);
			Send("LateUpdate");
			// OnGUI is sent once per frame here; Unity calls it at least twice a frame, once for
			// layout and once for repaint, and again for each input event.
			Send("OnGUI");
			RunCoroutines(true);
			RunDestroys();
			Time.frameCount++;
		}

		// Start runs once, before the first FixedUpdate or Update of an enabled behaviour.
		static void RunStarts()
		{
			while (s_starts.Count > 0) {
				var starts = s_starts.ToArray();
				s_starts.Clear();
				foreach (var b in starts)
					if (!b.m_started && b.m_on && !b.m_destroyed) {
						b.m_started = true;
						Call(b, "Start");
					}
			}
		}

		static void Send(string message)
		{
			foreach (var b in s_behaviours.ToArray())
				if (b.m_started && b.m_on && !b.m_destroyed && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		// A message method by name: private or public, on the runtime type or a base; with one parameter when sent with a value, else none.
		static MethodInfo Method(Type type, string name, bool hasArg)
		{
			if (s_methods.TryGetValue((type, name, hasArg), out var found))
				return found;
			for (int n = hasArg ? 1 : 0; n >= 0 && found == null; n--)
				for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == n);
			return s_methods[(type, name, hasArg)] = found;
		}

		// Calls the message if the behaviour has it; what it throws is printed and the loop goes on.
		internal static void Call(MonoBehaviour b, string name, bool hasArg = false, object arg = null)
		{
			var m = Method(b.GetType(), name, hasArg);
			if (m == null)
				return;
			try {
				if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null) is IEnumerator routine)
					StartCoroutine(b, routine);
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.m_destroyed || !b.gameObject.m_scene)
				return;
			if (!b.m_awoken && !b.m_dying && b.gameObject.activeInHierarchy) {
				b.m_awoken = true;
				Call(b, "Awake");
			}
			bool on = b.m_awoken && b.m_enabled && !b.m_dying && !b.m_destroyed && b.gameObject.activeInHierarchy;
			if (on == b.m_on)
				return;
			b.m_on = on;
			if (on && !b.m_started)
				s_starts.Add(b);
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		// After SetActive, AddComponent or Instantiate: parents before children.
		internal static void Activate(GameObject go)
		{
			if (!go.m_scene)
				return;
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour b)
					Refresh(b);
			foreach (var child in go.transform.m_children.ToArray())
				Activate(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			if (routine == null)
				c.m_done = true;
			else {
				s_coroutines.Add(c);
				Step(c);
			}
			return c;
		}

		// Runs a coroutine to its next yield: null (next frame), WaitForSeconds (scaled time), WaitForEndOfFrame, a Coroutine or a nested IEnumerator.
		static void Step(Coroutine c)
		{
			c.m_endOfFrame = false;
			c.m_waitFor = null;
			c.m_wakeTime = 0;
			c.m_wakeFrame = Time.frameCount + 1;
			while (!c.m_done) {
				var top = c.m_stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					c.m_done = true;
					return;
				}
				if (!more) {
					c.m_stack.Pop();
					c.m_done = c.m_stack.Count == 0;
					continue;
				}
				switch (top.Current) {
				case IEnumerator nested:
					c.m_stack.Push(nested);
					continue;
				case WaitForSeconds wait:
					c.m_wakeTime = Time.s_time + wait.m_seconds;
					break;
				case WaitForEndOfFrame _:
					c.m_endOfFrame = true;
					break;
				case Coroutine other:
					c.m_waitFor = other;
					break;
				}
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in s_coroutines.ToArray()) {
				if (c.m_done)
					continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy)
					c.m_done = true;
				else if (c.m_endOfFrame == endOfFrame && (endOfFrame || Time.frameCount >= c.m_wakeFrame
						&& Time.s_time >= c.m_wakeTime - 1e-6 && (c.m_waitFor == null || c.m_waitFor.m_done)))
					Step(c);
			}
			s_coroutines.RemoveAll(c => c.m_done);
		}

		internal static IEnumerable<Component> SceneComponents(Type type)
		{
			foreach (var go in s_objects.ToArray())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (var c in go.m_components)
						if (type.IsInstanceOfType(c) && !c.m_destroyed)
							yield return c;
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if ((object)obj != null && !obj.m_destroyed)
				s_destroys.Add((obj, Time.s_time + delay));
		}

		// End of frame: the pending Destroy calls take effect (and those their OnDestroy makes).
		static void RunDestroys()
		{
			for (int pass = 0; pass < 100; pass++) {
				var due = s_destroys.FindAll(d => d.time <= Time.s_time + 1e-6);
				if (due.Count == 0)
					break;
				s_destroys.RemoveAll(d => d.time <= Time.s_time + 1e-6);
				foreach (var d in due)
					DestroyNow(d.obj);
			}
			s_objects.RemoveAll(go => go.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform is silently ignored here; Unity also refuses it, but logs an
			// error.
			if ((object)obj == null || obj.m_destroyed || obj is Transform)
				return;
			if (obj is GameObject go) {
				var all = go.GetComponentsInChildren<Transform>(true);
				foreach (var t in all)
					t.gameObject.m_dying = true;
				Activate(go);
				foreach (var t in all)
					foreach (var c in t.gameObject.m_components.ToArray())
						if (c is MonoBehaviour b && b.m_awoken && !b.m_destroyed)
							Call(b, "OnDestroy");
				foreach (var t in all) {
					t.gameObject.m_destroyed = true;
					t.gameObject.m_components.ForEach(c => c.m_destroyed = true);
				}
				go.transform.m_parent?.m_children.Remove(go.transform);
			} else if (obj is Component component) {
				component.m_dying = true;
				if (component is MonoBehaviour b) {
					Refresh(b);
					if (b.m_awoken)
						Call(b, "OnDestroy");
				}
				component.m_destroyed = true;
				component.gameObject.m_components.Remove(component);
			} else
				obj.m_destroyed = true;
		}
	}
}

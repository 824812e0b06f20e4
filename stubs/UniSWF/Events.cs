// Stand-in for UniSWF's pumpkin.events: listeners by event type, called when an event is dispatched.
using System.Collections.Generic;

namespace pumpkin.events
{
	public class CEvent
	{
		public string type;

		public CEvent(string type)
		{
			this.type = type;
		}
	}

	public class MouseEvent : CEvent
	{
		public static string MOUSE_DOWN = "mouseDown";

		public MouseEvent(string type) : base(type) {}
	}

	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		private readonly Dictionary<string, List<EventCallback>> m_listeners = new Dictionary<string, List<EventCallback>>();

		public bool addEventListener(string type, EventCallback listenerFun)
		{
			if (!m_listeners.TryGetValue(type, out var list))
				m_listeners[type] = list = new List<EventCallback>();
			if (list.Contains(listenerFun))
				return false;
			list.Add(listenerFun);
			return true;
		}

		public void dispatchEvent(CEvent e)
		{
			if (!m_listeners.TryGetValue(e.type, out var list))
				return;
			foreach (var listener in list.ToArray())
				listener(e);
		}
	}
}

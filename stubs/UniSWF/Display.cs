// Stand-in for UniSWF's pumpkin.display: a display tree of named placeholder clips (the SWF art is missing).
using System.Collections.Generic;
using pumpkin.events;
using UnityEngine;

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public string name = "";
		public DisplayObjectContainer parent;
		public float alpha = 1;
		public bool visible = true;
		public Color colorTransform = Color.white;
		public float x, y;
		public float scaleX = 1, scaleY = 1;

		public virtual DisplayObject getChildByName(string name)
		{
			return null;
		}
	}

	public class DisplayObjectContainer : DisplayObject
	{
		private readonly List<DisplayObject> m_children = new List<DisplayObject>();

		public int numChildren { get { return m_children.Count; } }

		public DisplayObject getChildAt(int index)
		{
			return m_children[index];
		}

		public void addChild(DisplayObject displayObject)
		{
			if (displayObject.parent != null)
				displayObject.parent.removeChild(displayObject);
			m_children.Add(displayObject);
			displayObject.parent = this;
		}

		public void removeChild(DisplayObject displayObject)
		{
			if (displayObject != null && m_children.Remove(displayObject))
				displayObject.parent = null;
		}

		public void removeAllChildren()
		{
			foreach (var child in m_children)
				child.parent = null;
			m_children.Clear();
		}

		// A name with no child yet gets a blank placeholder of the type asked for.
		public T getChildByName<T>(string name) where T : DisplayObject, new()
		{
			foreach (var child in m_children)
				if (child.name == name && child is T found)
					return found;
			var created = new T { name = name };
			addChild(created);
			return created;
		}

		// Only MobFXView looks up untyped, for a text inside a clip: a new placeholder is a TextField,
		// which can hold children too.
		public override DisplayObject getChildByName(string name)
		{
			foreach (var child in m_children)
				if (child.name == name)
					return child;
			return getChildByName<pumpkin.text.TextField>(name);
		}

		internal virtual void AdvanceFrames()
		{
			foreach (var child in m_children.ToArray())
				(child as DisplayObjectContainer)?.AdvanceFrames();
		}
	}

	public class Sprite : DisplayObjectContainer
	{
		public bool mouseEnabled = true;
		public bool mouseChildrenEnabled = true;
	}

	public class Stage : DisplayObjectContainer
	{
	}

	public class MovieClip : pumpkin.swf.MovieClipPlayer
	{
		public MovieClip() {}

		// "Art/GUI/StartScreen.swf:StartScreen" makes a clip named StartScreen.
		public MovieClip(string linkage)
		{
			var symbol = linkage.Substring(linkage.IndexOf(':') + 1);
			name = symbol;
			setSymbolName(symbol);
		}
	}
}

// Stand-in hooks of UniSWF for the console player loop: tapping a clip by name and listing the visible texts.
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

namespace UniSWF
{
	public static class StageConsole
	{
		// The topmost shown, touch-enabled clip of that name gets MOUSE_DOWN.
		public static bool Tap(string name)
		{
			var overlays = MovieClipOverlayCameraBehaviour.Overlays;
			for (var i = overlays.Count - 1; i >= 0; i--)
			{
				var clip = overlays[i].Shown ? FindTop(overlays[i].stage, name) : null;
				if (clip != null)
				{
					clip.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_DOWN));
					return true;
				}
			}
			return false;
		}

		// Children lie over their parent, later children over earlier ones.
		private static MovieClip FindTop(DisplayObjectContainer node, string name)
		{
			if (!IsShown(node))
				return null;
			if (!(node is Sprite sprite) || sprite.mouseChildrenEnabled)
			{
				for (var i = node.numChildren - 1; i >= 0; i--)
				{
					var found = node.getChildAt(i) is DisplayObjectContainer child ? FindTop(child, name) : null;
					if (found != null)
						return found;
				}
			}
			return node is MovieClip clip && clip.name == name && clip.mouseEnabled ? clip : null;
		}

		public static IEnumerable<string> Texts()
		{
			var lines = new List<string>();
			foreach (var overlay in MovieClipOverlayCameraBehaviour.Overlays)
			{
				if (overlay.Shown && IsShown(overlay.stage))
					for (var i = 0; i < overlay.stage.numChildren; i++)
						AddTexts(overlay.stage.getChildAt(i), "", lines);
			}
			return lines;
		}

		private static void AddTexts(DisplayObject node, string path, List<string> lines)
		{
			if (!IsShown(node))
				return;
			path += node.name;
			if (node is TextField field && !string.IsNullOrEmpty(field.text))
				lines.Add(path + " = " + field.text);
			if (node is DisplayObjectContainer container)
				for (var i = 0; i < container.numChildren; i++)
					AddTexts(container.getChildAt(i), path + "/", lines);
		}

		private static bool IsShown(DisplayObject node)
		{
			return node.alpha > 0 && node.visible;
		}
	}
}

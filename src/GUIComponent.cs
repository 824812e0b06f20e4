/*
 * Drives a MovieClip frame by frame from its owner's Update. The PlayBeetween overloads set normal
 * mode, which plays from a start frame to a stop frame and then stops, loops, or sends a
 * completion message to a GameObject. ReachFrame sets reach mode, which steps one frame per update
 * toward a target. On each update, messages and sounds registered for the current frame fire once.
 * GoToAndStop freezes all of this until the next PlayBeetween or ReachFrame call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using pumpkin.display;
using pumpkin.events;

public class GUIComponent
{
	protected enum ButtonPlayMode
	{
		normal,
		reach,

	}

	protected readonly MovieClip m_clip;
	protected bool m_stopAnim;
	protected bool m_IsLooping;
	protected bool m_mouseOver;
	protected int m_stopFrame;
	protected int m_startFrame;
	protected int m_frameToReach;
	protected GameObject m_GUIObject;
	protected string m_GUIMethod;
	protected bool m_executeAtEnd;
	protected bool m_executeEvent;
	protected int m_eventFrame;
	protected string m_eventMethod;
	protected int m_index;
	/// <summary>
	/// Maps a frame to the method name sent there; each entry is removed once sent.
	/// </summary>
	private readonly Dictionary<int, string> m_eventDic = new Dictionary<int, string>();
	private Dictionary<int, string> m_soundDic = new Dictionary<int, string>();
	protected Color m_color;
	protected bool m_isPLaying;
	protected ButtonPlayMode m_playMode;

	/// <summary>
	/// Mouse input starts off; ButtonDefinition turns it back on.
	/// </summary>
	public GUIComponent(MovieClip clip)
	{
		m_clip = clip;
		m_clip.mouseEnabled = false;
		m_clip.mouseChildrenEnabled = false;
		// White is the starting colour, so SetColor(Color.white) does nothing until another colour
		// has been set.
		m_color = Color.white;
	}

	public virtual void Update()
	{
		if (!m_stopAnim)
		{
			switch (m_playMode)
			{
				case ButtonPlayMode.normal:
					// Below the stop frame the clip keeps playing, and the frame event is sent
					// again on every update from m_eventFrame up to the stop frame, not just once.
					if (m_clip.currentFrame < m_stopFrame)
					{
						m_clip.play();
						m_isPLaying = true;
						if (m_executeEvent && m_clip.currentFrame >= m_eventFrame)
						{
							m_GUIObject.SendMessage(m_eventMethod, SendMessageOptions.DontRequireReceiver);
						}
					}
					else if (!IsLooping && m_isPLaying)
					{
						// A non-looping run is snapped to the stop frame and stopped once;
						// clearing m_isPLaying stops this from repeating. The completion message
						// is sent once, with m_index as its argument unless that is -1.
						m_isPLaying = false;
						m_clip.currentFrame = m_stopFrame;
						m_clip.stop();

						if (m_executeAtEnd)
						{
							m_executeAtEnd = false;
							if (m_index == -1)
							{
								m_GUIObject.SendMessage(m_GUIMethod, SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								m_GUIObject.SendMessage(m_GUIMethod, m_index, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					//--------------------------LOOP---------------------
					else if (IsLooping)
					{
						// Looping jumps back to the start frame at the stop frame, so the clip
						// plays start to stop over and over.
						SetFrame(m_startFrame);
					}
					break;

				case ButtonPlayMode.reach:
					// Reach mode moves one frame per update. For example, going from frame 100 to
					// a target of 108 takes eight updates, and then the completion message, if one
					// is set, is sent once.
					m_clip.stop();
					if (m_clip.currentFrame > m_frameToReach)
					{
						m_clip.currentFrame--;
					}
					else if (m_clip.currentFrame < m_frameToReach)
					{
						m_clip.currentFrame++;
					}
					else if (m_executeAtEnd)
					{
						if (m_index == -1)
						{
							m_GUIObject.SendMessage(m_GUIMethod, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							m_GUIObject.SendMessage(m_GUIMethod, m_index, SendMessageOptions.DontRequireReceiver);
						}
						m_executeAtEnd = false;
					}
					break;
			}

			// An event or sound entry fires only when the current frame equals its key at the
			// moment of this check.
			CheckEvents();
			CheckSounds();
		}
	}



	public void GoToAndStop(int frame)
	{
		m_clip.currentFrame = frame;
		// Setting m_stopAnim makes Update skip everything, events and sounds included, until a
		// PlayBeetween or ReachFrame call clears it.
		m_stopAnim = true;
		m_clip.stop();
	}

	public void SetFrame(int frame)
	{
		m_clip.currentFrame = frame;
	}

	/// <summary>
	/// Each overload resets the whole playback setup and replaces any pending completion or frame
	/// event from an earlier call.
	/// </summary>
	public void PlayBeetween(int startFrame, int stopFrame, bool isLooping)
	{
		m_stopFrame = stopFrame;
		m_startFrame = startFrame;
		SetFrame(startFrame);
		m_IsLooping = isLooping;
		m_playMode = ButtonPlayMode.normal;
		m_executeAtEnd = false;
		m_executeEvent = false;
		m_stopAnim = false;
	}

	public void PlayBeetween(int startFrame, int stopFrame, string onCompleteMethod, GameObject uiGameObject)
	{
		m_stopFrame = stopFrame;
		m_startFrame = startFrame;
		SetFrame(startFrame);
		m_playMode = ButtonPlayMode.normal;
		m_IsLooping = false;
		m_GUIObject = uiGameObject;
		m_GUIMethod = onCompleteMethod;
		m_executeAtEnd = true;
		m_executeEvent = false;
		// An index of -1 makes the completion message go out without an argument.
		m_index = -1;
		m_stopAnim = false;
	}

	public void PlayBeetween(int startFrame, int stopFrame, string onCompleteMethod, GameObject uiGameObject, int index)
	{
		m_stopFrame = stopFrame;
		m_startFrame = startFrame;
		SetFrame(startFrame);
		m_playMode = ButtonPlayMode.normal;
		m_IsLooping = false;
		m_GUIObject = uiGameObject;
		m_GUIMethod = onCompleteMethod;
		m_executeAtEnd = true;
		m_executeEvent = false;
		m_index = index;
		m_stopAnim = false;
	}

	public void PlayBeetweenWithEvent(int startFrame, int stopFrame, string eventMethod, GameObject uiGameObject, int eventFrame)
	{
		m_stopFrame = stopFrame;
		m_startFrame = startFrame;
		SetFrame(startFrame);
		m_playMode = ButtonPlayMode.normal;
		m_IsLooping = false;
		m_GUIObject = uiGameObject;
		m_eventMethod = eventMethod;
		m_eventFrame = eventFrame;
		m_executeEvent = true;
		m_executeAtEnd = false;
		m_index = -1;
		m_stopAnim = false;
	}

	/// <summary>
	/// Registers a one-shot message for a frame; a later call for the same frame replaces it. The
	/// target object is shared by all entries and by completion messages, and the last one given is
	/// used.
	/// </summary>
	public void SetEventAtFrame(int frame, string eventMethod , GameObject go)
	{
		
		m_eventDic[frame] = eventMethod;
		m_GUIObject = go;
	}

	public void SetNewSoundDic(Dictionary<int, string> dic)
	{
		// Copies the map, so entries removed as they play leave the caller's dictionary alone, and
		// any earlier sound map is dropped.
		m_soundDic = new Dictionary<int, string>(dic);
	}

	private void CheckEvents()
	{
		if (m_eventDic.Keys.Contains(GetCurrentFrame()))
		{
			m_GUIObject.SendMessage(m_eventDic[GetCurrentFrame()], SendMessageOptions.DontRequireReceiver);
			m_eventDic.Remove(GetCurrentFrame());
		}
	}

	private void CheckSounds()
	{
		if (m_soundDic.Keys.Contains(GetCurrentFrame()))
		{
			AudioController.Play(m_soundDic[GetCurrentFrame()]);
			m_soundDic.Remove(GetCurrentFrame());
		}
	}

	public void ReachFrame(int frameToReach, string onCompleteMethod , GameObject uiGameObject)
	{
		m_frameToReach = frameToReach;
		m_playMode = ButtonPlayMode.reach;
		m_GUIObject = uiGameObject;
		m_GUIMethod = onCompleteMethod;
		m_executeAtEnd = true;
		m_index = -1;
		m_stopAnim = false;
	}

	/// <summary>
	/// Unlike the other overload, this keeps m_GUIObject and m_index and only clears the completion
	/// flag.
	/// </summary>
	public void ReachFrame(int frameToReach)
	{
		m_frameToReach = frameToReach;
		m_playMode = ButtonPlayMode.reach;
		m_executeAtEnd = false;
		m_stopAnim = false;
	}

	public void SetVisible(bool visible)
	{
		// Only the alpha changes; the clip stays on the stage.
		m_clip.alpha = visible ? 1 : 0;
	}

	public void SetColor(Color color)
	{
		if (color != m_color)
		{
			m_color = color;
			ApplyColor();
		}
	}

	public void SetSymbol(string symbolName)
	{
		if (m_clip.getSymbolName() != symbolName)
		{
			m_clip.setSymbolName(symbolName);
			// The stored colour is reapplied after a symbol change, because the new symbol brings
			// its own child clips.
			ApplyColor ();
		}
	}

	private void ApplyColor()
	{
		// Applies the stored colour to each clip that GetClipsInChildren returns for "color".
		var clips = m_clip.GetClipsInChildren("color");
		var count = clips.Count;
		for (var i = 0; i < count; i++)
		{
			clips[i].colorTransform = m_color;
		}
	}

	public int GetCurrentFrame()
	{
		return m_clip.currentFrame;
	}

	public MovieClip Clip { get { return m_clip; } }
	public bool IsLooping { get { return m_IsLooping; } set { m_IsLooping = value; } }
	public bool MouseOver { get { return m_mouseOver; } set { m_mouseOver = value; } }
}

/*
 * Wraps a clip as a button: turns mouse input back on, stops its animation and raises OnTouch with
 * itself on each mouse-down.
 */
using pumpkin.display;
using pumpkin.events;
using System;

public class ButtonDefinition : GUIComponent
{
	public event Action<ButtonDefinition> OnTouch = a => {};

	public ButtonDefinition(MovieClip clip) : base(clip)
	{
		m_clip.mouseEnabled = true;
		m_clip.mouseChildrenEnabled = true;
		m_clip.stop();
		m_clip.addEventListener(MouseEvent.MOUSE_DOWN, OnTouchDown);
	}

	void OnTouchDown(CEvent cEvent)
	{
		OnTouch(this);
	}
}

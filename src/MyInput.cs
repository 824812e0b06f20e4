/*
 * Presents real touches and the left mouse button as one MyTouch stream, so the same input code
 * works on touch devices and with a mouse. TouchCount must be read before GetTouch, because
 * reading it decides which source GetTouch uses. Touches take priority over the mouse, and at most
 * one touch is reported.
 */
using UnityEngine;

public struct MyTouch
{
	public int fingerId{ get; set; }
	public Vector2 position{ get; set; }
	public Vector2 rawPosition{ get; set; }
	public Vector2 deltaPosition{ get; set; }
	public float deltaTime{ get; set; }
	public int tapCount{ get; set; }
	public TouchPhase phase{ get; set; }
}

public static class MyInput
{
	private static bool m_mouseInput;

	private static int m_touchCount;

	public static int TouchCount {
		get {
			return UpdateTouchCount ();
		}
	}

	private static int UpdateTouchCount ()
	{
		m_mouseInput = false;
		m_touchCount = 0;
		if (Input.touchCount > 0) {
			m_touchCount = Mathf.Min (Input.touchCount, 1);
		} else if (Input.GetMouseButton (0) || Input.GetMouseButtonUp (0)) {
			m_mouseInput = true;
			m_touchCount = 1;
		}
        
		return m_touchCount;
	}

	public static MyTouch GetTouch (int touchNum)
	{
		MyTouch touch = new MyTouch ();
        
		if (!m_mouseInput) {
			touch.position = Input.GetTouch (touchNum).position;
			touch.phase = Input.GetTouch (touchNum).phase;
			return touch;
		}
        
		touch.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
        
		// A mouse press reports Began on its down frame, Ended on its up frame and Moved in
		// between; Stationary is never produced.
		if (Input.GetMouseButtonDown (0)) {
			touch.phase = TouchPhase.Began;
		} else if (Input.GetMouseButtonUp (0)) {
			touch.phase = TouchPhase.Ended;
		} else {
			touch.phase = TouchPhase.Moved;
		}
        
		return touch;
	}
}

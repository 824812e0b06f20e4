/*
 * Turns the single tracked touch or mouse press from MyInput into three events: TouchDown when it
 * starts, Touch while it is held, and TouchUp on release. Each event carries the finger index, the
 * world position and the screen position scaled to 0..1. The singleton builds its own persistent
 * object on first access, unless the application is quitting. Each event starts with an empty
 * handler, so raising it needs no null check.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{

	/// <summary>
	/// The per-finger arrays are sized by this value, and MyInput never reports more than one
	/// touch, so index 0 is the only one used.
	/// </summary>
	private static readonly int m_fingerCount = 1;

	private static MyTouch[] m_myTouch = new MyTouch[m_fingerCount];

	private static TouchPhase[] m_prevTouchPhase = new TouchPhase[m_fingerCount];
	private static Vector3[] m_fingerPosition = new Vector3[m_fingerCount];
	private static Vector3[] m_fingerScreenPosition = new Vector3[m_fingerCount];

	public event Action<int, Vector2, Vector2> TouchDown = (a, b, d) => {};
	public event Action<int, Vector2, Vector2> Touch = (a, b, d) => {};
	public event Action<int, Vector2, Vector2> TouchUp = (a, b, d) => {};

	private const float m_touchRadius = 0.5f;

	private static InputManager s_instance;
	public static InputManager Instance {
		get {
			if (s_instance == null) {
				if (!InitGame.ApplicationIsQuitting) {
					s_instance = new GameObject("InputManager").AddComponent<InputManager>();
					s_instance.transform.position = Vector3.zero;
					DontDestroyOnLoad(s_instance.gameObject);
				} else {
					return null;
				}
			}
			return s_instance;
		}
	}

	public static int FingerCount {
		get {
			return m_fingerCount;
		}
	}

	/// <summary>
	/// Any access, even a call to this empty method, creates the object and so starts the Update
	/// polling.
	/// </summary>
	public void Poke() { }

	private void Update() {
		// Reading TouchCount first is required, since it sets whether MyInput.GetTouch reads touch
		// or mouse data.
		for (int i = 0, len = MyInput.TouchCount; i < len; ++i) {
			m_myTouch[i] = MyInput.GetTouch(i);
			m_fingerScreenPosition[i] = GetFingerScreenPosition(i);
			m_fingerPosition[i] = GetFingerPosition(i);

			switch( m_myTouch[i].phase ) {
			case TouchPhase.Began:
				OnTouchDown( i );
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				OnTouchStay( i );
				break;
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				// For when the touch toggles to ended between two frames.
				if( m_prevTouchPhase[i] != TouchPhase.Moved && m_prevTouchPhase[ i ] != TouchPhase.Stationary ) {
					OnTouchStay( i ); // This will send a move event then the up event
				}
				OnTouchUp( i );
				break;
			}
			m_prevTouchPhase[ i ] = m_myTouch[i].phase;
		}
	}

	private Vector2 GetFingerScreenPosition(int fingerNum) {
		// For example, x = 540 on a 1080-wide screen gives 0.5; positions outside the screen clamp
		// to 0 or 1.
		return new Vector2 (Mathf.Clamp01(m_myTouch [fingerNum].position.x / Screen.width), Mathf.Clamp01(m_myTouch [fingerNum].position.y / Screen.height));
	}

	private Vector3 GetFingerPosition(int fingerNum) {
		if( !Camera.main.orthographic )
			return Camera.main.ScreenToWorldPoint( new Vector3( m_myTouch[fingerNum].position.x, m_myTouch[fingerNum].position.y, -Camera.main.transform.position.z ) );
		else
			return Camera.main.ScreenToWorldPoint( -new Vector3( -m_myTouch[fingerNum].position.x, -m_myTouch[fingerNum].position.y, Camera.main.transform.position.z ) );
	}

	private IEnumerable<Collider2D> GetOverlappingColliders(int fingerNum) {
		return Physics2D.OverlapCircleAll(
			new Vector2(m_fingerPosition[fingerNum].x, m_fingerPosition[fingerNum].y),
			m_touchRadius);
	}

	private void OnTouchDown(int fingerNum) {
		TouchDown(fingerNum, m_fingerPosition[fingerNum], m_fingerScreenPosition[fingerNum]);
	}

	private void OnTouchStay(int fingerNum) {
		Touch(fingerNum, m_fingerPosition[fingerNum], m_fingerScreenPosition[fingerNum]);
	}

	private void OnTouchUp(int fingerNum)
	{
		TouchUp(fingerNum, m_fingerPosition[fingerNum], m_fingerScreenPosition[fingerNum]);
	}

}

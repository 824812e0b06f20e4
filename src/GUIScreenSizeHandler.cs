/*
 * Scales the overlay stage evenly so a reference size fits the screen, and recomputes whenever the
 * screen size changes. It then sends DoLayout to the components on its object so screens can
 * re-centre.
 */
using UnityEngine;

public class GUIScreenSizeHandler : MonoBehaviour
{
	[SerializeField]
	private Vector2 m_pixelPerfectScreenSize;
	private MovieClipOverlayCameraBehaviour m_overlay;
	private int m_lastScreenWidth;
	private int m_lastScreenHeight;

	void Start()
	{
		m_overlay = GetComponent<MovieClipOverlayCameraBehaviour>();
		ApplyScreenSize();
	}

	void Update()
	{
		if (m_lastScreenWidth == Screen.width && m_lastScreenHeight == Screen.height)
		{
			return;
		}

		ApplyScreenSize();
	}

	void ApplyScreenSize()
	{
		m_lastScreenWidth = Screen.width;
		m_lastScreenHeight = Screen.height;
		var scaleX = m_lastScreenWidth / m_pixelPerfectScreenSize.x;
		var scaleY = m_lastScreenHeight / m_pixelPerfectScreenSize.y;
		// The smaller ratio lets the reference area fit both ways: 1920x1080 against 960x640 gives
		// 2 and 1.6875, so the scale is 1.6875.
		var scale = Mathf.Min(scaleX, scaleY);
		m_overlay.stageScale = new Vector2(scale, scale);
		gameObject.SendMessage("DoLayout", SendMessageOptions.DontRequireReceiver);
	}
}

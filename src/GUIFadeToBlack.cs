using System;
using UnityEngine;

/// <summary>
/// Black screen over the game: fades in to black, out from black, or shows it at once. The
/// callback runs when the fade ends.
/// </summary>
public class GUIFadeToBlack : MonoBehaviour
{
	private float m_alpha;
	private float m_from;
	private float m_to;
	private float m_duration;
	private float m_elapsed;
	private bool m_useTimeScale;
	private Action m_onEnd;

	public void StartFadeIn(float duration, Action onEnd, bool useTimeScale)
	{
		StartFade(m_alpha, 1, duration, onEnd, useTimeScale);
	}

	public void StartFadeOut(float duration, Action onEnd, bool useTimeScale)
	{
		StartFade(m_alpha, 0, duration, onEnd, useTimeScale);
	}

	public void DisplayBlackScreen()
	{
		m_onEnd = null;
		m_alpha = m_to = 1;
		m_elapsed = m_duration;
	}

	private void StartFade(float from, float to, float duration, Action onEnd, bool useTimeScale)
	{
		m_from = from;
		m_to = to;
		m_duration = duration;
		m_elapsed = 0;
		m_useTimeScale = useTimeScale;
		m_onEnd = onEnd;
	}

	private void Update()
	{
		if (m_elapsed >= m_duration && m_onEnd == null)
		{
			return;
		}

		m_elapsed += m_useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
		m_alpha = m_duration > 0 ? Mathf.Lerp(m_from, m_to, m_elapsed / m_duration) : m_to;

		if (m_elapsed >= m_duration && m_onEnd != null)
		{
			Action onEnd = m_onEnd;
			m_onEnd = null;
			onEnd();
		}
	}
}

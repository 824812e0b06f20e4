// Stand-in for the Audio Toolkit's AudioObject: a sound lasting 1 s of unscaled time (music until stopped).
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	internal static readonly List<AudioObject> Playing = new List<AudioObject>();

	internal string audioID;
	internal bool kept;
	private float m_time;

	void Awake()
	{
		Playing.Add(this);
	}

	void Update()
	{
		m_time += Time.unscaledDeltaTime;
		if (!kept && m_time >= 1)
			Stop();
	}

	public bool IsPlaying()
	{
		return Playing.Contains(this);
	}

	public void Stop()
	{
		if (Playing.Remove(this))
			Destroy(gameObject);
	}

	void OnDestroy()
	{
		Playing.Remove(this);
	}
}

/*
 * Drives a MovieClipBehaviour's clip frame by frame from this component instead of letting the
 * clip play on its own. Awake stops the clip. In Normal mode, FixedUpdate advances a fractional
 * frame counter by the speed each fixed step; in Ratio mode it holds a frame derived from a 0–1
 * ratio. In both cases it then writes that frame to the clip. The playback methods swap symbols
 * through setUri and can queue a follow-up animation.
 */
using UnityEngine;

public class SWFAnimatedView : MonoBehaviour
{
	public enum PlayMode { Normal, Ratio, Stop };
    
	protected MovieClipBehaviour m_MCBehaviour;
	protected pumpkin.display.MovieClip m_clip;
	private int m_currentFrame;
	private float m_currentFloatFrame;
	private int m_totalFrames;
    private float m_animSpeed = 1.0f;
	private bool m_isLooping = true;

    private PlayMode m_playMode = PlayMode.Normal;

    private string m_followingAnim = null;
    private pumpkin.display.MovieClip m_currentClip;
    private string m_currentUri;

	public virtual void Awake()
	{
		m_MCBehaviour = gameObject.GetComponent<MovieClipBehaviour>();
		m_currentFrame = 0;
		m_currentFloatFrame = 0;
		m_clip = m_MCBehaviour.movieClip;

        if (m_clip != null)
        {
            m_clip.stop();
            m_totalFrames = m_clip.totalFrames;
        }
	}

    public virtual void Update()
    {
    }
	
	public virtual void FixedUpdate()
	{
		switch (m_playMode)
		{
			case PlayMode.Normal:
				PlayNormal();
				break;
			case PlayMode.Ratio:
                // Nothing
				break;
		}

        if (m_clip != null)
		    m_clip.currentFrame = m_currentFrame;
	}

	private void PlayNormal()
	{
		m_currentFloatFrame += m_animSpeed;
		
		// Example with 10 frames at speed 1: the counter reaches 11, which exceeds 10. It then
		// restarts at 0 when looping, or stays at 10 otherwise. A queued animation takes priority
		// and resets the counter.
		if (m_currentFloatFrame > m_totalFrames) 
		{
			if (m_followingAnim != null)
			{
				ChangeAnimation(m_followingAnim);
				m_followingAnim = null;
				return;
			}

			if (m_isLooping)
				m_currentFloatFrame = 0;
			else
				m_currentFloatFrame = m_totalFrames;
		}

		m_currentFrame = Mathf.CeilToInt(m_currentFloatFrame);
	}

    protected void ChangeAnimation(string anim)
    {
        m_currentFloatFrame = 0;
		m_currentFrame = 0;

		m_MCBehaviour.setUri(anim);
		m_clip = m_MCBehaviour.movieClip;

        m_clip.stop();
        m_totalFrames = m_clip.totalFrames;
    }

	public bool IsPlayingAnim(string anim)
	{
        return (anim == GetCurrentAnimation());
	}

    /// <param name="restart">To set at true if you want to restart the animation.</param> 
	public void PlayAnim(string anim, float speed = 1, bool loop = true, bool restart = false)
	{
		if (IsPlayingAnim(anim) && !restart)
			return;

        m_followingAnim = null;

        ChangeAnimation(anim);

		m_playMode = PlayMode.Normal;
		m_animSpeed = speed;
		m_isLooping = loop;
	}

    public string GetCurrentAnimation()
    {
        return m_MCBehaviour.swf + ":" + m_MCBehaviour.symbolName;
    }

	public void SetOrientation(float orientation)
	{
		if (m_clip != null)
			m_clip.scaleX = orientation;
	}

	public void PlayAnimRatio(string anim, float ratio)
	{
		if (!IsPlayingAnim(anim))
		    ChangeAnimation(anim);
		
		ratio = Mathf.Clamp(ratio, 0f, 1f);
		m_playMode = PlayMode.Ratio;
		// The frame is the floor of ratio times frame count: 0.5 of 10 frames gives frame 5, and a
		// ratio of 1 gives 10. FixedUpdate keeps writing this value without advancing it.
		m_currentFrame = Mathf.FloorToInt(ratio * m_totalFrames);
	}

	public void PlayTransitionAnim(string transitionAnim, string followingAnim, float speed = 1, bool loop = true, bool restart = false)
	{
		PlayAnim(transitionAnim, speed, loop, restart);
		
		// This is set after PlayAnim because PlayAnim clears any queued animation.
		m_followingAnim = followingAnim;
	}

	public void SetCurrentAnimSpeed(float speed)
	{
		m_animSpeed = speed;
	}
}

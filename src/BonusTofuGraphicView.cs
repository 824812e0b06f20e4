/*
 * Drives the bonus tofu's SWF animation. Whenever the parent's state changes, it plays the looping
 * move or float animation. Every frame it also shows the icon frame that matches the current bonus
 * type. The "anim" and "icon" child clips are looked up again on every Update until the icon clip
 * is found and cached.
 */
using pumpkin.display;
using pumpkin.swf;
using UnityEngine;

public class BonusTofuGraphicView : SWFAnimatedView
{
	private BonusTofuBehaviour m_bonusTofu;

	private BonusTofuGraphicDefinition m_graphicDefinition;

	private MovieClip m_bonusIconClip;

	public override void Awake()
	{
		base.Awake();
		m_bonusTofu = GetComponentInParent<BonusTofuBehaviour>();
		m_graphicDefinition = m_bonusTofu.Definition.GraphicDefinition;
		m_bonusTofu.StateManager.StateChanged += OnStateChanged;
		InitBonusIconClip();
	}

	private void OnStateChanged()
	{
		switch (m_bonusTofu.GetState())
		{
		case BonusTofuState.Move:
			PlayAnim(m_graphicDefinition.Move, 1f, true);
			break;
		case BonusTofuState.Explode:
			// The explode state plays the float animation in a loop.
			PlayAnim(m_graphicDefinition.Float, 1f, true);
			break;
		}
	}

	private void InitBonusIconClip()
	{
		// Once the icon clip is cached, this returns at once, so the repeated calls from Update
		// cost little.
		if (m_bonusIconClip != null)
		{
			return;
		}
		MovieClipBehaviour movieClipBehaviour = GetComponent<MovieClipBehaviour>();
		if (movieClipBehaviour == null || movieClipBehaviour.movieClip == null)
		{
			return;
		}
		MovieClip clip = movieClipBehaviour.movieClip.GetClip("anim");
		if (clip == null)
		{
			return;
		}
		m_bonusIconClip = clip.GetClip("icon");
		// Stopping the icon clip keeps it on one frame, so only the setFrame calls in Update
		// choose what it shows.
		m_bonusIconClip.stop();
	}

	public override void Update()
	{
		base.Update();
		InitBonusIconClip();
		if (m_bonusIconClip == null)
		{
			return;
		}
		switch (m_bonusTofu.CurrentBonusType)
		{
		case BonusType.Bomb:
			m_bonusIconClip.setFrame(1);
			break;
		case BonusType.Coins:
			m_bonusIconClip.setFrame(3);
			break;
		case BonusType.Tofu:
			m_bonusIconClip.setFrame(2);
			break;
		}
	}
}

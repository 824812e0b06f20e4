/*
 * Plays a mob's sounds in response to its events. Awake finds the sibling MobBehaviour and
 * subscribes to its tofu-hit and mob-hit events and to the explode state's entry event. It then
 * caches the audio definition. Both kinds of hit share one sound.
 */
using UnityEngine;

public class MobAudioView : MonoBehaviour
{
    private MobAudioDefinition m_audioDefinition;
    private MobBehaviour m_mob;

    private void Awake()
    {
        m_mob = GetComponent<MobBehaviour>();
        m_mob.HitByTofuEvent += OnHitByTofu;
        m_mob.HitByMobEvent += OnHitByMob;
        m_mob.MobStateManager.ExplodeState.EnterStateEvent += OnEnterStateExplode;
        InitDefinition();
    }

    /// <summary>
    /// Public so the cached definition can be re-read if the mob's definition changes after Awake.
    /// </summary>
    public void InitDefinition()
    {
        m_audioDefinition = m_mob.Definition.AudioDefinition;
    }
    
    /// <summary>
    /// Runs when the explode state is entered, not when the object is destroyed.
    /// </summary>
    private void OnEnterStateExplode()
    {
        AudioController.Play(m_audioDefinition.MobDieGen);
    }
    
    private void OnHitByMob(MobBehaviour obj)
    {
        Hit();
    }

    private void OnHitByTofu(TofuBehaviour tofu)
    {
        Hit();
    }

    private void Hit()
    {
        AudioController.Play(m_audioDefinition.MobHitGen);
    }
}

/*
 * Freezes a mob in place for a fixed time after a hit, then returns it to the Move state. Enter
 * reads the duration from the mob's definition, and Update counts it down while zeroing the
 * velocity every frame.
 */
using UnityEngine;

public class HitStopMobStateBehaviour : HitMobStateBehaviour
{
    private float m_duration;

    public HitStopMobStateBehaviour(MobBehaviour mob, StateManager stateManager) : base(mob, stateManager)
    {
    }

    protected override void Enter()
    {
        base.Enter();
        // The countdown restarts from the definition on every entry. With the default of 1.5, the
        // state lasts until 1.5 seconds of frame time have passed.
        m_duration = m_mob.Definition.HitStopMobStateSettings.Duration;
    }

    protected override void Update()
    {
        // The velocity is zeroed every frame, not just once, so any impulse from physics during
        // the stop is cancelled.
        rigidbody2D.velocity = Vector2.zero;
        m_duration -= Time.deltaTime;
        if (m_duration <= 0f)
        {
            ChangeState(MobState.Move);
        }
    }
}

/*
 * Final countdown state: on entry it removes the mob from the wave hot list, then after 0.25 s of
 * Update calls it destroys the MobBehaviour component referenced by m_mob.
 */
using UnityEngine;

public class DeadMobStateBehaviour : MobStateBehaviour {

    private const float m_deadDuration = 0.25f;
    private float m_deadTimer;

    public DeadMobStateBehaviour(MobBehaviour mob, StateManager stateManager)
        : base(mob, stateManager)
    {}

    protected override void InitState() {}
    protected override void Enter() {
        m_deadTimer = m_deadDuration;
        WaveManager.Instance.RemoveFromHotList(m_mob);
    }
    protected override void EventsHookUp() {}
    protected override void EventsHookOff() {}

    protected override void Update() {
        m_deadTimer -= Time.deltaTime;
        if (m_deadTimer <= 0) {
            Die();
        }
    }

    private void Die() {
        Object.Destroy(m_mob);
    }

    protected override void Exit() {}
}

/*
 * Terminal state reached on explosion: it zeroes velocity, spawns pinata mobs in a fan of angles,
 * sends an explode event, then calls the mob's Die.
 */
using UnityEngine;

public class ExplodeMobStateBehaviour : MobStateBehaviour {

    private const float m_explosionDuration = 0f;
    private float m_explosionTimer;

    public ExplodeMobStateBehaviour(MobBehaviour mob, StateManager stateManager)
        : base(mob, stateManager) {
    }

    protected override void InitState() {}
    protected override void Enter() {
        rigidbody2D.velocity = Vector2.zero;
        m_explosionTimer = m_explosionDuration;
        PinataSpawns();
    }

    private void PinataSpawns()
    {
        // no pinata is spawned if the mob had exploded from a bomb, nor if the mob had no pinata
        if (m_mob.ExplodeByBomb || m_mob.Definition.PinataObjects.Count == 0)
            return;

        // Several pinatas are spread evenly from the minimum angle to the maximum, while a single
        // one gets a random angle. For example, 3 objects with a range of -30 to 30 give a step of
        // 30 and angles -30, 0 and 30.
        var currentAngle = m_mob.Definition.PinataAngleMin;
        var pinataAngleStep = 0f;

        if (m_mob.Definition.PinataObjects.Count == 1)
        {
            currentAngle = Random.Range(m_mob.Definition.PinataAngleMin, m_mob.Definition.PinataAngleMax);
        }
        else
        {
            pinataAngleStep = (m_mob.Definition.PinataAngleMax - m_mob.Definition.PinataAngleMin) / (m_mob.Definition.PinataObjects.Count - 1);
        }

        var pinataObjectsCount = m_mob.Definition.PinataObjects.Count;

        for (var i = 0; i < pinataObjectsCount; ++i)
        {
            var spawnedObject = MobPoolManager.Instance.SpawnMob(m_mob.Definition.PinataObjects[i], transform.position);

            var sMob = spawnedObject.GetMob();
            // The default state and spawn parameters are written before ChangeState, so they are
            // in place when PinataSpawn is entered.
            sMob.DefaultState = MobState.PinataSpawn;

            sMob.MobStateManager.PinataSpawnState.PinataAngle = currentAngle;
            sMob.MobStateManager.PinataSpawnState.PinataFriction = m_mob.Definition.PinataFriction;
            sMob.MobStateManager.PinataSpawnState.PinataSpeed = Random.Range(m_mob.Definition.PinataSpeedMin, m_mob.Definition.PinataSpeedMax);
            sMob.MobStateManager.PinataSpawnState.PinataDuration = m_mob.Definition.PinataDuration;

            sMob.ChangeState(sMob.DefaultState);

            currentAngle += pinataAngleStep;
        }
    }
    protected override void EventsHookUp() {}
    protected override void EventsHookOff() {}

    protected override void Update() {
        m_mob.SendEventExplode();

        // The timer starts at 0, so the first Update sends one explode event and then calls Die.
        m_explosionTimer -= Time.deltaTime;
        if (m_explosionTimer <= 0) {
            Die();
        }
    }

    private void Die() {
        m_mob.Die();
    }

    protected override void Exit() {}
}

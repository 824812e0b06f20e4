/*
 * Base for all mob states: it keeps the mob, its transform and its Rigidbody2D, maps each concrete
 * state class to its MobState value, and forwards state changes to the mob.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MobStateBehaviour : StateBehaviour
{
    #region Fields
    /// <summary>
    /// Filled once in the static constructor with one entry per concrete state class; a class
    /// missing here gets only a log line from GetMobState.
    /// </summary>
    private static readonly Dictionary<Type, MobState> m_mobStateDictionary;

    protected MobBehaviour m_mob;

    protected Transform transform;
    protected Rigidbody2D rigidbody2D;

    #endregion

    static MobStateBehaviour() {
        var newDictionary = new Dictionary<Type, MobState>();

        newDictionary.Add(typeof(DeadMobStateBehaviour), MobState.Dead);
        newDictionary.Add(typeof(ExplodeMobStateBehaviour), MobState.Explode);
        newDictionary.Add(typeof(HitStopMobStateBehaviour), MobState.HitStop);
        newDictionary.Add(typeof(MoveMobStateBehaviour), MobState.Move);
        newDictionary.Add(typeof(SmashMobStateBehaviour), MobState.Smash);
        newDictionary.Add(typeof(BounceMobStateBehaviour), MobState.Bounce);
        newDictionary.Add(typeof(PinataSpawnMobStateBehaviour), MobState.PinataSpawn);
        newDictionary.Add(typeof(GameOverMobStateBehaviour), MobState.GameOver);
        
        m_mobStateDictionary = newDictionary;
    }

    protected MobStateBehaviour(MobBehaviour mob, StateManager stateManager)
        : base(mob, stateManager)
    {
        m_mob = mob;
        // Derived settings such as the hit-contact angles are recomputed whenever the mob's
        // definition changes.
        m_mob.DefinitionChange += InitState;

        transform = m_mob.transform;
        rigidbody2D = m_mob.GetComponent<Rigidbody2D>();

        m_mobState = GetMobState(this);

        // Runs the derived InitState from the base constructor, so it runs before any derived
        // constructor body.
        InitState();
    }
    protected abstract void InitState();

    protected static MobState GetMobState(MobStateBehaviour mobStateBehaviour) {
        MobState value;
        // For an unmapped type the log line is written and default(MobState) is returned.
        if (!m_mobStateDictionary.TryGetValue(mobStateBehaviour.GetType(), out value)) {
            Debug.Log("mob state not found : " + mobStateBehaviour.GetType());
        }
        return value;
    }

    protected void ChangeState(MobState state) {
        m_mob.ChangeState(state);
    }
}

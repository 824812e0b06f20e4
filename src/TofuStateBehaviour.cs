/*
 * Base class for the tofu states. It caches the tofu, its definition, transform and Rigidbody2D,
 * and works out its own TofuState from its concrete type through a static table. The new fields
 * hide inherited members of the same name, so states use these cached components.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TofuStateBehaviour : StateBehaviour
{
    /// <summary>
    /// A new state class needs an entry here; without one, GetTofuState logs a message and returns
    /// default(TofuState).
    /// </summary>
    private static readonly Dictionary<System.Type, TofuState> m_tofuStateDictionary = new Dictionary<System.Type, TofuState>()
    {
        { typeof(AttackTofuStateBehaviour), TofuState.Attack },
        { typeof(FloatingTofuStateBehaviour), TofuState.Floating },
        { typeof(GroundTofuStateBehaviour), TofuState.Ground },
        { typeof(ImpactCooldownTofuStateBehaviour), TofuState.ImpactCooldown },
        { typeof(GameOverTofuStateBehaviour), TofuState.GameOver },
		{ typeof(SpawnFromBonusTofuStateBehaviour), TofuState.SpawnFromBonus },
    };

    protected TofuBehaviour m_tofu;
    protected TofuDefinition m_definition;
    protected new Transform transform;
    protected new Rigidbody2D rigidbody2D;

    protected TofuStateBehaviour(TofuBehaviour tofu, StateManager stateManager)
        : base(tofu, stateManager)
    {
        m_tofu = tofu;
        m_definition = m_tofu.Definition;

        transform = m_tofu.transform;
        rigidbody2D = m_tofu.GetComponent<Rigidbody2D>();

        m_tofuState = GetTofuState(this);
    }

    protected static TofuState GetTofuState(TofuStateBehaviour tofuStateBehaviour)
    {
        TofuState res;
        if (!m_tofuStateDictionary.TryGetValue(tofuStateBehaviour.GetType(), out res))
        {
            Debug.Log("tofu state not found : " + tofuStateBehaviour.GetType());
        }
        return res;
    }

    /// <summary>
    /// Goes through TofuBehaviour.ChangeState so that launch statistics are counted on entering
    /// Attack.
    /// </summary>
    protected void ChangeState(TofuState state)
    {
        m_tofu.ChangeState(state);
    }
}

/*
 * Hit-state variant that pins the mob in place by zeroing its velocity every Update, while keeping
 * the base class's attack handling.
 */
using UnityEngine;

public class GameOverMobStateBehaviour : HitMobStateBehaviour 
{
    public GameOverMobStateBehaviour(MobBehaviour mob, StateManager stateManager) 
        : base(mob, stateManager)
    {}

    protected override void Update() 
    {
        m_mob.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

}

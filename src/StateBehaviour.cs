/*
 * Base state machine shared by tofus, mobs and bonus tofus. StateManager keeps the current and
 * previous states and exposes ExitState and UpdateState as multicast delegates. The active
 * StateBehaviour adds its handlers to them on entry and removes them on exit, so calls on the
 * manager reach only the current state. Subclasses supply Enter, Exit, Update and the event hook
 * methods.
 */
using UnityEngine;

public enum PinataDartState { Descend, Ascend }

public abstract class StateManager
{
    public System.Action ExitState = delegate {};
    public System.Action UpdateState = delegate {};
    public System.Action StateChanged = delegate {};

    StateBehaviour m_state;
    protected StateBehaviour m_previousState;

    public StateBehaviour State
    {
        get
        {
            return m_state;
        }
    }

    protected void ChangeState( StateBehaviour newState )
    {
        // Exit must run first. If the new state entered first, its own OnExitState would already
        // be on ExitState and would run too, unhooking it at once.
        ExitState();
        
        SetState(newState);
        EnterState();

        StateChanged();
    }

    void SetState( StateBehaviour newState )
    {
        m_previousState = State;
        m_state = newState;
    }

    void EnterState()
    {
        State.EnterState();
    }
    
    public void Update()
    {
        // Reaches only the state that last entered and has not exited. Before any entry, only the
        // empty default runs.
        UpdateState();        
    }

    public abstract void StatesCreate();
}

public abstract class StateBehaviour 
{
    protected TofuState m_tofuState;
    protected MobState m_mobState;
    protected BonusTofuState m_bonusTofuState;

    /// <summary>
    /// Time.time at the last entry. For example, a state entered at 3.0 and read at 3.6 has a state
    /// time of 0.6, which passes SpawnFromBonus's 0.5 check.
    /// </summary>
    protected float m_startTime;

    readonly StateManager m_stateManager;

    public System.Action EnterStateEvent = delegate {};

    protected StateBehaviour(CharacterBehaviour character, StateManager stateManager)
    {
        m_stateManager = stateManager;
    }

    public TofuState TofuState
    {
        get
        {
            return m_tofuState;
        }
    }

    public MobState MobState
    {
        get
        {
            return m_mobState;
        }
    }

    public BonusTofuState BonusTofuState
    {
        get
        {
            return m_bonusTofuState;
        }
    }

    protected float GetStateTime()
    {
       return Time.time - m_startTime;
    }

    public void EnterState()
    {
        m_startTime = Time.time;

        OnEnterState();
    }

    void OnEnterState()
    {
        // Enter runs before the hooks and subscriptions, and EnterStateEvent fires last, once the
        // state is fully wired.
        Enter();
        EventsHookUp();

        
        m_stateManager.ExitState += OnExitState;
        m_stateManager.UpdateState += Update;

        EnterStateEvent();
    }

    void OnExitState()
    {
        // Mirrors entry in reverse. Removing the handlers from the manager's delegates stops a
        // state that has been left from getting further updates or exit calls.
        Exit();
        EventsHookOff();
        
        m_stateManager.ExitState -= OnExitState;
        m_stateManager.UpdateState -= Update;
    }

    protected abstract void Enter();
    protected abstract void EventsHookUp();
    protected abstract void EventsHookOff();
    protected abstract void Update();
    protected abstract void Exit();
}

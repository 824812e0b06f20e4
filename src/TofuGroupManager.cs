/*
 * Keeps the list of live tofus and assigns one tofu to each finger's throw. Instance lazily
 * creates a persistent GameObject on first access, unless the application is quitting. When aiming
 * starts, it picks the grounded tofu closest to the finger's x position, sends it sprinting there
 * and raises TofuReadyToAttack. When the attack starts, it makes that tofu attack, raises
 * TofuAttackStart and compacts the per-finger slots. Tofus add themselves in Awake and are removed
 * when their Destroyed event fires.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class TofuGroupManager : MonoBehaviour
{
    #region Events

    public event Action<float> WalkTo = (a) => { };
    public event Action<int> TofuReadyToAttack = (a) => { };
    /// <summary>
    /// This is a public delegate field rather than an event, so outside code can overwrite it, even
    /// with null; that is why it is null-checked before being invoked.
    /// </summary>
    public Action<TofuBehaviour> TofuAttackStart = (a) => {};

    #endregion
    #region Private Fields

    private static TofuGroupManager s_instance;

    List<TofuBehaviour> m_tofuList = new List<TofuBehaviour>();
    /// <summary>
    /// Holds one slot per finger, indexed by finger number, so fingerNum must be below
    /// InputManager.FingerCount.
    /// </summary>
    TofuBehaviour[] m_attackingTofu = new TofuBehaviour[InputManager.FingerCount];

    #endregion

    #region Properties

    public static TofuGroupManager Instance
    {
        get
        {
            if (s_instance != null)
                return s_instance;

            if (InitGame.ApplicationIsQuitting)
                return null;

            s_instance = new GameObject("TofuGroupManager").AddComponent<TofuGroupManager>();

            GameManager.Instance.GameHandler.AddToInstances(s_instance.gameObject, false, false);
            DontDestroyOnLoad(s_instance.gameObject);
            
            return s_instance;
        }
    }

    public List<TofuBehaviour> TofuList
    {
        get { return m_tofuList; }
        set { m_tofuList = value; }
    }

    #endregion

    #region Private Methods

    void Start()
    {
        EventsHookUp();
    }

    void EventsHookUp()
    {
        PlayerController.Instance.AimStart += OnAimStart;
        PlayerController.Instance.AttackStart += OnAttackStart;
    }

    void EventsHookOff()
    {
        if (PlayerController.Instance != null)
        {      
            PlayerController.Instance.AimStart -= OnAimStart;
            PlayerController.Instance.AttackStart -= OnAttackStart;
        }
    }

    public void AddMe(TofuBehaviour tofu)
    {
        m_tofuList.Add(tofu);
        // Paired with OnTofuDestroyed, which unsubscribes and drops the tofu from the list.
        tofu.Destroyed += OnTofuDestroyed;
    }

    void OnTofuDestroyed(GameObject obj)
    {

        TofuBehaviour tofuBehaviour = obj.GetComponent<TofuBehaviour>();

        // A destroyed object without a TofuBehaviour is ignored.
        if (tofuBehaviour == null)
            return;

        m_tofuList.Remove(tofuBehaviour);
        tofuBehaviour.Destroyed -= OnTofuDestroyed;
    }

    void OnAimStart(int fingerNum, float x)
    {
        // The slot is cleared first, so a finger that finds no grounded tofu ends up with no
        // assignment.
        m_attackingTofu[fingerNum] = null;


        // Example: with grounded tofus at x 1 and 4 and a touch at x 3, the distances are 2 and 1,
        // so the tofu at 4 is chosen. On a tie the earlier tofu in the list wins, because the test
        // is strict.
        float minDistance = Mathf.Infinity;

        int count = TofuList.Count;
        for (int t = 0; t < count; t++)
        {
            if (TofuList[t].IsInState(TofuState.Ground))
            {
                float distance = Mathf.Abs(x-TofuList[t].transform.position.x);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    m_attackingTofu[fingerNum] = TofuList[t];
                }
            }
        }

        if (m_attackingTofu[fingerNum] != null)
        {
            m_attackingTofu[fingerNum].TofuStateManager.GroundState.SprintTo(x);
            TofuReadyToAttack(fingerNum);
        }
    }

    void OnAttackStart(int fingerNum, Vector2 dir)
    {
        // A finger that found no grounded tofu at aim start does nothing here.
        if (m_attackingTofu[fingerNum] == null)
            return;

        m_attackingTofu[fingerNum].TofuStateManager.GroundState.Attack(dir);

        if( TofuAttackStart != null )
        {
            TofuAttackStart(m_attackingTofu[fingerNum]);
        }

        // Shifts later slots down one place and empties the last. With three fingers and fingerNum
        // 0, slot 1 moves to 0, slot 2 to 1, and slot 2 becomes null, as PlayerController shifts
        // its own slots when a throw fires.
        for (int i = fingerNum; i < m_attackingTofu.Length - 1; i++)
        {
            m_attackingTofu[i] = m_attackingTofu[i+1];
        }

        m_attackingTofu[m_attackingTofu.Length-1] = null;
    }

    void OnDestroy()
    {
        EventsHookOff();
    }

    #endregion
}

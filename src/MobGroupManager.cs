/*
 * Keeps a list of live mobs. Each mob adds itself through AddMe on every SetDefinition and is
 * removed when it raises MobDeadEvent, so the list can answer position queries. The instance is
 * created on first use and kept across scene loads.
 */
using System.Linq;
using UnityEngine;

public class MobGroupManager : MonoBehaviour
{
    private static MobGroupManager s_instance;
    private System.Collections.Generic.List<MobBehaviour> m_mobList = new System.Collections.Generic.List<MobBehaviour>();

    public static MobGroupManager Instance
    {
        get
        {
            if (s_instance != null)
            {
                return s_instance;
            }

            // Once the application is quitting, returns null instead of creating a new object.
            if (InitGame.ApplicationIsQuitting)
            {
                return null;
            }

            s_instance = new GameObject("MobGroupManager").AddComponent<MobGroupManager>();
            GameManager.Instance.GameHandler.AddToInstances(s_instance.gameObject);
            DontDestroyOnLoad(s_instance.gameObject);
            return s_instance;
        }
    }

    public void AddMe(MobBehaviour mob)
    {
        if (mob == null || m_mobList.Contains(mob))
        {
            return;
        }

        m_mobList.Add(mob);
        // The duplicate check also keeps this handler from being subscribed twice to the same mob.
        mob.MobDeadEvent += OnMobMobDeadEvent;
    }

    private void OnMobMobDeadEvent(MobBehaviour mob)
    {
        if (mob == null || !m_mobList.Contains(mob))
        {
            return;
        }

        m_mobList.Remove(mob);
        // Unsubscribing means a reused mob is subscribed exactly once again when SetDefinition
        // re-adds it.
        mob.MobDeadEvent -= OnMobMobDeadEvent;
    }

    public bool IsAnyMobBelow(float y)
    {
        // Returns false on an empty list. The comparison is strict, so a mob exactly at y does not
        // count.
        return m_mobList.Any(mobBehaviour => mobBehaviour.transform.position.y < y);
    }
}

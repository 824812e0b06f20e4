/*
 * Spawns the listed prefabs one at a time through MobPoolManager at its own position. The first
 * comes after m_spawnDelay seconds, each later one m_spawnGap seconds after the previous, and then
 * the spawner destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobSpawner : MonoBehaviour
{
    [SerializeField] private List<GameObject> m_mobToSpawn;
    [SerializeField] private float m_spawnDelay;
    [SerializeField] private float m_spawnGap = 1;
    private bool m_mobSpawed;
    private float m_startTime;
    private int m_mobCount;
    private int m_currentMob;

    private void Start()
    {
        m_startTime = Time.time;
        m_mobCount = m_mobToSpawn.Count;
    }

    private void Update()
    {
        if ((Time.time) > m_spawnDelay + m_startTime)
        {
            SpawnMob();
        }

        if (m_mobSpawed)
        {
            Destroy(gameObject);
        }
    }

    private void SpawnMob()
    {
        MobPoolManager.Instance.SpawnMob(m_mobToSpawn[m_currentMob], transform.position);

        if (m_currentMob == m_mobCount - 1)
        {
            m_mobSpawed = true;
        }
        else
        {
            m_currentMob++;
            m_startTime = Time.time;
            // Reusing m_spawnDelay for the gap means that delay 3 and gap 1 spawn at about 3, 4
            // and 5 seconds.
            m_spawnDelay = m_spawnGap;
        }
    }
}

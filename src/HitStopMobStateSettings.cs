/*
 * Asset holding how long HitStopMobStateBehaviour keeps a mob frozen, in seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class HitStopMobStateSettings : ScriptableObject
{
    [SerializeField]
    private float m_duration = 1.5f;

    public float Duration
    {
        get { return m_duration; }
    }
}

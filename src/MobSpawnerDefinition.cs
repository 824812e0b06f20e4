/*
 * Asset describing a group of objects to launch, with speed and angle ranges, friction and a
 * duration. MobDefinition holds a list of these. Its fields are set in the inspector and exposed
 * read-only.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobSpawnerDefinition : ScriptableObject
{
    [SerializeField]
    private List<GameObject> m_objects = new List<GameObject>();

    [SerializeField]
    private float m_speedMin;

    [SerializeField]
    private float m_speedMax;

    [SerializeField]
    private float m_friction;

    [SerializeField]
    private float m_angleMin;

    [SerializeField]
    private float m_angleMax;

    [SerializeField]
    private float m_duration;

    /// <summary>
    /// Returns the list itself, so changes through it change the asset.
    /// </summary>
    public List<GameObject> Objects
    {
        get { return m_objects; }
    }

    public float SpeedMin
    {
        get { return m_speedMin; }
    }

    public float SpeedMax
    {
        get { return m_speedMax; }
    }

    public float Friction
    {
        get { return m_friction; }
    }

    public float AngleMin
    {
        get { return m_angleMin; }
    }

    public float AngleMax
    {
        get { return m_angleMax; }
    }

    public float Duration
    {
        get { return m_duration; }
    }
}

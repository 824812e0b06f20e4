/*
 * Unity asset that holds the clip name a mob uses for each visual situation, the SWF file they
 * come from, and whether bouncing spins the mob. Each string getter returns a full clip reference
 * by joining the SWF path and the stored name with a colon. Each setter stores only the bare name.
 * MobGraphicsView reads these getters to choose the clip for each mob state.
 */
using UnityEngine;
using pumpkin.swf;

public class MobGraphicsDefinition : ScriptableObject
{
    [SerializeField]
    string m_moveFar;
    [SerializeField]
    string m_moveNear;
    [SerializeField]
    string m_farNearTransition;
    [SerializeField]
    string m_impact;
    [SerializeField]
    string m_hit;
    [SerializeField]
    string m_smash;
    [SerializeField]
    string m_bounce;
    [SerializeField]
    string m_explosion;
    [SerializeField]
    string m_attack;
    [SerializeField]
    string m_gameOver;
    [SerializeField]
    bool m_randomBounceRotation;
    /// <summary>
    /// Shared prefix of every clip getter, so changing it moves all clip references to another file
    /// at once.
    /// </summary>
    [SerializeField]
    string m_swfUri = "Art/Mobs/Mobs02.swf";

    /// <summary>
    /// Because the setter stores the bare name and the getter adds the prefix, setting "Run" and
    /// reading it back with the default SwfUri yields "Art/Mobs/Mobs02.swf:Run". The other string
    /// properties behave the same way.
    /// </summary>
    public string MoveFar
    {
        get
        {
            return m_swfUri + ":" + m_moveFar;
        }
        set
        {
            m_moveFar = value;
        }
    }

    public string MoveNear
    {
        get
        {
            return m_swfUri + ":" + m_moveNear;
        }
        set
        {
            m_moveNear = value;
        }
    }

    public string FarNearTransition
    {
        get
        {
            return m_swfUri + ":" + m_farNearTransition;
        }
        set
        {
            m_farNearTransition = value;
        }
    }

    public string Impact
    {
        get
        {
            return m_swfUri + ":" + m_impact;
        }
        set
        {
            m_impact = value;
        }
    }

    public string Hit
    {
        get
        {
            return m_swfUri + ":" + m_hit;
        }
        set
        {
            m_hit = value;
        }
    }

    public string Smash
    {
        get
        {
            return m_swfUri + ":" + m_smash;
        }
        set
        {
            m_smash = value;
        }
    }

    public string Explosion
    {
        get
        {
            return m_swfUri + ":" + m_explosion;
        }
        set
        {
            m_explosion = value;
        }
    }

    public string Attack
    {
        get
        {
            return m_swfUri + ":" + m_attack;
        }
        set
        {
            m_attack = value;
        }
    }

    public string Bounce
    {
        get
        {
            return m_swfUri + ":" + m_bounce;
        }
        set
        {
            m_bounce = value;
        }
    }

    /// <summary>
    /// Unlike the clip properties, SwfUri returns exactly what was stored.
    /// </summary>
    public string SwfUri
    {
        get
        {
            return m_swfUri;
        }
        set
        {
            m_swfUri = value;
        }
    }

    /// <summary>
    /// Has no setter, so its value comes only from the serialized field.
    /// </summary>
    public bool RandomBounceRotation
    {
        get
        {
            return m_randomBounceRotation;
        }
    }

    public string GameOver
    {
        get
        {
            return m_swfUri + ":" + m_gameOver;
        }
        set
        {
            m_gameOver = value;
        }
    }
}

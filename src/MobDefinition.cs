/*
 * Holds the tuning for one kind of mob as a ScriptableObject asset: starting and allowed states,
 * per-state settings, hit-contact rules, pinata and spawner drops, FX, graphics and audio
 * definitions, child scales, Hp and base points. MobBehaviour.SetDefinition reads it on each spawn
 * or reuse. MobPoolManager copies a template prefab's definition onto a pooled mob, so one asset
 * is shared by every mob using it, and a change made through a setter reaches all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobDefinition : ScriptableObject
{
    [SerializeField]
    private MobType m_mobType;				

    // States
    [Header("States _______________________________________")]
    [SerializeField]
    private MobState m_defaultMobState;

    [SerializeField]
    private DeathBehaviour m_deathBehaviour;

    [SerializeField]
    private AllowedMobState m_allowedMobState;

    /// <summary>
    /// Each settings object in this group holds the values for one mob state and is read through
    /// the matching property.
    /// </summary>
    [Header("States Settings _______________________________________")]
    // State Settings
    [SerializeField]
    private MoveMobStateSettings m_moveMobStateSettings;

    [SerializeField]
    private SmashMobStateSettings m_smashMobStateSettings;

    [SerializeField]
    private HitStopMobStateSettings m_hitStopMobStateSettings;

    [SerializeField]
    private BounceMobStateSettings m_bounceMobStateSettings;

    // HitContact
    [Header("HitContact _______________________________________")]
    [SerializeField]
    private bool m_allowHitContact;

    [SerializeField]
    private HitContactBehaviour m_hitContactBehaviour;

    [SerializeField]
    private float m_hitContactDirection;

    [SerializeField]
    private float m_hitContactDuration;

    // Pinata
    [Header("Pinata _______________________________________")]
    [SerializeField]
    private List<GameObject> m_pinataObjects = new List<GameObject>();

    /// <summary>
    /// Speed and angle each come as a min and max pair, stored beside friction and a duration for
    /// the objects in m_pinataObjects.
    /// </summary>
    [SerializeField]
    private float m_pinataSpeedMin;

    [SerializeField]
    private float m_pinataSpeedMax;

    [SerializeField]
    private float m_pinataFriction;

    [SerializeField]
    private float m_pinataAngleMin;

    [SerializeField]
    private float m_pinataAngleMax;

    [SerializeField]
    private float m_pinataDuration;

    // MobSpawner
    [Header("MobSpawner _______________________________________")]
    [SerializeField]
    private List<MobSpawnerDefinition> m_mobSpawnerDefinitions = new List<MobSpawnerDefinition>();

    //The delay in seconds before this mob will be added into the game
    [SerializeField]
    private float m_mobSpawnerInitialDelay;

    [SerializeField]
    private float m_mobSpawnerCooldown;

    // Tofu
    [Header("Tofu _______________________________________")]
    [SerializeField]
    private bool m_tofuBounceAfterAttack = true;

    // Visual
    [Header("Visual _______________________________________")]
    [SerializeField]
    private MobFXDefinition m_fxDefinition;

    [SerializeField]
    private MobGraphicsDefinition m_graphicsDefinition;

    [SerializeField]
    [Header("Audio _______________________________________")]
    private MobAudioDefinition m_audioDefinition;

    // Scale
    [Header("Scale _______________________________________")]
    [SerializeField]
    private float m_parentScale = 1;

    /// <summary>
    /// These are local scales applied by MobBehaviour.InitScales, so each child is also multiplied
    /// by m_parentScale. With the defaults, the view ends at 0.85, the wall, ground and ceiling
    /// sensors at 0.75 and the mob sensor at 0.5 of the root's size.
    /// </summary>
    [SerializeField]
    private float m_mobColliderScale = 1;

    [SerializeField]
    private float m_mobSensorScale = 0.5f;

    [SerializeField]
    private float m_groundSensorScale = 0.75f;

    [SerializeField]
    private float m_wallSensorScale = 0.75f;

    [SerializeField]
    private float m_ceilingSensorScale = 0.75f;

    [SerializeField]
    private float m_viewScale = 0.85f;

    /// <summary>
    /// InitScales does not apply this value. Its public setter changes it for every mob sharing
    /// this asset.
    /// </summary>
    [SerializeField]
    private float m_warmFeedbackScale = 1;

    // Values 
    [Header("Values _______________________________________")]
    [SerializeField]
    private int m_hp = 1;

    /// <summary>
    /// Becomes the starting ScoreCarried in MobScoringManager on each InitDefinition. With chain 1
    /// and combo factor 1, an exploding mob adds exactly this many points.
    /// </summary>
    [SerializeField]
    private int m_basePointsValue = 1;

    /// <summary>
    /// Angle window for hit contact, defaulting to 180, kept in the Values group apart from the
    /// other hit-contact fields.
    /// </summary>
    [SerializeField]
    private float m_hitContactAngleWindow = 180;

    /// <summary>
    /// The state SetDefinition enters on every spawn or reuse, after Hp has been restored.
    /// </summary>
    public MobState DefaultMobState
    {
        get { return m_defaultMobState; }
    }

    public AllowedMobState AllowedMobState
    {
        get { return m_allowedMobState; }
    }

    public MoveMobStateSettings MoveMobStateSettings
    {
        get { return m_moveMobStateSettings; }
    }

    public float HitContactDirection
    {
        get { return m_hitContactDirection; }
    }

    public SmashMobStateSettings SmashMobStateSettings
    {
        get { return m_smashMobStateSettings; }
    }

    /// <summary>
    /// Copied into MobBehaviour.Hp by SetDefinition, so each reuse starts again from this value
    /// (default 1).
    /// </summary>
    public int Hp
    {
        get { return m_hp; }
    }

    public HitStopMobStateSettings HitStopMobStateSettings
    {
        get { return m_hitStopMobStateSettings; }
    }

    public DeathBehaviour DeathBehaviour
    {
        get { return m_deathBehaviour; }
    }

    /// <summary>
    /// The setter writes into the shared asset, so every mob using this definition starts from the
    /// new value at its next InitDefinition.
    /// </summary>
    public int BasePointsValue
    {
        get { return m_basePointsValue; }
        set { m_basePointsValue = value; }
    }

    /// <summary>
    /// Replacing FxDefinition or GraphicsDefinition swaps it for all mobs sharing this asset.
    /// MobPoolManager reads FxDefinition when prewarming effects.
    /// </summary>
    public MobFXDefinition FxDefinition
    {
        get { return m_fxDefinition; }
        set { m_fxDefinition = value; }
    }

    public MobGraphicsDefinition GraphicsDefinition
    {
        get { return m_graphicsDefinition; }
        set{ m_graphicsDefinition = value;}
    }

    public BounceMobStateSettings BounceMobStateSettings
    {
        get { return m_bounceMobStateSettings; }
    }

    /// <summary>
    /// Returns the list itself, so edits through it change the asset.
    /// </summary>
    public List<GameObject> PinataObjects
    {
        get { return m_pinataObjects; }
    }

    public float PinataSpeedMin
    {
        get { return m_pinataSpeedMin; }
    }

    public float PinataSpeedMax
    {
        get { return m_pinataSpeedMax; }
    }

    public float PinataFriction
    {
        get { return m_pinataFriction; }
    }

    public float PinataAngleMin
    {
        get { return m_pinataAngleMin; }
    }

    public float PinataAngleMax
    {
        get { return m_pinataAngleMax; }
    }

    public float PinataDuration
    {
        get { return m_pinataDuration; }
    }

    public bool TofuBounceAfterAttack
    {
        get { return m_tofuBounceAfterAttack; }
    }

    public bool AllowHitContact
    {
        get { return m_allowHitContact; }
    }

    public HitContactBehaviour HitContactBehaviour
    {
        get { return m_hitContactBehaviour; }
    }

    public float HitContactAngleWindow
    {
        get { return m_hitContactAngleWindow; }
    }

    public float HitContactDuration
    {
        get { return m_hitContactDuration; }
    }

    public List<MobSpawnerDefinition> MobSpawnerDefinitions
    {
        get { return m_mobSpawnerDefinitions; }
    }

    public float MobSpawnerCooldown
    {
        get { return m_mobSpawnerCooldown; }
    }

    public float MobSpawnerInitialDelay
    {
        get { return m_mobSpawnerInitialDelay; }
    }

    // Scale
    public float ParentScale
    {
        get { return m_parentScale; }
    }

    public float MobColliderScale
    {
        get { return m_mobColliderScale; }
    }

    public float MobSensorScale
    {
        get { return m_mobSensorScale; }
    }

    public float GroundSensorScale
    {
        get { return m_groundSensorScale; }
    }

    public float WallSensorScale
    {
        get { return m_wallSensorScale; }
    }

    public float CeilingSensorScale
    {
        get { return m_ceilingSensorScale; }
    }

    public float ViewScale
    {
        get { return m_viewScale; }
    }

    public float WarmFeedbackScale
    {
        get { return m_warmFeedbackScale; }
        set { m_warmFeedbackScale = value; }
    }

    public MobAudioDefinition AudioDefinition
    {
        get { return m_audioDefinition; }
    }
}

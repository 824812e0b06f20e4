/*
 * Asset of effect prefabs for one kind of mob: destruction bursts, impact flashes, the combo star,
 * coin particles, trails and the game-over effect. MobFXView reads it through the mob's definition
 * and spawns entries through the object pool. Any entry left empty is skipped by its spawn
 * helpers, so a mob can use only a subset of the effects. Every entry has a public setter, so code
 * can swap a prefab at runtime as well as in the inspector.
 */
using UnityEngine;

public class MobFXDefinition : ScriptableObject
{
    [SerializeField] private GameObject m_destroyFX;
    public GameObject DestroyFx{ get { return m_destroyFX; } set { m_destroyFX = value; } }

    [SerializeField] private GameObject m_specialDestroyFX;
    public GameObject SpecialDestroyFx{ get { return m_specialDestroyFX; } set { m_specialDestroyFX = value; } }
    
    [SerializeField] private GameObject m_impactSmashFX;
    public GameObject ImpactSmashFx { get { return m_impactSmashFX; } set { m_impactSmashFX = value; } }

    [SerializeField] private GameObject m_impactHitFX;         
    public GameObject ImpactHitFx { get { return m_impactHitFX; } set { m_impactHitFX = value; } }

    [SerializeField]
    private GameObject m_specialImpactHitFX;
    public GameObject SpecialImpactHitFx
    {
        get { return m_specialImpactHitFX; }
        set { m_specialImpactHitFX = value; }
    }

    [SerializeField] private GameObject m_impactKillContactFX; 
    public GameObject ImpactKillContactFx { get { return m_impactKillContactFX; } set { m_impactKillContactFX = value; } }

    [SerializeField]
    private GameObject m_comboStarFX;
    /// <summary>
    /// MobFXView looks inside this prefab's MovieClipBehaviour for a nested "comboNumber" text
    /// field and writes the chain value into it.
    /// </summary>
    public GameObject ComboStarFx{ get { return m_comboStarFX;} set { m_comboStarFX = value; } }
    
    [SerializeField]
    private GameObject m_coinFX;
    /// <summary>
    /// MobFXView sets this prefab's ParticleSystem maxParticles to the coin count, so the prefab
    /// needs that component.
    /// </summary>
    public GameObject CoinFx{ get { return m_coinFX;} set { m_coinFX = value; } }
    
    [SerializeField] private GameObject m_normalTrail;         
    public GameObject NormalTrail { get { return m_normalTrail; } set { m_normalTrail = value; } }

    [SerializeField] private GameObject m_smashTrail;          
    public GameObject SmashTrail { get { return m_smashTrail; } set { m_smashTrail = value; } }

    [SerializeField] private GameObject m_hotTrail;            
    /// <summary>
    /// Spawned while the mob is hot and moved onto the mob every frame.
    /// </summary>
    public GameObject HotTrail { get { return m_hotTrail; } set { m_hotTrail = value; } }
    
    [SerializeField]
    private GameObject m_gameOverFX;
    public GameObject GameOverFx { get { return m_gameOverFX; } set { m_gameOverFX = value; } }
}

/*
 * Spawns a mob's visual effects and camera shakes from its gameplay events. Start subscribes to
 * the explode, hit, state-change and horizontal-bounce events, and each handler spawns prefabs
 * from the mob's MobFXDefinition. Two trail objects are held between frames. Update keeps them on
 * the mob and polls the HotKill flag, because there is no event for it. When the view is
 * destroyed, any remaining trails get a short automatic lifetime instead of vanishing at once.
 */
using UnityEngine;

public class MobFXView : MonoBehaviour
{
    /// <summary>
    /// Picks one of three preset strengths; the same value is passed for all three CameraShake
    /// arguments.
    /// </summary>
    enum ShakeIntensity{
        small,
        medium,
        big
    }

    private MobBehaviour m_mob;
    private MobFXDefinition m_fxDefinition;
    private GameObject m_hotTrail, m_smashTrail;
    /// <summary>
    /// Last seen value of Scoring.HotKill. Update compares against it to detect changes.
    /// </summary>
    private bool m_hot;

    void Start()
    {
        m_mob         = GetComponent<MobBehaviour>();
        m_mob.Explode += Explode;
        m_mob.HitByMobEvent += OnHitByMob;
        m_mob.HitByTofuEvent += OnHitByTofu;
        m_mob.StateManager.StateChanged += OnStateChanged;
        m_mob.BounceHorizontalEvent += OnMobHorizontalBounce;
        // The definition is read here and again in InitDefinition; the second read also resets the
        // hot flag.
        m_fxDefinition = m_mob.Definition.FxDefinition;
        InitDefinition();
    }

    public void InitDefinition()
    {
        // Before Start has run, m_mob is null and the call does nothing.
        if (m_mob == null)
        {
            return;
        }
        m_fxDefinition = m_mob.Definition.FxDefinition;
        m_hot          = false;
    }

    private void OnMobHorizontalBounce()
    {
        CreateFXAtPosition(GlobalConstants.Instance.MobBounceFx, transform.position);
    }

    private void Shake(ShakeIntensity intensity)
    {
        switch(intensity){
            case ShakeIntensity.small:
                CameraHelper.CameraShake(Camera.main, 0.1f, 0.1f, 0.1f);
                break;
            case ShakeIntensity.medium:
                CameraHelper.CameraShake(Camera.main, 0.15f, 0.15f, 0.15f);
                break;
            case ShakeIntensity.big:
                CameraHelper.CameraShake(Camera.main, 0.30f, 0.30f, 0.30f);
                break;
        }
    }
    
    /// <summary>
    /// A chained kill gets a medium shake, a coin burst and a coin sound. An unchained kill only
    /// gets a small shake.
    /// </summary>
    private void Explode()
    {
        CreateFXAtMobPosition(m_fxDefinition.DestroyFx);
        CreateFXAtMobPosition(m_fxDefinition.SpecialDestroyFx);
        
        if(m_mob.Scoring.ChainValue > 0){
            Shake(ShakeIntensity.medium);
            
            var go = GameObjectPoolManager.Spawn(m_fxDefinition.CoinFx, m_mob.transform.position+new Vector3(0,0,0.3f), Quaternion.Euler(0,0,45f));
            // Coin count scales with carried score, chain and multiplier, divided by 5 in whole
            // numbers, the remainder dropped. Example: 10 × 2 × 1 / 5 = 4 coins.
            var coinCount = Mathf.CeilToInt(m_mob.Scoring.ScoreCarried*m_mob.Scoring.ChainValue*ScoringManager.Instance.MultiplyFactor/5);
            if (go != null)
                go.GetComponent<ParticleSystem>().maxParticles = coinCount; 
            
            // The sound follows the coin count. Up to 10 coins plays the small sound, 11 to 30 the
            // average one, and more than 30 the huge one. For example, 12 coins plays the average
            // sound.
            if(coinCount <= 10)
                AudioController.Play("Coin_Appear_Small");
            else if(coinCount <= 30)
                AudioController.Play("Coin_Appear_Average");
            else
                AudioController.Play("Coin_Appear_Huge");
        }
        else{
            Shake(ShakeIntensity.small);
        }
    }

    private void OnHitByMob(MobBehaviour mob)
    {
        // The effects appear at the midpoint between the two mobs.
        var impactPosition   = (mob.transform.position + m_mob.transform.position) / 2f;
        CreateFXAtPosition(m_fxDefinition.ImpactHitFx, impactPosition);
        CreateFXAtPosition(m_fxDefinition.SpecialImpactHitFx, impactPosition); 
        // The combo number is offset 0.25 along negative z from the impact point, so it is layered
        // apart from the impact effects.
        ShowComboNumber(impactPosition - Vector3.forward * 0.25f);        
        Shake(ShakeIntensity.small);
    }

    private void ShowComboNumber(Vector3 position){        
        // Only chains of 2 or more show a number, so a single hit shows nothing.
        if( m_mob.Scoring.ChainValue <= 1 )
            return;
                    
        var fxReference = CreateFXAtPosition(m_fxDefinition.ComboStarFx, position);
        if (fxReference != null){
            var comboNumber = fxReference.GetComponent<MovieClipBehaviour>().movieClip.getChildByName("comboNumber").getChildByName("comboNumber") as pumpkin.text.TextField;
            comboNumber.text = m_mob.Scoring.ChainValue.ToString();
        }
    }

    private void OnStateChanged()
    {
        if (m_mob.IsInState(MobState.Smash))
        {
            // Each new smash replaces the previous smash trail, so at most one is alive.
            if (m_smashTrail != null)
                Destroy(m_smashTrail);
            m_smashTrail = CreateFXAtMobPosition(m_fxDefinition.SmashTrail);
        }
        else if (m_mob.IsInState(MobState.GameOver))
        {
            CreateFXAtPosition(m_fxDefinition.GameOverFx, m_mob.transform.position+new Vector3(0, 0, 1.0f));
        }
    }

    private void OnHitByTofu(TofuBehaviour tofu)
    {
        var impactPosition = (tofu.transform.position + m_mob.transform.position) / 2f;
        CreateFXAtPosition(m_fxDefinition.ImpactHitFx, impactPosition); 
        CreateFXAtPosition(m_fxDefinition.SpecialImpactHitFx, impactPosition);
        ShowComboNumber(impactPosition - Vector3.forward * 0.25f);        
        Shake(ShakeIntensity.small);
    }

    /// <summary>
    /// Called only when the hot flag flips. Becoming hot spawns a trail, and cooling down destroys
    /// it.
    /// </summary>
    private void OnHotChange()
    {
        if (m_hot)
        {
            m_hotTrail = CreateFXAtPosition(m_fxDefinition.HotTrail, m_mob.transform.position + new Vector3(0, 0, 0.2f));
        }
        else if (m_hotTrail != null)
        {
            Destroy(m_hotTrail);
        }
    }

    /// <summary>
    /// Returns null for an empty prefab slot, which lets callers pass any definition entry
    /// unchecked.
    /// </summary>
    private GameObject CreateFXAtMobPosition(GameObject fx)
    {
        if (fx != null)
        {
            return GameObjectPoolManager.Spawn(fx, m_mob.transform.position, Quaternion.identity);
        }
        return null;
    }

    private GameObject CreateFXAtPosition(GameObject fx, Vector3 position)
    {
        if (fx != null)
        {
            return GameObjectPoolManager.Spawn(fx, position, Quaternion.identity);
        }
        return null;
    }

    void Update()
    {
        // HotKill is polled every frame because it is set inside the move state without raising an
        // event.
        if (m_hot != m_mob.Scoring.HotKill)
        {
            m_hot = m_mob.Scoring.HotKill;
            OnHotChange();
        }

        if (m_hotTrail != null)
        {
            m_hotTrail.transform.position = m_mob.transform.position;
        }
        if (m_smashTrail != null)
        {
            m_smashTrail.transform.position = m_mob.transform.position;
        }
        // While smashing, the mob tilts against its horizontal motion. An x velocity above 0.5
        // gives -15 degrees, below -0.5 gives +15 degrees, and anything in between stands the mob
        // upright.
        if (m_mob.IsInState(MobState.Smash) && m_mob.GetComponent<Rigidbody2D>() != null)
        {
            if (m_mob.GetComponent<Rigidbody2D>().velocity.x > 0.5f)
            {
                m_mob.transform.rotation = Quaternion.Euler(0f, 0f, -15f);
            }
            else if (m_mob.GetComponent<Rigidbody2D>().velocity.x < -0.5f)
            {
                m_mob.transform.rotation = Quaternion.Euler(0f, 0f, 15f);
            }
            else
            {
                m_mob.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
    }
    
    /// <summary>
    /// Leftover trails are given an AutomaticDestroy so they fade out briefly: 0.4 seconds after a
    /// chained kill, otherwise 0.1 seconds.
    /// </summary>
    void OnDestroy()
    {
        if(m_hotTrail != null){
            var destroy = m_hotTrail.AddComponent<AutomaticDestroy>();
            if(m_mob.Scoring.ChainValue > 0)
                destroy.Lifetime = 0.4f; 
            else
                destroy.Lifetime = 0.1f;
        }
        if(m_smashTrail != null){
            var destroy = m_smashTrail.AddComponent<AutomaticDestroy>();
            if(m_mob.Scoring.ChainValue > 0)
                destroy.Lifetime = 0.4f; 
            else
                destroy.Lifetime = 0.1f;
        }
    }
}

/*
 * Plays sound effects for one tofu by listening to the events of the TofuBehaviour on the same
 * GameObject. Entering the attack state plays a shot and a bounce plays a bounce sound, while the
 * pikes, electric and stun-contact collisions each play their own clip. Start subscribes five
 * handlers and OnDestroy removes the same five, so the two lists must be kept in step.
 */
using UnityEngine;

public class TofuAudioView : MonoBehaviour
{
    #region Private fields

    private TofuBehaviour m_tofu;
    private AudioSource m_audioSource;
    private string m_shoot = "Shoot";
    private string m_tofuBounce = "TofuBounce";

    #endregion

    #region Private Methods

    void Start()
    {
        // A TofuBehaviour is required on this GameObject; its Awake builds the state manager
        // before Start runs, so AttackState is already available here.
        m_tofu = GetComponent<TofuBehaviour>();

        m_tofu.TofuStateManager.AttackState.EnterStateEvent += OnEnterStateAttack;
        m_tofu.BounceEvent += OnBounce;
        m_tofu.OnPikesCollision += OnPikesCollision;
        m_tofu.OnElecCollision += OnElecCollision;
        m_tofu.OnTofuCollisionWithStunContact += OnTofuCollisionWithStunContact;
        
    }

    void OnEnterStateAttack()
    {
        AudioController.Play(m_shoot);
    }

    void OnBounce()
    {
        AudioController.Play(m_tofuBounce);
    }

    private void OnPikesCollision()
    {
        AudioController.Play("Tofu_Die");
    }
    
    private void OnElecCollision()
    {
        AudioController.Play("Tofu_Electric_Death");
    }
    private void OnTofuCollisionWithStunContact()
    {
        AudioController.Play("Shell_Bounce");
    }
    

    void OnDestroy()
    {
        m_tofu.TofuStateManager.AttackState.EnterStateEvent -= OnEnterStateAttack;
        m_tofu.BounceEvent -= OnBounce;
        m_tofu.OnPikesCollision -= OnPikesCollision;
        m_tofu.OnElecCollision -= OnElecCollision;
        m_tofu.OnTofuCollisionWithStunContact -= OnTofuCollisionWithStunContact;
    }
    #endregion
}

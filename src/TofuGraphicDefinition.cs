/*
 * Names the animations and effect prefabs used to draw a tofu. Each string getter returns the
 * stored animation name prefixed with the SWF path and a colon, while its setter stores only the
 * bare name, so reading back after a set gives a longer string. The GameObject properties return
 * the assigned prefabs unchanged, and BounceFx has no setter, so it can only be assigned in the
 * inspector.
 */
using UnityEngine;

public class TofuGraphicDefinition : ScriptableObject 
{
    /// <summary>
    /// Shared prefix of every animation getter; with m_idle set to "Idle", the Idle property
    /// returns "Art/Character/Tofu.swf:Idle".
    /// </summary>
    [SerializeField]
    private string m_swfUri = "Art/Character/Tofu.swf"; 
    
    [SerializeField]
    private string m_idle;

    [SerializeField]
    private string m_attack;

    [SerializeField]
    private string m_float;

	[SerializeField]
	private string m_charge;

    [SerializeField]
    private string m_aim;

    [SerializeField]
    private string m_walk;

    [SerializeField]
    private string m_sprint;

    [SerializeField]
    private string m_walkStart;

    [SerializeField]
    private string m_stun;

    [SerializeField]
    private string m_gameOver;

    [SerializeField]
    private string m_winJump;

    [SerializeField]
    private string m_deadPikes;

    [SerializeField]
    private string m_deadElec;

    /// <summary>
    /// Effect prefabs assigned in the inspector; their properties return them exactly as assigned.
    /// </summary>
    [SerializeField]
    private GameObject m_deadElecFX;

    [SerializeField]
    private GameObject m_deadPikesFX;

    [SerializeField]
    private GameObject m_explosionFX;

    [SerializeField]
    private GameObject m_featherFX;

    [SerializeField]
    private GameObject m_sprintFX;

    [SerializeField]
    private GameObject m_bounceFX;


    public string Idle
    {
        // A null or empty name still yields the path followed by a colon.
        get { return m_swfUri + ":" + m_idle; }
        // Give only the bare name here; a value that already carries the path prefix would show it
        // twice in the getter.
        set { m_idle = value; }
    }

    public string Attack
    {
        get { return m_swfUri + ":" + m_attack; }
        set { m_attack = value; }
    }

    public string Float
    {
        get { return m_swfUri + ":" + m_float; }
        set { m_float = value; }
    }

	public string Charge
	{
		get { return m_swfUri + ":" + m_charge; }
		set { m_charge = value; }
	}

    public string Walk
    {
        get { return m_swfUri + ":" + m_walk; }
        set { m_walk = value; }
    }

    public string Sprint
    {
        get { return m_swfUri + ":" + m_sprint; }
        set { m_sprint = value; }
    }

    public string WalkStart
    {
        get { return m_swfUri + ":" + m_walkStart; }
        set { m_walkStart = value; }
    }

    public string Stun
    {
        get { return m_swfUri + ":" + m_stun; }
        set { m_stun = value; }
    }

    public string Aim
    {
        get { return m_swfUri + ":" + m_aim; }
        set { m_aim = value; }
    }


    public string GameOver
    {
        get { return m_swfUri + ":" + m_gameOver; }
        set { m_gameOver = value; }
    }

    public string DeadElec
    {
        get { return m_swfUri + ":" + m_deadElec; }
        set { m_deadElec = value; }
    }

    public string DeadPikes
    {
        get { return m_swfUri + ":" + m_deadPikes; }
        set { m_deadPikes = value; }
    }

    public GameObject DeadElecFx
    {
        get { return m_deadElecFX; }
        set { m_deadElecFX = value; }
    }

    public GameObject DeadPikesFx
    {
        get { return m_deadPikesFX; }
        set { m_deadPikesFX = value; }
    }

    public GameObject ExplosionFx
    {
        get { return m_explosionFX; }
        set { m_explosionFX = value; }
    }

    public GameObject FeatherFx
    {
        get { return m_featherFX; }
        set { m_featherFX = value; }
    }

    public GameObject SprintFx
    {
        get { return m_sprintFX; }
        set { m_sprintFX = value; }
    }

    public string WinJump
    {
        get { return m_swfUri + ":" + m_winJump; }
        set { m_winJump = value; }
    }

    public GameObject BounceFx
    {
        get { return m_bounceFX; }
    }
}

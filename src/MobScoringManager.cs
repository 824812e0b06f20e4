/*
 * Tracks the points a mob carries and its chain count. When a mob is smashed, its points and chain
 * move to the mob that smashed it. On Explode, carried points times chain times the global combo
 * factor are added to the score. InitDefinition resets these values on each reuse.
 */
using UnityEngine;

public class MobScoringManager : MonoBehaviour
{
	private MobBehaviour m_mob;

	private int m_scoreCarried;
	private bool m_hotKill;

	private bool m_warm;

	private int m_chainValue = 1;

	public int ChainValue
	{
		get { return m_chainValue; }
		set { m_chainValue = value; }
	}

	public bool HotKill
	{
		get { return m_hotKill; }
		set { m_hotKill = value; }
	}

	private void Start()
	{
        m_mob = GetComponent<MobBehaviour>();

		ScoreCarried = m_mob.Definition.BasePointsValue;
		m_mob.Explode += Explode;
		m_mob.SmashedByMobEvent += OnSmashed;

		InitDefinition();
	}

    public void InitDefinition()
    {
        // Returns early until Start has found the mob, so it does nothing before Start, which
        // calls it itself.
        if (m_mob == null)
        {
            return;
        }

        ScoreCarried = m_mob.Definition.BasePointsValue;
        m_warm = false;
        m_hotKill = false;
        m_chainValue = 1;
    }
	
	private void OnSmashed(MobBehaviour other)
	{
        // The other mob is zeroed after its values are taken, so if it explodes later it adds no
        // score and reports no combo. HotKill is replaced, not combined.
        ScoreCarried += other.Scoring.ScoreCarried;
        ChainValue += other.Scoring.ChainValue;
        HotKill = other.Scoring.HotKill;
        other.Scoring.ScoreCarried = 0;
        other.Scoring.ChainValue = 0;
	}

	private void Explode()
	{
		// Score a be added
		int comboMultiplyFactor = ScoringManager.Instance.MultiplyFactor;
		// For example, 3 carried with chain 2 and factor 2 gives 12 points. A chain above 1 also
		// reports a combo.
		int score = ScoreCarried * ChainValue * comboMultiplyFactor;

		if (score > 0)
		{
			ScoringManager.Instance.AddScore(score);

			if (score > StatsManager.Instance.GetBestComboScore())
			{
				StatsManager.Instance.SetBestComboScore(score);
				StatsManager.Instance.SaveVariables();
			}
		}

		if (ChainValue > 1)
		{
			ScoringManager.Instance.SetCombo(ChainValue, false, score);
		}
	}

    private void OnDestroy()
    {
        if (m_mob == null)
        {
            return;
        }

        // Events
        m_mob.Explode -= Explode;
        m_mob.SmashedByMobEvent -= OnSmashed;
    }
	
	public bool Warm
	{
		get { return m_warm; }
		set { m_warm = value; }
	}

	public int ScoreCarried
	{
		get { return m_scoreCarried; }
		set { m_scoreCarried = value; }
	}
}

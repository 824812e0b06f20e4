/*
 * Keeps score and chain state for a round in one shared singleton, and reports changes through
 * events. AddChain and ResetChain maintain the chain count, its score multiplier and the round's
 * best chain. AddScore adds to the score and gold. Both AddChain and AddScore push new personal
 * bests to StatsManager and re-check the matching achievements. Reinit clears the per-round
 * counters before a new round.
 */
using System;
using UnityEngine;

public class ScoringManager {
    /// <summary>
    /// Every event starts with an empty delegate, so raising it without subscribers does not throw.
    /// </summary>
    public event Action ScoreUpdated = delegate { };

    public event Action<int, bool, int> Combo = delegate { };

    public event Action<int> NewWave = delegate { };

    public event Action<int> NewChain = delegate { };

    public event Action ChainReset = delegate { };

    public event Action<int> MultiplyFactorChanged = delegate { };

    private static readonly ScoringManager s_instance = new ScoringManager();

    private float m_score;

    private int m_bestChain;

    private int m_tofuLaunched;

    private int m_mobsKilled;

    private bool chainBrokenOnce;

    private int m_chainCount;

    private int m_multiplyFactor = 1;

    /// <summary>
    /// Multiplier from the previous AddChain, used only so MultiplyFactorChanged fires on changes.
    /// ResetChain does not update it.
    /// </summary>
    private int m_lastMultiplyFactor = 1;

    public ScoringManager() {
    }

    public static ScoringManager Instance {
        get { return s_instance; }
    }

    public int ChainCount {
        get {
            return m_chainCount;
        }
    }

    public void Reinit() {
        m_score = 0;
        m_chainCount = 0;
        m_bestChain = 0;
        m_tofuLaunched = 0;
        m_mobsKilled = 0;
        ChainBrokenOnce = false;
    }

    public void AddChain(int number = 1) {
        m_chainCount = ChainCount + number;
        NewChain(m_chainCount);

        // The multiplier steps up every 25 links and is capped at 5. Chain 0 to 24 gives 1, chain
        // 25 gives ceil(26/25) = 2, and chain 124 or more gives 5.
        MultiplyFactor = Mathf.CeilToInt((m_chainCount + 1) / 25f);
        MultiplyFactor = Mathf.Clamp(MultiplyFactor, 1, 5);
        if (MultiplyFactor != m_lastMultiplyFactor) {
            MultiplyFactorChanged(MultiplyFactor);
        }
        m_lastMultiplyFactor = MultiplyFactor;

        // BestChain is the round's best, while the StatsManager check below tracks the all-time
        // best and triggers chain achievements.
        if (BestChain < m_chainCount) {
            BestChain = m_chainCount;
        }

        if (m_chainCount > StatsManager.Instance.GetBestChain()) {
            StatsManager.Instance.SetBestChain(m_chainCount);
            AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.BestChainAchievements);
        }
    }

    /// <summary>
    /// Always raises ChainReset and MultiplyFactorChanged(1), but plays "Oops" only if a chain was
    /// actually broken. The chain is folded into BestChain before it is zeroed.
    /// </summary>
    public void ResetChain() {
        ChainReset();
        if (m_chainCount > 0) {
            AudioController.Play("Oops");
        }
        ChainBrokenOnce = true;
        if (BestChain < m_chainCount) {
            BestChain = m_chainCount;
        }
        m_chainCount = 0;
        MultiplyFactor = 1;
        MultiplyFactorChanged(MultiplyFactor);
    }

    /// <summary>
    /// Gold gets the value truncated to int, so 2.9 adds 2 gold while Score keeps 2.9. A new best
    /// score is saved truncated and triggers the score achievement check.
    /// </summary>
    public void AddScore(float value) {
        Score += value;
        StatsManager.Instance.AddGold((int)value);
        ScoreUpdated();

        if (Score > StatsManager.Instance.GetBestScore()) {
            StatsManager.Instance.SetBestScore((int)Score);
            AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.BestScoreAchievements);
        }
    }

    public void SetCombo(int value, bool hot, int score) {
        Combo(value, hot, score);
    }

    public void OnNewWave(int waveNum) {
        NewWave(waveNum);
    }

    public float Score {
        get {
            return m_score;
        }
        
        set {
            m_score = value;
        }
    }

    public int BestChain {
        get {
            return m_bestChain;
        }
        
        set {
            m_bestChain = value;
        }
    }

    public int TofuLaunched {
        get {
            return m_tofuLaunched;
        }
        
        set {
            m_tofuLaunched = value;
        }
    }

    public int MobsKilled {
        get {
            return m_mobsKilled;
        }
        
        set {
            m_mobsKilled = value;
        }
    }

    public int MultiplyFactor {
        get {
            return m_multiplyFactor;
        }
        
        set {
            m_multiplyFactor = value;
        }
    }

    public bool ChainBrokenOnce {
        get {
            return chainBrokenOnce;
        }
        
        set {
            chainBrokenOnce = value;
        }
    }
}

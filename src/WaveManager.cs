/*
 * Drives enemy waves from a timeline asset: FixedUpdate waits out a cooldown, then SpawnMobs picks
 * a line of mobs and places them at the left, middle or right spawn points through MobPoolManager.
 * Start copies the wave and final-line lists from the tutorial or main timeline, so lines can be
 * removed as they are used without touching the asset. Each wave spawns its lines and then one
 * line from the difficulty pool the wave names, after which GoToNextWave raises the static
 * Difficulty and loads the next wave. Lines flagged WaitForDestroy pause the timeline until no
 * mobs or spawners remain, and at a wave end a bonus tofu may hold it longer. It also ends play on
 * a game-over mob or once the last wave is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Backing field for the lazily created singleton returned by Instance.
    /// </summary>
    private static WaveManager s_instance;

    [SerializeField] private GameObject m_leftSpawn;
    [SerializeField] private GameObject m_middleSpawn;
    [SerializeField] private GameObject m_rightSpawn;

    private TimelineDefinition m_timeline;
    [SerializeField] private TimelineDefinition m_tutoTimeline;
    [SerializeField] private TimelineDefinition m_mainTimeline;
    private List<WaveDefinition> m_waves;

    /// <summary>
    /// Zero-based index into m_waves; it stays on the last index after the final wave ends.
    /// </summary>
    private int m_currentWaveNumber;
    private WaveDefinition m_currentWave;
    /// <summary>
    /// Spawns left in the current wave, set to the line or spawn count plus one so that the extra
    /// spawn is a final line; warmup-only calls are not counted.
    /// </summary>
    private int m_totalWaveSpawns;

    //var for util spawnning at specific time
    private float m_spawnTime;
    private float m_spawnMargin;
    /// <summary>
    /// Delay before the first spawn of the next wave, taken from that wave's CoolDown and used once
    /// by SetCoolDown(true).
    /// </summary>
    private float m_waveCooldown;
    /// <summary>
    /// Cooldown of the last chosen line, added by SetCoolDown to the difficulty-based delay.
    /// </summary>
    private float m_lineCooldown;
    /// <summary>
    /// True between a line's warmup delay and its actual spawn; while set, FixedUpdate neither
    /// counts the spawn nor replaces m_cooldown.
    /// </summary>
    private bool m_onWarmup;
    /// <summary>
    /// Set when a wave ends so that the next resume of the timeline uses the wave cooldown.
    /// </summary>
    private bool m_isWaveEnd;

    private List<GameObject> m_slots;
    /// <summary>
    /// Slots not used by the most recent spawn; a random-slot line prefers these so it does not
    /// land in a lane just used.
    /// </summary>
    private List<GameObject> m_freeSlots;

    /// <summary>
    /// Set at every wave end and cleared after the last wave, so no bonus tofu appears before the
    /// first wave ends.
    /// </summary>
    private bool m_bonusTofuAllowed;

    /// <summary>
    /// Ensures a single tofu is spawned per ResetBonusTofuPhase call.
    /// </summary>
    private bool m_bonusTofuStarted;

    private bool m_bonusTofuEntered;
    private float m_bonusTofuTimer;

    private bool m_bonusTofuDead;
    private GameObject m_bonusTofu;

    private List<LineDefinition> m_lines = new List<LineDefinition>();

    private bool m_stop;

    /// <summary>
    /// Starts at -1 so the first pass through FixedUpdate treats wave 0 as new.
    /// </summary>
    private int m_previousWaveNumber = -1;
    /// <summary>
    /// Delay from SpawnTime to the next spawn; Start sets 2.5 for the first one.
    /// </summary>
    private float m_cooldown = 1f;
    /// <summary>
    /// Cleared by WaitForDestroy lines and at a wave end; FixedUpdate then waits until every mob
    /// and spawner is gone.
    /// </summary>
    private bool m_canProceedTimeline = true;

    private MobBehaviour m_gameOverMob;

    /// <summary>
    /// True when one spawn remains, so SpawnMobs draws from the final-line pool.
    /// </summary>
    private bool m_inFinalLine;
    private FinalWaveType m_finalLineDifficulty;
    private List<LineDefinition> m_easyFinalLines;
    private List<LineDefinition> m_mediumFinalLines;
    private List<LineDefinition> m_hardFinalLines;
    private List<LineDefinition> m_bossesFinalLines;
    private List<LineDefinition> m_hardBossesFinalLines;

    /// <summary>
    /// Static, so it keeps rising across WaveManager instances; each finished wave adds one, which
    /// shortens the base delay in SetCoolDown.
    /// </summary>
    public static int Difficulty = 1;

    /// <summary>
    /// Set after the last wave; ManageGameFinished acts on it once living mobs reach zero.
    /// </summary>
    private bool m_gameIsFinished;
    private bool m_gameIsOver;

    /// <summary>
    /// Seconds the bonus tofu phase may hold the timeline.
    /// </summary>
    private float m_bonusTofuTimerIni = 10f;

    private GUIFadeToBlack m_GUIFadeToBlack;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the existing manager, otherwise finds a scene object named WaveManager or
    /// instantiates the prefab from Resources, registers it with the game handler and keeps it
    /// across scene loads; while the application is quitting it returns null instead of creating
    /// one.
    /// </summary>
    public static WaveManager Instance
    {
        get
        {
            if (s_instance != null) return s_instance;

            if (InitGame.ApplicationIsQuitting)
                return null;

            GameObject go = GameObject.Find("WaveManager");
            if (go == null)
                go = Instantiate(Resources.Load("Prefabs/Misc/WaveManager")) as GameObject;
            s_instance = go.GetComponent<WaveManager>();
            GameManager.Instance.GameHandler.AddToInstances(go, false, false);
            s_instance.transform.position = Vector3.zero;

            DontDestroyOnLoad(s_instance.gameObject);

            return s_instance;
        }
    }

    public TimelineDefinition Timeline
    {
        get { return m_timeline; }
        set { m_timeline = value; }
    }

    public WaveDefinition CurrentWave
    {
        get { return m_currentWave; }
        set { m_currentWave = value; }
    }

    private List<MobBehaviour> m_hotMobs = new List<MobBehaviour>();

    public List<MobBehaviour> HotMobs
    {
        get { return m_hotMobs; }
        set { m_hotMobs = value; }
    }

    public MobBehaviour GameOverMob
    {
        get { return m_gameOverMob; }
        set { m_gameOverMob = value; }
    }

    public int CurrentWaveNumber
    {
        get { return m_currentWaveNumber; }
        set { m_currentWaveNumber = value; }
    }

    public float SpawnTime
    {
        get { return m_spawnTime; }
        set { m_spawnTime = value; }
    }

    #endregion

    #region Functions

    public void Poke()
    {
    }

    private void Start()
    {
        m_GUIFadeToBlack = FindObjectOfType(typeof (GUIFadeToBlack)) as GUIFadeToBlack;

        // The tutorial timeline is used until a first game has been played; with no timeline the
        // manager stays idle because FixedUpdate returns early.
        if (!GameManager.Instance.GameHandler.FirstGamePlayed)
            m_timeline = m_tutoTimeline;
        else
            m_timeline = m_mainTimeline;
        if (Timeline == null) return;
        m_waves = new List<WaveDefinition>(Timeline.Waves); // to avoid slide reference
        m_easyFinalLines = new List<LineDefinition>(Timeline.EasyFinalLines); // to avoid slide reference
        m_mediumFinalLines = new List<LineDefinition>(Timeline.MediumFinalLines); // to avoid slide reference
        m_hardFinalLines = new List<LineDefinition>(Timeline.HardFinalLines); // to avoid slide reference
        m_bossesFinalLines = new List<LineDefinition>(Timeline.BossesFinalLines); // to avoid slide reference
        m_hardBossesFinalLines = new List<LineDefinition>(Timeline.HardBossesFinalLines); // to avoid slide reference
        // Needs m_waves filled first; CurrentWaveNumber starts at zero, so the first wave is
        // loaded.
        SetNewWave();
        m_cooldown = 2.5f; //firstcooldown
        SpawnTime = Time.time;
        // The order left, middle, right is the order PickedSlot indexes into.
        m_slots = new List<GameObject> {m_leftSpawn, m_middleSpawn, m_rightSpawn};
        m_freeSlots = new List<GameObject>(m_slots);

        MobPoolManager.Instance.InstantiateInitialMobs(10);
    }

    private void FixedUpdate()
    {
        // Game-over and game-finished checks run before the stop flag, so they still act after
        // StopTimeline.
        ManageGameOver(); //Gameover mob
        ManageGameFinished();
        //Temp stop timeline
        if (m_stop)
            return;
        if (Timeline == null)
            return;
        if (!m_canProceedTimeline) // if wave not over
        {
            // Counts both mobs and spawners under the Mobs object, so the wave is over only when
            // the spawners are gone as well.
            if (GetTotalLivingMobs() == 0) //if wave over
            {
                // Returning here keeps m_canProceedTimeline false, so this branch re-runs each
                // step until the tofu phase ends.
                if (IsInBonusTofuPhase()) return;

                m_canProceedTimeline = true;
                SpawnTime = Time.time;
                //lineCoolDown determined at spawn
                m_cooldown = (m_isWaveEnd) ? SetCoolDown(m_isWaveEnd) : (m_onWarmup) ? m_cooldown : 0;
                m_isWaveEnd = false;
            }
        }
        if (!m_canProceedTimeline) // Interrupt the timeline control if the wave is not finished
        {
            return;
        }
        // Save the best wave for the stat screen
        if ((Time.time > (SpawnTime + m_cooldown - 2)) && m_previousWaveNumber != CurrentWaveNumber)
        {
            GCCollect();
            ScoringManager.Instance.OnNewWave(CurrentWaveNumber + 1);

            if (CurrentWaveNumber > StatsManager.Instance.GetBestWave())
            {
                StatsManager.Instance.SetBestWave(CurrentWaveNumber);
                AchievementsManager.Instance.CheckAchievementList(AchievementsManager.Instance.WaveFinishedAchievements);
            }

            m_previousWaveNumber = CurrentWaveNumber;
        }
        //Control the time to generate enemy
        if (Time.time > (SpawnTime + m_cooldown))
        {
            if (m_previousWaveNumber != CurrentWaveNumber)
            {
                ScoringManager.Instance.OnNewWave(CurrentWaveNumber + 1);
                m_previousWaveNumber = CurrentWaveNumber;
            }

            SpawnTime = Time.time;
            SpawnMobs();
            // A warmup-only call spawned nothing, so it is not counted.
            if (!m_onWarmup)
                m_totalWaveSpawns--;

            // Trace for a fixed wave of three lines: the count starts at 4, the third spawn brings
            // it to 1 so the fourth draws from the final pool, and reaching 0 ends the wave.
            if (m_totalWaveSpawns == 1)
                m_inFinalLine = true;
            else if (m_totalWaveSpawns <= 0)
            {
                ResetBonusTofuPhase();
                GoToNextWave();
                // The timeline then waits for all mobs to die before the wave cooldown applies.
                m_canProceedTimeline = false;
                m_isWaveEnd = true;
                m_inFinalLine = false;
            }

            // Skipped during a warmup so the warmup delay set in SpawnMobs is not overwritten.
            if (!m_onWarmup)
                m_cooldown = SetCoolDown();
        }
    }

    /// <summary>
    /// Calls StartStopFrame on TimeManipulator with 0.2 and a null argument, then forces a full
    /// garbage collection; used when a wave changes.
    /// </summary>
    private static void GCCollect() {
        TimeManipulator.Instance.StartStopFrame(0.2f, null);
        System.GC.Collect();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Its body runs once, guarded by m_gameIsOver, as soon as GameOverMob is set: every other mob
    /// under Instances goes to TaskManager.DestroyNew, the timeline stops, and the phase advances
    /// only when the gameplay phase handler is active.
    /// </summary>
    private void ManageGameOver()
    {
        if (GameOverMob && !m_gameIsOver)
        {
            MobBehaviour[] mobs = GameManager.Instance.GameHandler.Instances.GetComponentsInChildren<MobBehaviour>();
            m_gameIsOver = true;
            foreach (MobBehaviour mob in mobs)
            {
                if (mob != GameOverMob)
                    TaskManager.Instance.DestroyNew(mob.gameObject);
            }

            StopTimeline();
            if (GameManager.Instance.GameHandler.PhaseHandler is GameplayPhaseHandler)
            {
                GameManager.Instance.GameHandler.AdvanceToNextPhase(string.Empty);
            }
        }
    }

    /// <summary>
    /// Waits until the last wave's mobs and spawners are gone with no game over, then moves to the
    /// finished phase once by clearing the flag.
    /// </summary>
    private void ManageGameFinished()
    {
        if (m_gameIsFinished && GetTotalLivingMobs() == 0 && !m_gameIsOver)
        {
            SetGameFinished();
            m_gameIsFinished = false;
        }
    }

    /// <summary>
    /// Returns true while the bonus tofu should hold the timeline. The first call after
    /// ResetBonusTofuPhase spawns the tofu, subscribes to its Explode event and starts a 10-second
    /// countdown reduced by Time.deltaTime each step. The hold ends when the countdown runs out,
    /// the tofu explodes, or it has been seen on screen and then leaves it.
    /// </summary>
    private bool IsInBonusTofuPhase()
    {
        if (!m_bonusTofuAllowed)
        {
            return false;
        }
        if (!m_bonusTofuStarted)
        {
            m_bonusTofuStarted = true;
            m_bonusTofuTimer = m_bonusTofuTimerIni;
            m_bonusTofu = SpawnBonusTofu();
            m_bonusTofu.GetComponent<BonusTofuBehaviour>().Explode += OnBonusTofuExplode;
            m_bonusTofuDead = false;
        }

        m_bonusTofuTimer -= Time.deltaTime;

        if (!m_bonusTofuEntered && m_bonusTofu.IsOnScreen())
        {
            m_bonusTofuEntered = true;
        }

        if (m_bonusTofuTimer <= 0 || m_bonusTofuDead || (m_bonusTofuEntered && !m_bonusTofu.IsOnScreen()))
        {
            return false;
        }

        return true;
    }

    private void ResetBonusTofuPhase()
    {
        m_bonusTofuAllowed = true;
        m_bonusTofuStarted = false;
        m_bonusTofuEntered = false;
    }

    private void OnBonusTofuExplode()
    {
        m_bonusTofuDead = true;
    }

    /// <summary>
    /// The base delay is MaxCooldown minus Difficulty times DifficultyCooldownDecrement, clamped to
    /// the timeline's range, plus jitter of up to 0.2 either way. Example: max 3, decrement 0.1 and
    /// Difficulty 5 give 2.5, so a line with cooldown 1 waits 3.3 to 3.7. With waveEnd the stored
    /// wave cooldown is returned and zeroed, so it applies only once.
    /// </summary>
    private float SetCoolDown(bool waveEnd = false)
    {
        float temp;
        float cd = Timeline.MaxCooldown - (Difficulty*Timeline.DifficultyCooldownDecrement);
        cd = Mathf.Clamp(cd, Timeline.MinCooldown, Timeline.MaxCooldown);
        float finalCd = cd + Random.Range(-0.2f, 0.2f);
        if (waveEnd)
        {
            temp = m_waveCooldown;
            m_waveCooldown = 0;
        }
        else
        {
            temp = m_lineCooldown + finalCd;
        }

        return temp;
    }

    /// <summary>
    /// Returns 0 when the handler has no Mobs object.
    /// </summary>
    private int GetTotalLivingMobs()
    {
        if (GameManager.Instance.GameHandler.Mobs != null)
        {
            return GameManager.Instance.GameHandler.Mobs.GetComponentsInChildren<MobBehaviour>().Count()
                   + GameManager.Instance.GameHandler.Mobs.GetComponentsInChildren<MobSpawner>().Count();
        }
        return 0;
    }

    private void SetNewWave()
    {
        // An index past the end of m_waves throws here.
        CurrentWave = m_waves[CurrentWaveNumber];
        // a bit hacky, doesnt take into account reloading a wave after asplit/baby
        // had to add because in test we are just reinstantiating the manager
        m_lines.Clear();
        // a duplicate list because we need to remove each enemies from the list after
        // each spawn so we never get duplicate. If just 2 waves, spawning the same enemy
        // we could spawn him twice in the same wave
        m_lines = new List<LineDefinition>(CurrentWave.Lines); // to avoid slide reference
        m_finalLineDifficulty = m_currentWave.FinalLineDifficulty;
        m_totalWaveSpawns = SetTotalSpawn();
    }

    public void StopTimeline()
    {
        m_stop = true;
    }

    public void ResumeTimeline()
    {
        m_stop = false;
    }

    private void GoToNextWave()
    {
        GCCollect();
        Difficulty++;
        // After the last wave the index is not advanced, so the same wave is reloaded while the
        // finished flag and the stopped timeline end play.
        if (CurrentWaveNumber < m_waves.Count - 1)
        {
            CurrentWaveNumber++;
        }
        else
        {
            m_bonusTofuAllowed = false;
            m_gameIsFinished = true;
            StopTimeline();
        }
        // Read after the index moves, so SetCoolDown(true) returns the upcoming wave's cooldown.
        m_waveCooldown = m_waves[CurrentWaveNumber].CoolDown;
        SetNewWave();
    }

    private void SetGameFinished()
    {
        if (GameManager.Instance.GameHandler.PhaseHandler is GameplayPhaseHandler)
        {
            GameManager.Instance.GameHandler.GoToGameFinishedPhase();
        }
    }

    private int SetTotalSpawn()
    {
        // Fixed and test waves spawn each of their lines once, other types use TotalSpawn; the
        // added one is the final line.
        if (CurrentWave.Type == WaveDefinition.WaveType.FixedWave ||CurrentWave.Type == WaveDefinition.WaveType.TestWave)
            return CurrentWave.Lines.Count + 1;
        return CurrentWave.TotalSpawn + 1;
    }

    private LineDefinition PickedLine(List<LineDefinition> lines)
    { // func that pick a random line
        int total = lines.Count;
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Count-1; an empty list makes the index access throw.
        float rand = Random.Range(0, total);
        if (rand == total)
            rand = total - 1;
        int pick = Mathf.FloorToInt(rand);
        return lines[pick];
    }

    /// <summary>
    /// Picks like PickedLine and also removes the chosen slot from m_freeSlots, so the next
    /// random-slot line avoids it.
    /// </summary>
    private GameObject PickedSlot(List<GameObject> list)
    {
        int total = list.Count;
        float rand = Random.Range(0, total);

        if (rand == total)
            rand = total - 1;
        int pick = Mathf.FloorToInt(rand);
        if (m_freeSlots.Contains(list[pick]))
            m_freeSlots.Remove(list[pick]);
        return list[pick];
    }

    /// <summary>
    /// Returns the working copy, not the timeline's list, so a final line removed after use stays
    /// gone for this manager's lifetime.
    /// </summary>
    private List<LineDefinition> ChooseFinalLine()
    {
        switch (m_finalLineDifficulty)
        {
            case FinalWaveType.easy:
                return m_easyFinalLines;
            case FinalWaveType.medium:
                return m_mediumFinalLines;
            case FinalWaveType.hard:
                return m_hardFinalLines;
            case FinalWaveType.boss:
                return m_bossesFinalLines;
            case FinalWaveType.hardBoss:
                return m_hardBossesFinalLines;
            default:
                return m_easyFinalLines;
        }
    }

    private void SpawnMobs()
    {
        LineDefinition chosenLine;
        if (m_inFinalLine)
        {
            chosenLine = PickedLine(ChooseFinalLine());
        }
        else
        {
            chosenLine = PickedLine(m_lines);
            // Test waves ignore the random pick and take the first remaining line, which is
            // removed after spawning, so their lines run in order.
            if (CurrentWave.Type == WaveDefinition.WaveType.TestWave)
            {
                chosenLine = m_lines[0];
            }
        }
        m_lineCooldown = chosenLine.Cooldown;
        // Set before the warmup return, so the wait applies even when this call only starts a
        // warmup.
        if (chosenLine.WaitForDestroy)
            m_canProceedTimeline = false;
        //warmup phase
        if ((!m_onWarmup) && (chosenLine.Warmup != 0))
        {
            m_onWarmup = true;
            m_cooldown = chosenLine.Warmup;
            return;
        }
        m_onWarmup = false;
        //regular spawning

        List<GameObject> tempSlots = new List<GameObject>(m_freeSlots);
        // tempSlots keeps the slots left free by the previous spawn, while m_freeSlots restarts
        // full to record what this spawn uses.
        m_freeSlots = new List<GameObject>(m_slots);
        if (chosenLine.RandomSlot != null) {
            if (tempSlots.Count > 0) {
                    CreateMobAtSpawn(chosenLine.RandomSlot, PickedSlot(tempSlots));
            } else {
                    // When every slot was used last time, any slot may be picked.
                    CreateMobAtSpawn(chosenLine.RandomSlot, PickedSlot(m_slots));
            }
        }           
        //what if multiple mobs same time
        else
        {
            // Fixed-slot lines can fill several lanes in one spawn; each used lane is marked busy.
            if (chosenLine.RightSlot != null)
            {
                CreateMobAtSpawn(chosenLine.RightSlot, m_rightSpawn);
                m_freeSlots.Remove(m_rightSpawn);
            }
            if (chosenLine.LeftSlot != null)
            {
                CreateMobAtSpawn(chosenLine.LeftSlot, m_leftSpawn);
                m_freeSlots.Remove(m_leftSpawn);
            }
            if (chosenLine.MiddleSlot != null)
            {
                CreateMobAtSpawn(chosenLine.MiddleSlot, m_middleSpawn);
                m_freeSlots.Remove(m_middleSpawn);
            }
        } //separate bonus line to prevent reappearing
        if (m_inFinalLine)
        {
            ChooseFinalLine().Remove(chosenLine);
        }//duplicate if statement to avoid deleting line when overwriting slots (dirty)
        else if (CurrentWave.Type == WaveDefinition.WaveType.FixedWave || CurrentWave.Type == WaveDefinition.WaveType.TestWave || (CurrentWave.Type == WaveDefinition.WaveType.FreeWave && m_lines.Count > m_totalWaveSpawns))
        {
            m_lines.Remove(chosenLine);
        }
    }

    private void CreateMobAtSpawn(GameObject mob, GameObject spawn) {
        // Spreads the mob along x by up to m_spawnMargin on either side of the slot.
        Vector3 position = spawn.transform.position + Vector3.right*Random.Range(-m_spawnMargin, m_spawnMargin);
        MobPoolManager.Instance.SpawnMob(mob, position);
    }

    private GameObject SpawnBonusTofu()
    {
        return CreateBonusTofu();
    }

    private GameObject CreateBonusTofu()
    {
        GameObject go = Instantiate(GlobalConstants.Instance.BonusTofuPrefab, Vector3.one * 20, Quaternion.identity) as GameObject;
        GameManager.Instance.GameHandler.AddToInstances(go, false, false);

        return go;
    }

    /// <summary>
    /// The hot list holds each mob at most once; IsHot reports whether any remain.
    /// </summary>
    public void AddToHotList(MobBehaviour mob)
    {
        if (!HotMobs.Contains(mob))
            HotMobs.Add(mob);
    }

    public void RemoveFromHotList(MobBehaviour mob)
    {
        if (HotMobs.Contains(mob))
            HotMobs.Remove(mob);
    }

    public bool IsHot()
    {
        if (HotMobs.Count > 0)
            return true;
        return false;
    }

    public void ClearHotMobs()
    {
        HotMobs.Clear();
    }

    #endregion
}

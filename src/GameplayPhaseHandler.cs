/*
 * Runs the live round. Start caches the loop definition, pokes the player and bomb controllers,
 * and re-enables input. It then stamps the wave spawn time and resumes the wave timeline that the
 * countdown phase stopped. Stop unloads the HUD SWF that the countdown phase preloaded.
 */
using UnityEngine;
using pumpkin.swf;

public class GameplayPhaseHandler : ILoopPhaseHandler {
    private readonly GameplayPhaseDefinition m_definition;

    private LoopDefinition m_gameDefinition;

    public GameplayPhaseHandler(GameplayPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        GameDefinition = GameManager.Instance.GameHandler.Definition;
        PlayerController.Instance.Poke();
        BombController.Instance.Poke();
        PlayerController.Instance.ActivateInputs(true);
        // The spawn time is stamped just before ResumeTimeline, so wave timing counts from the
        // moment gameplay starts rather than from the countdown.
        WaveManager.Instance.SpawnTime = Time.time;
        WaveManager.Instance.ResumeTimeline();
    }

    public void Stop() {
        MovieClipPlayer.unloadSwf("Art/GUI/HUD.swf");
    }
    
    public ILoopPhaseDefinition Definition { get { return m_definition; } }

    public LoopDefinition GameDefinition {
        get {
            return m_gameDefinition;
        }
        
        set {
            m_gameDefinition = value;
        }
    }
}

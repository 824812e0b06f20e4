using System;
using UnityEngine;
using pumpkin.swf;

public class TutorialPhaseHandler : ILoopPhaseHandler {
    private readonly TutorialPhaseDefinition m_definition;

    private LoopDefinition m_gameDefinition;

    public TutorialPhaseHandler(TutorialPhaseDefinition definition) {
        m_definition = definition;
    }

    /// <summary>
    /// Spawns characters here, unless some are already there, so the tutorial has them. Countdown
    /// then finds them and skips its own spawn.
    /// </summary>
    public void Start(string jsonParameters) {
        MovieClipPlayer.preloadSWF("Art/GUI/Tuto.swf", true);
        m_gameDefinition = GameManager.Instance.GameHandler.Definition;

        var tofu = UnityEngine.Object.FindObjectOfType<TofuBehaviour>();

        if (tofu == null) {
            for (var characterIndex = 0; characterIndex < m_gameDefinition.CharacterNumber; ++characterIndex) {
                // Same layout as the countdown: 1 unit apart, centred on the initial position.
                var offset = 1f;
                var instance = TaskManager.Instance.NewObject(
                        m_gameDefinition.CharacterPrefab,
                        m_gameDefinition.CharacterInitPosition
                            - Vector3.right * ((m_gameDefinition.CharacterNumber - 1) * offset / 2.0f)
                            + Vector3.right * characterIndex * offset,
                        Quaternion.identity
                    );
                GameManager.Instance.GameHandler.AddToInstances(instance);
            }
        }

        // Players who have seen the tutorial or played before skip straight past it, after
        // spawning or finding the characters.
        if (GameManager.Instance.GameHandler.TutorialViewed || GameManager.Instance.GameHandler.FirstGamePlayed) {
            GameManager.Instance.GameHandler.AdvanceToNextPhase(string.Empty);
        }
    }

    public void Stop() {
        // Marks the tutorial as viewed even when it was skipped.
        GameManager.Instance.GameHandler.TutorialViewed = true;
        MovieClipPlayer.unloadSwf("Art/GUI/Tuto.swf");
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

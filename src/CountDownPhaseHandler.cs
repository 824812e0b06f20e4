/*
 * Prepares a round before gameplay. Start reads the running loop definition, spawns the characters
 * in a centered row and registers them with the game handler. It then preloads the countdown, HUD
 * and mob SWFs and pauses the wave timeline, which the gameplay phase resumes. Stop unloads only
 * the countdown SWF, because the HUD stays up until the gameplay phase unloads it.
 */
using System;
using UnityEngine;
using pumpkin.swf;

public class CountDownPhaseHandler : ILoopPhaseHandler {
    private LoopDefinition m_gameDefinition;

    private readonly CountDownPhaseDefinition m_definition;

    public CountDownPhaseHandler(CountDownPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        m_gameDefinition = GameManager.Instance.GameHandler.Definition;

        var tofu = UnityEngine.Object.FindObjectOfType<TofuBehaviour>();

        // If any TofuBehaviour already exists, for example one spawned by the tutorial phase,
        // Start returns here, so the SWF preloads and wave calls below are skipped as well.
        if (tofu != null) {
            return;
        }

        for (var characterIndex = 0; characterIndex < m_gameDefinition.CharacterNumber; ++characterIndex) {
            // Spacing of one unit between characters. For 3 characters, the row starts at init
            // minus 1 and steps by 1, giving offsets -1, 0 and +1 around CharacterInitPosition.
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

        MovieClipPlayer.preloadSWF("Art/GUI/CountDown.swf", true);
        MovieClipPlayer.preloadSWF("Art/GUI/HUD.swf", true);
        MovieClipPlayer.preloadSWF("Art/Mobs/Mobs02.swf", true);

        WaveManager.Instance.Poke();
        WaveManager.Instance.StopTimeline();
    }

    public void Stop() {
        MovieClipPlayer.unloadSwf("Art/GUI/CountDown.swf");
    }

    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}

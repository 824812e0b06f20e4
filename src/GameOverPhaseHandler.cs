/*
 * Ends a round. Start freezes player input, tells every tofu in the group the game is over, and
 * records the first completed game. Stop resets Time.timeScale to 1 and unloads the shared
 * game-finished SWF.
 */
using UnityEngine;
using pumpkin.swf;

public class GameOverPhaseHandler : ILoopPhaseHandler {
    private LoopDefinition m_gameDefinition;

    private readonly GameOverPhaseDefinition m_definition;

    public GameOverPhaseHandler(GameOverPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        PlayerController.Instance.ActivateInputs(false);

        foreach (var tofu in TofuGroupManager.Instance.TofuList) {
            tofu.OnGameOver();
        }

        // A game counts as "played" only after the player has reached wave 2. The flag is set
        // once, both in memory and in PlayerPrefs under "firstGamePlayed", and later unlocks
        // random stages and skips the tutorial.
        if (!GameManager.Instance.GameHandler.FirstGamePlayed && WaveManager.Instance.CurrentWaveNumber > 1) {
            GameManager.Instance.GameHandler.FirstGamePlayed = true;
            PlayerPrefs.SetInt("firstGamePlayed", 1);
        }

		MovieClipPlayer.preloadSWF("Art/GUI/GameFinished.swf", true);
    }

    public void Stop() {
        Time.timeScale = 1;
        MovieClipPlayer.unloadSwf("Art/GUI/GameFinished.swf");
    }
    
    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}

/*
 * Handles the game-finished screen. Start preloads its SWF and turns player input off. Stop clears
 * the game handler's GameIsFinished flag, turns input back on and unloads the SWF, so the next
 * round starts with input live.
 */
using UnityEngine;
using pumpkin.swf;

public class GameFinishedPhaseHandler : ILoopPhaseHandler {
    private LoopDefinition m_gameDefinition;

    private readonly GameFinishedPhaseDefinition m_definition;

    public GameFinishedPhaseHandler(GameFinishedPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        MovieClipPlayer.preloadSWF("Art/GUI/GameFinished.swf", true);
        PlayerController.Instance.ActivateInputs(false);
    }

    public void Stop() {
        GameManager.Instance.GameHandler.GameIsFinished = false;
        PlayerController.Instance.ActivateInputs(true);
        MovieClipPlayer.unloadSwf("Art/GUI/GameFinished.swf");
    }

    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}

/*
 * Handles the main menu phase. It preloads the start screen SWF on Start and unloads it on Stop,
 * so it is only in memory while the menu is up.
 */
using UnityEngine;
using pumpkin.swf;

public class MainMenuPhaseHandler : ILoopPhaseHandler {
    private readonly MainMenuPhaseDefinition m_definition;

    public MainMenuPhaseHandler(MainMenuPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        MovieClipPlayer.preloadSWF("Art/GUI/StartScreen.swf", true);
    }

    public void Stop() {
        MovieClipPlayer.unloadSwf("Art/GUI/StartScreen.swf");
    }
    
    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}

/*
 * Handles the collection screen phase. Start preloads the collection and illustration SWFs and
 * ensures the menu music is playing, and Stop unloads the same two SWFs.
 */
using UnityEngine;
using pumpkin.swf;

public class CollectionPhaseHandler : ILoopPhaseHandler {
    private LoopDefinition m_gameDefinition;

    private readonly CollectionPhaseDefinition m_definition;

    public CollectionPhaseHandler(CollectionPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        MovieClipPlayer.preloadSWF("Art/GUI/Collection.swf", true);
        MovieClipPlayer.preloadSWF("Art/GUI/Illus.swf", true);
        // The check keeps menu music that is already playing from restarting when entering from
        // another menu.
        if (!AudioController.IsPlaying("Menu")) {
            AudioController.PlayMusic("Menu");
        }
    }

    public void Stop() {
        MovieClipPlayer.unloadSwf("Art/GUI/Collection.swf");
        MovieClipPlayer.unloadSwf("Art/GUI/Illus.swf");
    }

    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}

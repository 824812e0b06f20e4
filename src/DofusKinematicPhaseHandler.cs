/*
 * Handles the DofusKinematic phase, whose Start only preloads the menus SWF and whose Stop does
 * nothing. GameDefinition is a plain settable slot that nothing in this handler fills in.
 */
using UnityEngine;
using pumpkin.swf;

public class DofusKinematicPhaseHandler : ILoopPhaseHandler {
    private readonly DofusKinematicPhaseDefinition m_definition;

    private LoopDefinition m_gameDefinition;

    public DofusKinematicPhaseHandler(DofusKinematicPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        MovieClipPlayer.preloadSWF("Art/GUI/Menus.swf", true);
    }

    public void Stop() {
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

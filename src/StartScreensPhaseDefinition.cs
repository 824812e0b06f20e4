/*
 * Describes the start screens phase by tagging it as StartScreen and creating a
 * StartScreenPhaseHandler bound to itself.
 */
using UnityEngine;

public class StartScreensPhaseDefinition : ILoopPhaseDefinition {
    public StartScreensPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new StartScreenPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.StartScreen; } }
}

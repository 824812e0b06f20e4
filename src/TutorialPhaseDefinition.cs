/// <summary>
/// Describes the tutorial phase by tagging it as Tutorial and creating a TutorialPhaseHandler bound
/// to itself.
/// </summary>
public class TutorialPhaseDefinition : ILoopPhaseDefinition {
    public TutorialPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new TutorialPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.Tutorial; } }
}

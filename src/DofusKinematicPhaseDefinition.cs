/// <summary>
/// Describes the DofusKinematic phase by tagging it as DofusKinematic and creating its handler
/// bound to itself.
/// </summary>
public class DofusKinematicPhaseDefinition : ILoopPhaseDefinition {
    public DofusKinematicPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new DofusKinematicPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.DofusKinematic; } }
}

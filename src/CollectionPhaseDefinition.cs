/// <summary>
/// Describes the collection phase by tagging it as Collection and creating a CollectionPhaseHandler
/// bound to itself.
/// </summary>
public class CollectionPhaseDefinition : ILoopPhaseDefinition {
    public CollectionPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new CollectionPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.Collection; } }
}

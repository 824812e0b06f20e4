/// <summary>
/// Describes the level-creation phase by tagging it as LevelCreation and creating its handler bound
/// to itself.
/// </summary>
public class LevelCreationPhaseDefinition : ILoopPhaseDefinition {
    public LevelCreationPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new LevelCreationPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.LevelCreation; } }
}

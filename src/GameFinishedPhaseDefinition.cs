/// <summary>
/// Describes the game-finished phase by tagging it as GameFinished and creating its handler bound
/// to itself.
/// </summary>
public class GameFinishedPhaseDefinition : ILoopPhaseDefinition {
    public GameFinishedPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new GameFinishedPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.GameFinished; } }
}

/// <summary>
/// Describes the game-over phase by tagging it as GameOver and creating its handler bound to
/// itself.
/// </summary>
public class GameOverPhaseDefinition : ILoopPhaseDefinition {
    public GameOverPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new GameOverPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.GameOver; } }
}

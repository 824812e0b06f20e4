/// <summary>
/// Describes the gameplay phase by tagging it as Gameplay and creating its handler bound to itself.
/// </summary>
public class GameplayPhaseDefinition : ILoopPhaseDefinition {
    public GameplayPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new GameplayPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.Gameplay; } }
}

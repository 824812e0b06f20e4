/// <summary>
/// Defines a shorter phase loop that begins at level creation, with no start screens, menu,
/// DofusKinematic or tutorial phases and no collection phase.
/// </summary>
public class LevelEditionGameDefinition : LoopDefinition {
    public LevelEditionGameDefinition()
        : base() {
        AddPhase(new LevelCreationPhaseDefinition());
        AddPhase(new CountDownPhaseDefinition());
        AddPhase(new GameplayPhaseDefinition());
        AddPhase(new GameOverPhaseDefinition());
        AddPhase(new GameFinishedPhaseDefinition());
    }
}

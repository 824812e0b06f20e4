/// <summary>
/// Defines the full game loop by registering phases in this sequence. It runs from start screens
/// and main menu through level creation, DofusKinematic, tutorial, countdown, gameplay, game over
/// and game finished, and ends with collection.
/// </summary>
public class MainGameDefinition : LoopDefinition {
    public MainGameDefinition()
        : base() {
        AddPhase(new StartScreensPhaseDefinition());
        AddPhase(new MainMenuPhaseDefinition());
        AddPhase(new LevelCreationPhaseDefinition());
        AddPhase(new DofusKinematicPhaseDefinition());
        AddPhase(new TutorialPhaseDefinition());
        AddPhase(new CountDownPhaseDefinition());
        AddPhase(new GameplayPhaseDefinition());
        AddPhase(new GameOverPhaseDefinition());
        AddPhase(new GameFinishedPhaseDefinition());
        AddPhase(new CollectionPhaseDefinition());
    }
}

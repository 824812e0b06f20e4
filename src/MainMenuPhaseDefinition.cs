/// <summary>
/// Describes the main menu phase by tagging it as MainMenu and creating its handler bound to
/// itself.
/// </summary>
public class MainMenuPhaseDefinition : ILoopPhaseDefinition {
    public MainMenuPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new MainMenuPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.MainMenu; } }
}

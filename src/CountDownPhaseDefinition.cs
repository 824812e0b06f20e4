/// <summary>
/// Describes the countdown phase by tagging it as CountDown and creating a CountDownPhaseHandler
/// bound to itself.
/// </summary>
public class CountDownPhaseDefinition : ILoopPhaseDefinition {
    public CountDownPhaseDefinition() {
    }

    public ILoopPhaseHandler CreateHandler() {
        return new CountDownPhaseHandler(this);
    }

    public LoopPhaseType PhaseType { get { return LoopPhaseType.CountDown; } }
}

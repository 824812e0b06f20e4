/// <summary>
/// Describes a game loop phase by its type and creates the handler for it.
/// </summary>
public interface ILoopPhaseDefinition
{ 
	ILoopPhaseHandler CreateHandler();
	LoopPhaseType PhaseType { get; }
}

/// <summary>
/// Runs one phase; Start receives JSON parameters and Stop ends it.
/// </summary>
public interface ILoopPhaseHandler
{
	ILoopPhaseDefinition Definition { get; }
	
	void Start( string jsonParameters );
	void Stop();
}

/// <summary>
/// Values of the game-finished stat.
/// </summary>
public enum CompletionStatus
{
	COMPLETE = 1,
}

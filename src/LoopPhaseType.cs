/// <summary>
/// Game loop phases, stored as bytes numbered from 0 in declaration order.
/// </summary>
public enum LoopPhaseType : byte
{
	GameFinished,
	StartScreen,
	MainMenu,
	LevelCreation,
	Tutorial,
	DofusKinematic,
	CountDown,
	Gameplay,
	GameOver,
	Collection,
}

/// <summary>
/// All mob states, from Move through PinataSpawn.
/// </summary>
public enum MobState
{
    Move,
    Smash,
    Explode,
    Dead,
    HitContact,
	HitStop,
	GameOver,
	Bounce,
	PinataSpawn,
}

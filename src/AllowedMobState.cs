/*
 * A serializable struct of six flags named after mob states.
 */
using System;

[Serializable]
public struct AllowedMobState
{
	public bool	Move;
	public bool	Smash;
	public bool	Explode;
	public bool	Dead;
	public bool HitStop;
	public bool	Bounce;
}

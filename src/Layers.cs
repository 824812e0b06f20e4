/// <summary>
/// Named physics layer indices, each body layer paired with a detector layer one above it; Unity
/// reserves layers 0 to 7, so these start at 8.
/// </summary>
public static class Layers
{
	public const int Ground       			= 8;
	public const int GroundDetector        	= 9;
	public const int Tofu             	= 10;
	public const int TofuDetector         	= 11;
	public const int Mob              	= 12;
	public const int MobDetector      	= 13;
	public const int Wall             	= 14;
	public const int WallDetector     	= 15;
	public const int Ceiling              = 16;
	public const int CeilingDetector      = 17;
	public const int BonusTofu            = 18;
	public const int BonusTofuDetector    = 19;
}

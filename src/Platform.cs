/// <summary>
/// Init always sets Android; Type stays Unknown until Init runs.
/// </summary>
public enum PlatformType
{
	Unknown = 0,
    iOS = 1,
    Android = 2,
}

public static class Platform
{
    public static PlatformType Type = PlatformType.Unknown;

	public static void Init()
	{
        Type = PlatformType.Android;
	}
}

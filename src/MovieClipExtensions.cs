using System.Collections.Generic;
using pumpkin.display;
using pumpkin.text;

/// <summary>
/// Named lookups in a clip's display list.
/// </summary>
public static class MovieClipExtensions
{
	public static MovieClip GetClip(this MovieClip clip, string name)
	{
		return clip.getChildByName<MovieClip>(name);
	}

	public static TextField GetText(this MovieClip clip, string name)
	{
		return clip.getChildByName<TextField>(name);
	}

	/// <summary>
	/// Every clip of that name below this one, at any depth.
	/// </summary>
	public static List<MovieClip> GetClipsInChildren(this MovieClip clip, string name)
	{
		var clips = new List<MovieClip>();
		for (int i = 0; i < clip.numChildren; i++)
		{
			var child = clip.getChildAt(i) as MovieClip;
			if (child == null)
			{
				continue;
			}
			if (child.name == name)
			{
				clips.Add(child);
			}
			clips.AddRange(child.GetClipsInChildren(name));
		}
		return clips;
	}
}

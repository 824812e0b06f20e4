// Stand-in for the Audio Toolkit's AudioController: prints each sound or music started at a volume above zero.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	private static readonly Dictionary<string, float> s_categoryVolumes = new Dictionary<string, float>();
	private static AudioObject s_music;

	public static AudioObject Play(string audioID)
	{
		return Begin(audioID, "SFX", "sound ", false);
	}

	public static AudioObject PlayMusic(string audioID)
	{
		if (s_music != null)
			s_music.Stop();
		return s_music = Begin(audioID, "Music", "music ", true);
	}

	private static AudioObject Begin(string audioID, string category, string prefix, bool kept)
	{
		if (GetCategoryVolume(category) > 0)
			Debug.Log(prefix + audioID);
		var audioObject = new GameObject("AudioObject " + audioID).AddComponent<AudioObject>();
		audioObject.audioID = audioID;
		audioObject.kept = kept;
		return audioObject;
	}

	public static bool IsPlaying(string audioID)
	{
		return AudioObject.Playing.Exists(a => a.audioID == audioID);
	}

	// Music that was playing unheard is heard again when its category is turned back up.
	public static void SetCategoryVolume(string category, float volume)
	{
		bool heard = GetCategoryVolume(category) > 0;
		s_categoryVolumes[category] = volume;
		if (!heard && volume > 0 && category == "Music" && s_music != null && s_music.IsPlaying())
			Debug.Log("music " + s_music.audioID);
	}

	public static float GetCategoryVolume(string category)
	{
		return s_categoryVolumes.TryGetValue(category, out var volume) ? volume : 1;
	}
}

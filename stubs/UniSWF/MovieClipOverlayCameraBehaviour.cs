// Stand-in for UniSWF's MovieClipOverlayCameraBehaviour: the GUI overlay holding the stage of the screen clips.
using System.Collections.Generic;
using pumpkin.display;
using UnityEngine;

public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
	internal static readonly List<MovieClipOverlayCameraBehaviour> Overlays = new List<MovieClipOverlayCameraBehaviour>();

	public Vector2 stageScale = new Vector2(1, 1);

	public Stage stage { get; } = new Stage();

	internal bool Shown { get { return enabled && gameObject.activeInHierarchy; } }

	void Awake()
	{
		Overlays.Add(this);
	}

	void OnDestroy()
	{
		Overlays.Remove(this);
	}

	void Update()
	{
		stage.AdvanceFrames();
	}
}

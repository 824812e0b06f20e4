// Stand-in for UniSWF's MovieClipBehaviour: a component showing one placeholder clip ("file.swf:Symbol") on its own stage.
using pumpkin.display;
using UnityEngine;

public class MovieClipBehaviour : MonoBehaviour
{
	public string swf;
	public string symbolName;

	private string m_uri;

	public Stage stage { get; } = new Stage();
	public MovieClip movieClip { get; private set; }

	// Called again by MobGraphicsView: the clip is rebuilt only when swf/symbolName changed.
	public virtual void Awake()
	{
		var uri = swf + ":" + symbolName;
		if (movieClip == null || uri != m_uri)
			setUri(uri);
	}

	public void setUri(string uri)
	{
		var colon = uri.LastIndexOf(':');
		swf = colon < 0 ? uri : uri.Substring(0, colon);
		symbolName = colon < 0 ? "" : uri.Substring(colon + 1);
		m_uri = swf + ":" + symbolName;
		if (movieClip != null)
			stage.removeChild(movieClip);
		// Plays once and holds its last frame, so AutomaticDestroy can see the end.
		movieClip = new MovieClip(m_uri) { looping = false };
		stage.addChild(movieClip);
	}

	void Update()
	{
		stage.AdvanceFrames();
	}
}

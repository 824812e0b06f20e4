// Stand-in for UniSWF's pumpkin.swf: the timeline of a placeholder clip, played one frame per engine frame.
using pumpkin.display;

namespace pumpkin.swf
{
	public class MovieClipPlayer : Sprite
	{
		// Long enough for every frame the game plays to (the GUI goes up to about 610).
		public const int PlaceholderFrames = 620;

		private int m_frame = 1;
		private bool m_playing = true;
		private string m_symbolName;

		public bool looping = true;

		public int totalFrames { get { return PlaceholderFrames; } }

		public int currentFrame
		{
			get { return m_frame; }
			set { m_frame = value < 1 ? 1 : value > totalFrames ? totalFrames : value; }
		}

		public void play() { m_playing = true; }
		public void stop() { m_playing = false; }
		public void setFrame(int frameNum) { currentFrame = frameNum; }
		public string getSymbolName() { return m_symbolName; }
		public void setSymbolName(string symbolName) { m_symbolName = symbolName; }

		// One frame on, then the children; at the end a clip loops or stops.
		internal override void AdvanceFrames()
		{
			if (m_playing)
			{
				if (m_frame < totalFrames)
					m_frame++;
				else if (looping)
					m_frame = 1;
				else
					m_playing = false;
			}
			base.AdvanceFrames();
		}

		public static bool preloadSWF(string swfUri, bool preloadTextures) { return true; }
		public static bool unloadSwf(string swfUri) { return true; }
	}
}

// Stand-in for UniSWF's pumpkin.text: a text field that keeps its text.
using pumpkin.display;

namespace pumpkin.text
{
	public class TextField : Sprite
	{
		public string text = "";
	}
}

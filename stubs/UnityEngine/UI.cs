// Stand-in for the Unity engine, not Unity's own code: the UI components that the game's scripts
// call. Nothing is drawn: they keep their colour, picture and text.
namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		private string _text = string.Empty;

		/// <summary>
		/// Never null: setting null gives "".
		/// </summary>
		public string text
		{
			get { return _text; }
			set { _text = value ?? string.Empty; }
		}
	}
}

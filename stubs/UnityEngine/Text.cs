// Stand-in for UnityEngine.TextMesh, Font and GUIText: the text is kept, nothing is drawn.
namespace UnityEngine
{
	public class Font : Object
	{
		Material mat = new Material();

		/// <summary>Shared by every text in this font.</summary>
		public Material material
		{
			get { return mat; }
			set { mat = value; }
		}
	}

	public class TextMesh : Component
	{
		string shown;
		Font typeface;

		public string text
		{
			get { return shown; }
			set { shown = value; }
		}

		public Font font
		{
			get { return typeface; }
			set { typeface = value; }
		}
	}

	public class GUIText : Behaviour
	{
		string shown;

		public string text
		{
			get { return shown; }
			set { shown = value; }
		}
	}
}

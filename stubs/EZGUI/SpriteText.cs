// Stand-in for the UI plug-in's SpriteText: a text and its colour; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	string text = "";
	Color textColor = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public Color color
	{
		get { return textColor; }
		set { textColor = value; }
	}

	/// <summary>Removes the text's mesh: it shows nothing any more.</summary>
	public void Delete()
	{
		text = "";
	}
}

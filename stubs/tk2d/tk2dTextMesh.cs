// Stand-in for 2D Toolkit's tk2dTextMesh: it keeps its text. Nothing is drawn, so building the
// text's mesh (Commit, ForceBuild) has nothing to do.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	string shown = "";

	public string text
	{
		get { return shown; }
		set { shown = value; }
	}

	public void Commit()
	{
	}

	public void ForceBuild()
	{
	}
}

using UnityEngine;

/// <summary>
/// A single text line in the detail list.
/// </summary>
public class UIShopItemDetailWenZhi : MonoBehaviour 
{
	public GameObject Area;
	public SpriteText Text;

	// Use this for initialization
	void Start () 
	{
		// Removes the Area's renderer so it stays invisible while its object remains in place.
		MeshRenderer[] renderers = this.Area.GetComponents<MeshRenderer>(); 
		if (renderers != null && renderers.Length > 0) {
			Destroy (renderers [0]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetText(string txt)
	{
		Text.Text = txt;
	}

	public void Dispose()
	{
		Text.Delete ();
		Destroy (this.gameObject);
	}
}

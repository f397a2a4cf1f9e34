using UnityEngine;

/// <summary>
/// Level timer display; the last Awake wins Instance.
/// </summary>
public class MapTimeShow : MonoBehaviour
{
	public static MapTimeShow Instance;
	public NumberShow numberShow;
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Init()
	{
		numberShow.Dispose();
	}
	
	/// <summary>
	/// Draws the string as given; color is not used.
	/// </summary>
	public void DrawTime(string time, Color color)
	{
		numberShow.DrawStringNumber_DefaultPos(time);
	}
}

using UnityEngine;


[RequireComponent(typeof(Camera))]
public class CameraFit : MonoBehaviour {

	
	public float AimWidth = 320;
	public float AimHeight = 480;
		
	void Awake() {
	
		Camera camera = GetComponent<Camera>();
		

		// Width scale mapping the 320-wide design to the real screen.
		float realscale = Screen.width/AimWidth;
	
		float diff = Screen.height - realscale * AimHeight;
		
		// Grows the orthographic size by the spare height over the scaled design height so width
		// stays fixed and taller screens show more vertically.
		float aimorthsize = camera.orthographicSize * (1 + diff/ (realscale * AimHeight));
		
		camera.orthographicSize = aimorthsize;
	}
	
	// Use this for initialization
	void Start () {
	}
}

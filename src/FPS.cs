/*
 * Counts frames over a fixed interval, then publishes frames divided by that interval as a static
 * rate and shows it in a GUIText.
 */
using UnityEngine;
 
public class FPS : MonoBehaviour {

    public static int CurrentFPS;

	public GUIText GuiText;
		
    public float UpdateInterval = 0.5f;
 
    private float accum;
    private float frames;
 
    private float timeleft;
 
    void Start() {
		if (GuiText == null) {
			GuiText = (GUIText)GetComponent("GUIText");
		}
        timeleft = UpdateInterval;
		
    }
	
    void Update()
    {
        timeleft -= Time.deltaTime;
        frames++;
		
        if (timeleft <= 0) {
            // The rate uses the nominal interval, not the time actually elapsed; for example 30
            // frames over a 0.5 s interval gives 60.
            CurrentFPS  = (int)(frames/UpdateInterval);
            GuiText.text = CurrentFPS.ToString();
            timeleft = UpdateInterval;
            frames = 0;
        }
    }
}

/*
 * Plays the demo figure's Play clip forward and backward in turn. Whenever it stops, Update flips
 * the direction, starts from the matching end (time 0 forward, 1 backward) and replays it.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour {
	
	public GameObject demoPerson;
	
	private int speedFlag=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float oldSpeed=demoPerson.animation["Play"].speed;
		if(!demoPerson.animation.isPlaying){
			speedFlag=-speedFlag;
			if(speedFlag==1){
			 demoPerson.animation["Play"].normalizedTime=0;
			}
			else{
				demoPerson.animation["Play"].normalizedTime=1;
			}
			demoPerson.animation["Play"].speed=speedFlag;
			demoPerson.animation.Play("Play");
		}
	}
}

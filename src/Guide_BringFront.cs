/*
 * Lifts an object just above the fog layer on demand and puts it back at its starting position. It
 * can also blink its mesh renderers in a loop: shown for 1.3 s, then hidden for 0.8 s. DoFlash has
 * to run before the blink has any renderers to toggle, and NoFlash stops the loop with them
 * visible.
 */
using UnityEngine;

// 使所有武将的放置后，都能正确的遮挡雾的效果

public class Guide_BringFront : MonoBehaviour {

// 设置到最前面
	//1.3秒显示
	//0.8秒隐藏

	private const float showInterval = 1.3f;
	private const float hideInterval = 0.8f;
	
	public bool includeChild = false;
	
	private bool doflash = false;
	private float time;
	private bool showed;
	
	// 原来的位置
	
	private Vector3 oriPos;
	private MeshRenderer[] renders;
	private MeshRenderer render;
	

	void Awake () {
		
		// Captured once in Awake, so SendtoBack always returns to the position at load, not to
		// where BringtoFront was last called.
		oriPos = this.transform.position; 
	}

	// Use this for initialization
	void Start () {
	}
	
	void Update() {
		
		if (doflash) {
			time -= Time.deltaTime;
			if (time <= 0) {
				
				// Each expiry flips visibility and loads the duration of the new phase.
				if (showed) {
					setVisible(false);
					showed = false;
					time = hideInterval;
				} else {
					setVisible(true);
					showed = true;
					time = showInterval;
				
				}
				
			}
		}
	}
	
	private void setVisible(bool visible) {	
		if (renders != null) {
			int len = renders.Length;
			for (int i = 0; i < len; ++i) {
				renders[i].enabled = visible;
			}
		}
		if (render != null) {
			render.enabled = visible;
		}
	}
	
	public void BringtoFront() {
		
		GameObject fog = SystemControl.Instance.Game_Go_Fog;
		Vector3 pos = this.transform.position;
		// Only y changes: the object sits 0.05 above the fog's y and keeps its x and z.
		pos.y = fog.transform.position.y + 0.05f;
		
		this.transform.position = pos; 
	}
	
	public void SendtoBack() {
		this.transform.position = oriPos; 
	}
	
	public void DoFlash() {
		doflash = true;
		time = showInterval;
		showed = true;
		
		if (includeChild) {
			// Renderers are gathered here, so setVisible does nothing until DoFlash has run.
			renders = this.GetComponentsInChildren<MeshRenderer>();
		} else {
			render = this.GetComponent<MeshRenderer>();
		}
	}
	
	public void NoFlash() {
		doflash = false;
		showed = true;
		setVisible(true);
	}
}

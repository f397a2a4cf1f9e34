using UnityEngine;

public class Resolution : MonoBehaviour {

	// Use this for initialization
	  void Start () {
		Camera cc = gameObject.GetComponent<Camera>();
		// Forces a fixed 0.64 width-to-height aspect whatever the screen shape.
		cc.aspect = 0.64f;
	}
}

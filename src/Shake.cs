using UnityEngine;

/// <summary>
/// Has no behaviour; its fields are never used.
/// </summary>
public class Shake : MonoBehaviour {
    public float ShakeTime;
    float x;
    float y;
    float z;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}
}

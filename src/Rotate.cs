/*
 * Spins an object continuously about one local axis, Y by default, adding Speed degrees per second
 * to the chosen Euler angle each frame. A negative Speed turns it the other way.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public float Speed;
    public RotateType rotateType = RotateType.Y;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 euler = transform.localEulerAngles;
        switch (rotateType)
        {
            case RotateType.Y:
                euler.y = euler.y + Speed * Time.deltaTime;
                break;
            case RotateType.X:
                euler.x = euler.x + Speed * Time.deltaTime;
                break;
            case RotateType.Z:
                euler.z = euler.z + Speed * Time.deltaTime;
                break;
        }
        transform.localEulerAngles = euler;
	}
}

/*
 * Bobs an object up and down by moving its local y between MinValue and MaxValue at Speed units
 * per second. It clamps at each bound and starts moving upward.
 */
using UnityEngine;

public class MoveLoop : MonoBehaviour {
    public float MaxValue;
    public float MinValue;
    public float Speed;
    Vector3 oriPos;

    int flag = 1; // 1:往上；-1：往下
    
	// Use this for initialization
	void Start () {
        // x and z keep their starting values throughout.
        oriPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        oriPos.y += Speed * Time.deltaTime * flag;
	    if(flag ==1)
	    {
	        if (oriPos.y >= MaxValue)
	        {
                oriPos.y = MaxValue;
                flag = -1; 
	        }
	    }
        else 
        {
            if (oriPos.y <= MinValue)
            {
                oriPos.y = MinValue;
                flag = 1;
            }
        }
	    transform.localPosition = oriPos;
	}
}

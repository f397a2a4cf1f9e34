/*
 * Destroys its own GameObject about four seconds after creation.
 */
using UnityEngine;

public class fireworkControl : MonoBehaviour
{

    public ParticleEmitter[] Emitters;

    private float waitTime = 4f;

	void Start () {
	
	}
	
	void Update () {
       
        // The timer counts down once per frame.
        waitTime -= Time.deltaTime;
        if (waitTime<=0)
            Destroy(gameObject);

	}
}

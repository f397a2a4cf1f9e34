/*
 * Places and turns an arrow between two transforms. Init turns it about the Y axis toward the
 * target and sets it 30% of the way from the source, at the fixed height Y.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public const float Y = 0.12f;
    void Start ()
    {
   
	}

    void Update()
    {

	}

    public void Init(Transform fromTrans, Transform toTrans)
    {
        Vector3 fromPos = fromTrans.transform.position;
        Vector3 toPos = toTrans.transform.position;

        // Passes -z as the second coordinate, so the angle is measured in the x/-z plane.
        float angle = GetAngleBetween2Point(fromPos.x, -fromPos.z, toPos.x, -toPos.z);
        Vector3 euler = this.transform.eulerAngles;
        euler.y = angle;
        this.transform.eulerAngles = euler;

        float percent = 0.3f;
        fromPos.x += (toPos.x - fromPos.x) * percent;
        fromPos.y = Y;
        fromPos.z += (toPos.z - fromPos.z) * percent;
        this.transform.position = fromPos;
    }

    float RadiansToDegree(float radians)
    {
        return (radians / Mathf.PI) * 180.0f;
    }

    float GetAngleBetween2Point(float fromx, float fromy, float tox, float toy)
    {
        float yy = toy - fromy;
        float xx =  tox - fromx;
        if (xx == 0)
        {
            if (yy >= 0)
            {
                return 90;
            }
            else
            {
                return 270;
            }
        }
        // Atan covers only -90 to 90 degrees, so a negative x step adds 180. Example: a step of
        // (-1, 1) gives atan(-1) = -45, then 135. Vertical steps return 90 or 270 directly, which
        // avoids dividing by zero.
        float k = Mathf.Atan(yy / xx);

        float angle = RadiansToDegree(k);
        if (xx < 0)
        {
            angle += 180;
        }
        return angle;
    }
}

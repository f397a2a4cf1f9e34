/*
 * Places a trigger collider along a drag direction and records which castles it touches. Start
 * caches the object's own screen position from GameCamera. Init takes two screen points, ignores
 * drags shorter than 20 screen units, turns the object about y to match the drag angle, and moves
 * it one world unit from the start point toward the end at height Y. OnTriggerEnter and
 * OnTriggerExit keep the list of parents of "CASTLE_DIR" colliders. GetColliderCastle returns that
 * list, and Reset clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CastleColliderTriger : MonoBehaviour
{
    public const float Y = 0.01f;
    public static CastleColliderTriger Instance;
    Vector3 screenPos;
    private List<GameObject> castles=new List<GameObject> ();
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        screenPos=SystemControl.Instance.GameCamera.WorldToScreenPoint(transform.position);
    }

    void Update()
    {
    }

    public void Init(Vector3 fromposition, Vector3 toposition)
    {
        Vector3 worldPos = fromposition;
        Vector3 toWorldPos = toposition;
        float dis = Vector3.Distance(worldPos, toWorldPos);
        if (dis<20)
        {
            return;
        }
        fromposition.z = screenPos.z;
        toposition.z = screenPos.z;
        // y is negated before the angle is taken. The result sets only the y Euler angle, leaving
        // x and z as they were.
        float angle = GetAngleBetween2Point(worldPos.x, -worldPos.y, toWorldPos.x, -toWorldPos.y);
        Vector3 tagEuler = transform.eulerAngles;
        tagEuler.y = angle;
        transform.eulerAngles = tagEuler;
        worldPos = SystemControl.Instance.GameCamera.ScreenToWorldPoint(fromposition);
        toWorldPos = SystemControl.Instance.GameCamera.ScreenToWorldPoint(toposition);

        float bili = 1;
        float newDis = Mathf.Sqrt((toWorldPos.x - worldPos.x) * (toWorldPos.x - worldPos.x) + (toWorldPos.z - worldPos.z) * (toWorldPos.z - worldPos.z));

        // bili scales the offset to length 1 in the x-z plane. If the two world points are 4
        // apart, bili is 0.25 and the object moves a quarter of the way toward the end point.
        bili = 1 / newDis;

        worldPos.x = worldPos.x + (toWorldPos.x - worldPos.x) * bili;
        worldPos.y = Y;
        worldPos.z = worldPos.z + (toWorldPos.z - worldPos.z) * bili;


        transform.position = worldPos;
    }

    public List<GameObject> GetColliderCastle()
    {
        return castles;
    }

    public void Reset()
    {
        transform.position = screenPos;
        castles.Clear();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CASTLE_DIR")
        {
            // A parent with two tagged colliders is added twice, and each exit removes only one
            // copy.
            castles.Add(other.transform.parent.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "CASTLE_DIR")
        {
            castles.Remove(other.transform.parent.gameObject);
        }
    }

    private float RadiansToDegree(float radians)
    {
        return radians / Mathf.PI * 180;
    }

    /// <summary>
    /// Returns degrees between -90 and 270. From (0,0) to (1,1) gives 45. To (-1,1), atan gives
    /// -45, and adding 180 gives 135. A vertical pair gives 90, or 270 when dy is negative.
    /// </summary>
    private float GetAngleBetween2Point(float fromx, float fromy, float tox, float toy)
    {
        float dy = toy - fromy;
        float dx = tox - fromx;
        if (dx == 0)
        {
            if (dy >= 0)
            {
                return 90;
            }
            return 270;

        }
        float radians = Mathf.Atan(dy / dx);
        float angle = RadiansToDegree(radians);
        if (dx < 0)
        {
            angle = angle + 180;
        }
        return angle;
    }

}

/*
 * Swings an object back and forth along one local axis chosen by MoveType, between its starting
 * coordinate minus and plus Distance, at Speed units per second. Start records the bounds and the
 * start value. Update advances the value and reverses direction at either bound.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {
    public float Distance;
    public float Speed;

    public MoveEffectType MoveType;
    int multiple;

    float min;
    float max;

    Vector3 localPos;

    float currentValue;
	// Use this for initialization
	void Start () {
        multiple = 1;

        localPos = transform.localPosition;

        switch (MoveType)
        {
            case MoveEffectType.X:
                min = transform.localPosition.x - Distance;
                max = transform.localPosition.x + Distance;
                currentValue = transform.localPosition.x;
                break;
            case MoveEffectType.Y:
                min = transform.localPosition.y - Distance;
                max = transform.localPosition.y + Distance;
                currentValue = transform.localPosition.y;
                break;
            case MoveEffectType.Z:
                min = transform.localPosition.z - Distance;
                max = transform.localPosition.z + Distance;
                currentValue = transform.localPosition.z;
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {
        currentValue += multiple * Speed * Time.deltaTime;
        // The value is not clamped, so a frame may overshoot a bound by one step before the
        // direction flips. For example, a start x of 0 with Distance 1 gives bounds -1 and 1, and
        // motion begins toward 1.
        if (currentValue >= max)
        {
            multiple = -1;
        }
        else if (currentValue <= min)
        {
            multiple = 1;
        }
        switch (MoveType)
        {
            case MoveEffectType.X:
                localPos.x = currentValue;
                break;
            case MoveEffectType.Y:
                localPos.y = currentValue;
                break;
            case MoveEffectType.Z:
                localPos.z = currentValue;
                break;
        }

        transform.localPosition = localPos;
	}
}

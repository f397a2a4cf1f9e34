/*
 * Makes an object pulse in scale between MinMultiple and MaxMultiple times the scale it had at
 * Start. It moves at a constant rate through the middle of the range. In the outer fifth near each
 * bound it brakes until the speed reaches zero or the bound is passed, then reverses at full rate.
 * Init derives the thresholds and rates once from the inspector values, and the pulse begins at
 * multiple 1, growing first.
 */
using UnityEngine;

public class Breathe : MonoBehaviour {

    Vector3 OriScale = Vector3.zero;
    public float MaxMultiple;
    public float MinMultiple;
    public float TimeInterval;

    private const float const_changeTime = 0.5f;
    private const float const_changeDis = 0.2f;

    float currentMultiple;

    float multipleSpeedAdd;

    int multipleFlag;

    float normalSpeed;
    float currentSpeed;

    float changeSpeedMaxMul;
    float changeSpeedMinMul;

    bool started;
	// Use this for initialization
	void Start () {
        OriScale = transform.localScale;
        Init();
	}
	
	// Update is called once per frame
	void Update () {
        if (started)
        {
            if (multipleFlag == 1)
            {
                currentMultiple += currentSpeed * Time.deltaTime;
                if (currentMultiple > changeSpeedMaxMul)
                {
                    currentSpeed -= multipleSpeedAdd * Time.deltaTime;
                    if (currentSpeed <= 0 || currentMultiple > MaxMultiple)
                    {
                        currentSpeed = -Mathf.Abs(normalSpeed);
                        multipleFlag = -1;
                    }
                }
                transform.localScale = OriScale * currentMultiple;
            }
            else
            {
                currentMultiple += currentSpeed * Time.deltaTime;
                if (currentMultiple < changeSpeedMinMul)
                {
                    // Here multipleFlag is -1, so this adds to the negative speed and brings it up
                    // toward zero.
                    currentSpeed -= multipleSpeedAdd * Time.deltaTime * multipleFlag;
                    if (currentSpeed >= 0 || currentMultiple < MinMultiple)
                    {
                        currentSpeed = normalSpeed;
                        multipleFlag = 1;
                    }
                }
                transform.localScale = OriScale * currentMultiple;
            }
        }
	}
    private void Init()
    {
        // Example with Max 1.2 and Min 0.8: range 0.4 and braking zone 0.08, so braking starts
        // above 1.12 and below 0.88. Normal speed is 0.4 / 2.5 = 0.16 per second. Braking is (0.4
        // - 0.08) * 2 / 0.25 = 2.56 per second squared, which stops the motion in about 0.06
        // seconds.
        float cha = MaxMultiple - MinMultiple;
        float zhuanyici = cha * const_changeDis;
        changeSpeedMaxMul = MaxMultiple - zhuanyici;
        changeSpeedMinMul = MinMultiple + zhuanyici;

        normalSpeed = cha / (const_changeTime * 5);
        currentSpeed = normalSpeed;

        multipleSpeedAdd = ((cha) - (normalSpeed * (const_changeTime))) * 2 / (const_changeTime / 2);

        multipleFlag = 1;
        currentMultiple = 1;

        started = true;

    }
}

/*
 * Drives a pooled particle object: Play emits with no end, PlayWithTime emits for a set time, and
 * Stop halts emission and returns the object to MyPool const_RemainTime seconds later, from
 * Update.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    public ParticleEmitter Emitter;

    public const float const_RemainTime = 6;
    private float liveTime = 0;
    private float remainTime = 0;//在下次喷发之前多少秒释放
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (liveTime > 0)
        {
            liveTime -= Time.deltaTime;
            if (liveTime <= 0)
            {
                this.Stop();
            }
        }
        else if (remainTime > 0)
        {
            // Runs only once liveTime is used up; Play or PlayWithTime set remainTime to 0,
            // cancelling a pending release.
            remainTime -= Time.deltaTime;
            if (remainTime <= 0)
            {
                MyPool.GetInstance().FreeGameObject(this.gameObject);
            }
        }
    }

    public void Play()
    {
        Emitter.emit = true;
        liveTime = 0;
        this.remainTime = 0;
    }

    public void PlayWithTime(float livetime)
    {
        Emitter.emit = true;
        liveTime = livetime;
        this.remainTime = 0;
    }

    public void Stop()
    {
        Emitter.emit = false;
        liveTime = 0;
        remainTime = const_RemainTime;
    }
}

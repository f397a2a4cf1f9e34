/*
 * Runs a startup logo sequence: Start subscribes to every UIGoBak in Gos and plays the first at
 * once, and each finished item schedules the next 1 second later through logoFinish. After the
 * last, a 6 second hold ends with all items fading out while Background fades and the object
 * destroys itself. A first tap snaps every item to its end state and starts the hold; a later tap
 * skips straight to the fade.
 */
using UnityEngine;

public class LogoingManager : MonoBehaviour
{
    public GameObject Background;
    public UIGoBak[] Gos;

    int currentIndex;

    float time_logoInterval = 1;
    float time_logoEnd = 6;
    float spanTime;

    bool finish;

    float fadeOutAlpha = 1;

    // Use this for initialization
    void Start()
    {
        for (int i = 0, length = Gos.Length; i < length; i++)
        {
            Gos[i].event_Logo += new delegate_Logo(logoFinish);
        }

        finish = false;
        currentIndex = 0;
        // play has no index check, so Gos needs at least one entry here.
        play();
    }

    void logoFinish()
    {
        currentIndex++;

        if (currentIndex < Gos.Length)
        {
            spanTime = time_logoInterval;
        }
        else
        {
            spanTime = time_logoEnd;
            finish = true;
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (finish && spanTime <= 0)
        {
            fadeOutAlpha -= Time.deltaTime * 0.8f;

            CommonFuns.SetGameObjectAlpha(Background, fadeOutAlpha);
            if (fadeOutAlpha <= 0.1f)
            {
                // Background alpha falls at 0.8 per second, and the object is destroyed once it
                // reaches 0.1.
                Destroy(gameObject);
            }


        }

        if (spanTime > 0)
        {
            spanTime -= Time.deltaTime;

            // The items begin fading out on the same frame the background starts to fade.
            if (spanTime <= 0)
            {
                if (finish)
                {
                    UnVisible();
                }
                else
                {
                    play();
                }
            }
        }


        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                TouchDown();
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                TouchDown();
            }
        }
    }

    void TouchDown()
    {
        if (finish)
        {
            spanTime = 0;

            UnVisible();
        }
        else
        {
            spanTime = time_logoEnd;
            finish = true;

            for (int i = 0; i < Gos.Length; i++)
            {
                Gos[i].End();
            }
        }

    }

    void UnVisible()
    {
        for (int i = 0, length = Gos.Length; i < length; i++)
        {
            Gos[i].FadeOut();
        }
    }

    void play()
    {

        Gos[currentIndex].Play();

        Debug.Log("Gos[currentIndex].Play(): " + currentIndex.ToString());
    }
}

/*
 * Plays an end sequence: after a delay it fades Background in, plays each UIGoBak in Gos in turn,
 * fades Background out, then deactivates itself and reports success to SystemControl. Each item's
 * event_Logo calls logoFinish, which arms spanTime with a 1 second gap before the next item or,
 * after the last, a 6 second hold. Start subscribes to the items and Play resets all state, so
 * Play must be called for each run. A tap either jumps every item to its end state or, on the last
 * item or later, starts the fade-out.
 */
using UnityEngine;

public class EndManager : MonoBehaviour
{
    public GameObject Background;
    public UIGoBak[] Gos;

    int currentIndex;

    float time_logoInterval = 1;
    float time_logoEnd = 6;
    float spanTime;


    bool finish;

    float waitingSeconds;


    float fadeOutAlpha = 1;


    bool ShowIng = true;

    // Use this for initialization
    void Start()
    {
        for (int i = 0, length = Gos.Length; i < length; i++)
        {
            Gos[i].event_Logo += new delegate_Logo(logoFinish);
        }
    }

    public void Play(float waittime)
    {
        waitingSeconds = waittime;

        for (int i = 0, length = Gos.Length; i < length; i++)
        {
            Gos[i].Init();
        }

        finish = false;
        currentIndex = 0;
        ShowIng = true;

        fadeOutAlpha = 0;
        CommonFuns.SetGameObjectAlpha(Background, fadeOutAlpha);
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
        // Returning early means taps are ignored during the delay and during the fade-in below.
        if (waitingSeconds > 0)
        {
            waitingSeconds -= Time.deltaTime;
            return;
        }

        if (ShowIng)
        {
            // At 0.7 per second the background goes from 0 to opaque in about 1.4 seconds, and
            // then the first item starts.
            fadeOutAlpha += Time.deltaTime * 0.7f;

            if (fadeOutAlpha >= 1)
            {
                fadeOutAlpha = 1;
                ShowIng = false;

                play();

            }

            CommonFuns.SetGameObjectAlpha(Background, fadeOutAlpha);

            return;
        }

        // At 0.8 per second from 1, alpha reaches 0.1 after about 1.1 seconds.
        if (finish && spanTime <= 0)
        {
            fadeOutAlpha -= Time.deltaTime * 0.8f;

            CommonFuns.SetGameObjectAlpha(Background, fadeOutAlpha);
            if (fadeOutAlpha <= 0.1f)
            {
                gameObject.SetActiveRecursively(false);
                
                SystemControl.Instance.SetStausToSucess();
            }


        }

        if (spanTime > 0)
        {
            spanTime -= Time.deltaTime;

            if (spanTime <= 0)
            {
                if (finish)
                {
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
        // With three items, a tap while index 1 plays snaps all items and holds 6 seconds; a tap
        // during index 2 fades them out at once.
        if (finish || currentIndex >= Gos.Length - 1)
        {
            finish = true;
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


        ShowIng = false;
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
        if (currentIndex < Gos.Length)
        {
            Gos[currentIndex].Play();

            Debug.Log("Gos[currentIndex].Play();   "+currentIndex.ToString());
        }
    }
}

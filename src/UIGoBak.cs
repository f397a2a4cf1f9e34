/*
 * Animates one UI object into its resting place over SpanTime seconds, sliding in from beyond a
 * screen edge, growing from zero scale or fading from transparent, and can run the motion back
 * out. Init records the resting local position and scale once, moves the object to its start state
 * and works out the speed. Play runs the fade-in, which snaps to the resting state and raises
 * event_Logo once; FadeOut reverses toward the start state and deactivates the object; End jumps
 * to the resting state without the event. Awake calls Init, so UICamera must already be set.
 */
using UnityEngine;


public class UIGoBak : MonoBehaviour
{
    public UnityEngine.Camera UICamera;
    public UIGoOccuerType OccurType;
    public float SpanTime;
    /// <summary>
    /// -1000 on all three axes marks the resting position as not yet captured.
    /// </summary>
    Vector3 oriPos = new Vector3(-1000, -1000, -1000);
    Vector3 oriScale;
    /// <summary>
    /// Start state written at the end of Init; the slide-out cases move back toward it.
    /// </summary>
    Vector3 newPos;
    Vector3 newScale;

    public event delegate_Logo event_Logo;


    /// <summary>
    /// start gates all work in Update, and fadeout picks the direction.
    /// </summary>
    bool start;
    bool fadeout;

    #region fadein and fadeout

    float moveSpeed;


    float zoomxSpeed;
    float zoomySpeed;

    float alphaSpeed;
    float currentAlpha;

    #endregion

    void Awake()
    {
        Init();
    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!start)
        {
            return;
        }


        if (fadeout)
        {
            DoFadeOut();
        }
        else
        {
            DoFadeIn();
        }
    }

    /// <summary>
    /// Moves the reverse way of the fade-in and, instead of applying the last step, deactivates the
    /// object once it would pass the start position or scale.
    /// </summary>
    void DoFadeOut()
    {
        switch (OccurType)
        {

            case UIGoOccuerType.FromUp:

                Vector3 localpos = transform.localPosition;
                localpos.y += moveSpeed * Time.deltaTime;

                if (localpos.y >= newPos.y)
                {
                    gameObject.active = false;
                }
                else
                    transform.localPosition = localpos;

                break;

            case UIGoOccuerType.FromDown:
                localpos = transform.localPosition;
                localpos.y -= moveSpeed * Time.deltaTime;

                if (localpos.y <= newPos.y)
                {
                    gameObject.active = false;
                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.FromLeft:
                localpos = transform.localPosition;
                localpos.x -= moveSpeed * Time.deltaTime;

                if (localpos.x <= newPos.x)
                {
                    gameObject.active = false;
                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.FromRight:
                localpos = transform.localPosition;
                localpos.x += moveSpeed * Time.deltaTime;

                if (localpos.x >= newPos.x)
                {
                    gameObject.active = false;
                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.Zoom:

                Vector3 localscale = transform.localScale;
                localscale.x -= Time.deltaTime * zoomxSpeed;
                localscale.y -= Time.deltaTime * zoomySpeed;

                // Only x is checked; y shrinks at its own rate until then.
                if (localscale.x <= 0.1f)
                {
                    gameObject.active = false;
                }
                else
                    transform.localScale = localscale;
                break;

            case UIGoOccuerType.Aplha:
                // Three times the fade-in speed: with SpanTime 1, alphaSpeed is 1 and alpha drops
                // from 1 below 0.1 in about 0.3 seconds.
                currentAlpha -= alphaSpeed * Time.deltaTime*3;
                CommonFuns.SetGameObjectAlpha(gameObject, currentAlpha);
                if (currentAlpha < 0.1f)
                {
                    gameObject.active = false;
                }
                break;

        }
    }

    void DoFadeIn()
    {
        switch (OccurType)
        {

            case UIGoOccuerType.FromUp:
                Vector3 localpos = transform.localPosition;
                localpos.y -= moveSpeed * Time.deltaTime;

                // An overshoot is clamped by snapping onto oriPos, and clearing start makes the
                // event fire only once per Play.
                if (localpos.y <= oriPos.y)
                {

                    transform.localPosition = oriPos;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();

                }
                else
                    transform.localPosition = localpos;

                break;

            case UIGoOccuerType.FromDown:
                localpos = transform.localPosition;
                localpos.y += moveSpeed * Time.deltaTime;

                if (localpos.y >= oriPos.y)
                {

                    transform.localPosition = oriPos;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();

                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.FromLeft:
                localpos = transform.localPosition;
                localpos.x += moveSpeed * Time.deltaTime;

                if (localpos.x >= oriPos.x)
                {

                    transform.localPosition = oriPos;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();

                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.FromRight:
                localpos = transform.localPosition;
                localpos.x -= moveSpeed * Time.deltaTime;

                if (localpos.x <= oriPos.x)
                {

                    transform.localPosition = oriPos;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();

                }
                else
                    transform.localPosition = localpos;
                break;

            case UIGoOccuerType.Zoom:
                Vector3 localscale = transform.localScale;
                localscale.x += Time.deltaTime * zoomxSpeed;
                localscale.y += Time.deltaTime * zoomySpeed;

                // Only x is compared, and y is snapped to oriScale.y at the same moment.
                if (localscale.x >= oriScale.x)
                {

                    transform.localScale = oriScale;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();

                }
                else
                    transform.localScale = localscale;

                break;

            case UIGoOccuerType.Aplha:
                currentAlpha += alphaSpeed * Time.deltaTime;
                // The clamp lands alpha on exactly 1 before it is applied below.
                if (currentAlpha > 1)
                {
                    currentAlpha = 1;
                    start = false;

                    if (event_Logo != null)
                        event_Logo();
                }

                CommonFuns.SetGameObjectAlpha(gameObject, currentAlpha);
                break;
        }
    }

    public void Init()
    {
        

        start = false;
        fadeout = false;

        // The first call captures the resting state; later calls put the object back there before
        // recomputing the start state.
        if (oriPos.x == -1000 && oriPos.y == -1000 && oriPos.z == -1000)
        {
            oriPos = transform.localPosition;

            oriScale = transform.localScale;
        }
        else
        {
            transform.localPosition = oriPos;
            transform.localScale = oriScale;
        }

        // ScreenToWorldPoint at depth 1 gives the world corners of the screen, which bound the
        // visible area.
        Vector3 rightUpCorner = UICamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1));
        Vector3 leftDownCorner = UICamera.ScreenToWorldPoint(new Vector3(0, 0, 1));

        switch (OccurType)
        {
            case UIGoOccuerType.FromUp:
                Vector3 newpos = transform.position;
                // Starts above the top edge by the object's y scale plus 0.3. Example: resting y
                // 0, top edge 1, y scale 0.5 gives start y 1.8, and SpanTime 2 gives 0.9 units per
                // second.
                newpos.y = rightUpCorner.y + oriScale.y + 0.3f;
                // Distance divided by SpanTime makes the slide last SpanTime seconds; SpanTime
                // must be above zero.
                moveSpeed = (newpos.y - transform.position.y) / SpanTime;

                transform.position = newpos;
                break;

            case UIGoOccuerType.FromDown:
                newpos = transform.position;
                newpos.y = leftDownCorner.y - oriScale.y - 0.3f;
                moveSpeed = (transform.position.y - newpos.y) / SpanTime;
                transform.position = newpos;
                break;

            case UIGoOccuerType.FromLeft:
                newpos = transform.position;
                // Horizontal starts use half the x scale as the margin, with no extra 0.3.
                newpos.x = leftDownCorner.x - oriScale.x / 2;
                moveSpeed = (transform.position.x - newpos.x) / SpanTime;
                transform.position = newpos;
                break;

            case UIGoOccuerType.FromRight:
                newpos = transform.position;
                newpos.x = rightUpCorner.x + oriScale.x / 2;
                moveSpeed = (newpos.x - transform.position.x) / SpanTime;
                transform.position = newpos;
                break;

            case UIGoOccuerType.Zoom:
                // Starts at zero x and y scale with z kept at 1, growing by oriScale / SpanTime
                // per second.
                transform.localScale = new Vector3(0, 0, 1);
                zoomxSpeed = oriScale.x / SpanTime;
                zoomySpeed = oriScale.y / SpanTime;
                break;

            case UIGoOccuerType.Aplha:

                CommonFuns.SetGameObjectAlpha(gameObject, 0);
                currentAlpha = 0;
                // Alpha rises from 0 to 1 over SpanTime seconds.
                alphaSpeed = 1.0f / SpanTime;
                break;

                

        }

        // Taken after the switch, so these hold the start state that the fade-out returns to.
        newPos = transform.localPosition;
        newScale = transform.localScale;
    }

    public void InitPos()
    {
        
    }

    public void Play()
    {
        start = true;
        fadeout = false;
    }

    /// <summary>
    /// Stops motion and shows the resting state without raising event_Logo; for Aplha only alpha is
    /// set to 1.
    /// </summary>
    public void End()
    {
        start = false;
        if (OccurType == UIGoOccuerType.Aplha)
        {
            CommonFuns.SetGameObjectAlpha(gameObject, 1);
        }
        else
        {
            transform.localPosition = oriPos;
            transform.localScale = oriScale;
        }
    }

    /// <summary>
    /// Continues from wherever the object is now, mid-animation included.
    /// </summary>
    public void FadeOut()
    {
        start = true;
        fadeout = true;
    }
}

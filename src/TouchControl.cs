/*
 * Turns a single touch, or the left mouse button when no touch is present, into down, move, up and
 * double-tap events, reached through the static Instance set in Awake. Each release goes through
 * touchUp, which decides between an ordinary up and a double tap.
 */
using UnityEngine;


public class TouchControl : MonoBehaviour
{
    public static TouchControl Instance;
    /// <summary>
    /// Window in seconds after an ordinary release during which the next release counts as a double
    /// tap.
    /// </summary>
    private const float doubleClickCheck = 0.4f;

    public event delegate_TouchEvent event_TouchDown;
    public event delegate_TouchEvent event_TouchUp;
    public event delegate_TouchEvent event_TouchMove;
    public event delegate_TouchEvent event_DoubleTouch;

	bool mousePressed;
    private float time;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
	
    }

    void Update()
    {
        if (time > 0)
            time -= Time.deltaTime;

        if (Input.touchCount > 0)
        {
            // Two or more simultaneous touches raise no event at all.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        touchDown(touch.position);
                        break;

                    case TouchPhase.Moved:
                        touchMove(touch.position);
                        break;

                    // A cancelled touch is reported as a release.
                    case TouchPhase.Ended:
                            touchUp(touch.position);
                        break;
                    case TouchPhase.Canceled:
                        touchUp(touch.position);
                        break;
                }
            }
            else
            {
               
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                touchDown(Input.mousePosition);
                // A press released within the same frame is a release too.
                mousePressed = !Input.GetMouseButtonUp(0);
                if (!mousePressed)
                    touchUp(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                touchUp(Input.mousePosition);
                mousePressed = false;
            }
            else if (mousePressed)
            {
                // While the button is held, a move event fires every frame even if the pointer has
                // not moved.
                touchMove(Input.mousePosition);
            }
        }
    }

    void touchDown(Vector2 position)
    {
        if (event_TouchDown != null)
            event_TouchDown(position);
    }

    void touchMove(Vector2 position)
    {
        if (event_TouchMove != null)
            event_TouchMove(position);
    }

    /// <summary>
    /// A release within 0.4 seconds of an ordinary release becomes a double tap and clears the
    /// timer, so releases at 0, 0.3 and 0.5 seconds fire up, double, up. Down events fire for every
    /// press regardless.
    /// </summary>
    void touchUp(Vector2 position)
    {
        if (time > 0)
        {
            doubleTouch(position);
            time = 0;
        }
        else
        {
            if (event_TouchUp != null)
                event_TouchUp(position);
            time = doubleClickCheck;
        }
    }

    void doubleTouch(Vector2 position)
    {
        if (event_DoubleTouch != null)
            event_DoubleTouch(position);
    }
}

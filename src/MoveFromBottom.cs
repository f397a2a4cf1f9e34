/*
 * Slides a panel up into view and back down. Show activates the object, puts it at (InitX, InitY),
 * and Update raises it to InitAimY. Hide lowers it back to InitY and then deactivates it and its
 * children.
 */
using System;
using UnityEngine;

public class MoveFromBottom : MonoBehaviour
{
    public float InitX;
    public float InitY;
    public float InitAimY;

    public float TimeSpan;

    Vector3 localPos;

    float speed;

    bool start = false;
    bool show = false;
    bool hide = false;
	// Use this for initialization
	void Start () {
        localPos = transform.localPosition;
        // Covers the distance in TimeSpan seconds; for example, InitY -2, InitAimY 0 and TimeSpan
        // 0.5 give 4 units per second. The same speed is used for hiding.
        speed = (InitAimY-InitY) / TimeSpan;
	}
	
	// Update is called once per frame
	void Update () {
	    if (start)
	    {
	        // show takes precedence over hide when both are set.
	        if (show)
	        {
                localPos.y += Time.deltaTime * speed;
                if (localPos.y >= InitAimY)
                {
                    localPos.y = InitAimY;
                    show = false;
                    start = false;
                }
                transform.localPosition = localPos;
	        }
            else if (hide)
	        {
                localPos.y -= Time.deltaTime * speed;
                if (localPos.y <= InitY)
                {
                    localPos.y = InitY;
                    show = false;
                    hide = false;
                    gameObject.SetActiveRecursively(false);
                }
                transform.localPosition = localPos;
	        }
	    }
	}
    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        localPos = transform.localPosition;
        localPos.x = InitX;
        localPos.y = InitY;
        transform.localPosition = localPos;
        start = true;
        show = true;
    }
    public void Hide()
    {
        start = true;
        hide = true;
    }
}

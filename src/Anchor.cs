/*
 * Pins a GameObject to one of nine points of the camera's visible area. Start turns the screen
 * corners into world coordinates at the object's depth and stores them as minX, maxX, minY and
 * maxY, then calls DoMove once. DoMove and DoMoveWithBorder combine those stored bounds with
 * CurrentAnchor to write a new world position. Reset repeats DoMove using the component's own
 * fields. The bounds are only filled in Start, so the move methods and Reset need Start to have
 * run first, and they keep using the bounds taken then.
 */
using UnityEngine;




public class Anchor : MonoBehaviour {
    public bool BorderAnchor = false;
	public bool AnchorWhenWake = false;
    public Camera MainCamera;
    public float OffsetX = 0;
    public float OffsetY = 0;
    /// <summary>
    /// Chooses the anchor point. None, or any value not handled in DoMove, keeps the current x and
    /// y, so only the top override can still move the object.
    /// </summary>
    public AnchorState CurrentAnchor = AnchorState.None;

    AnchorState PreviousAnchor = AnchorState.None;

    Transform trans;
    /// <summary>
    /// When set, the computed y is replaced by topGameObject's world y, so topGameObject must be
    /// assigned whenever this is true.
    /// </summary>
    public bool top = false;
    public GameObject topGameObject = null;
    /// <summary>
    /// Multiplies localScale to give the object's size in world units; with 1 the local scale is
    /// taken as the world size.
    /// </summary>
    public float ParentScale = 1.0f;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        PreviousAnchor = AnchorState.None;
        trans = transform;

        // The screen-space z is the object's depth from the camera. Reusing it for both corners
        // gives the visible rectangle on the object's own plane, which matters for a perspective
        // camera, where that rectangle grows with depth.
        Vector3 worldPos = MainCamera.WorldToScreenPoint(trans.position);
        Vector3 topRight = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, worldPos.z));
        Vector3 bottomLeft = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, worldPos.z));
        minX = bottomLeft.x;
        maxX = topRight.x;
        minY = bottomLeft.y;
        maxY = topRight.y;

        PreviousAnchor = CurrentAnchor;

        DoMove(MainCamera, trans,OffsetX,OffsetY, ParentScale);
    }
    private float minX = 0;
    private float maxX = 0;
    private float minY = 0;
    private float maxY = 0;
    public void DoMove(Camera mainCamera, Transform trans,float offsetx,float offsety,float parentScale)
    {
        // Only x and y are overwritten per anchor; z is kept from the cached transform.
        Vector3 pos = this.trans.position;
        if(CurrentAnchor == AnchorState.LeftBottom)
        {
            // Half the scaled size is added so the object's edge, not its center, meets the screen
            // edge. With minX -5, localScale.x 2 and parentScale 1, x becomes -4 and the left edge
            // sits on -5.
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.LeftTop)
        {
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.MiddleBottom)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.MiddleTop)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.RightBottom)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.RightTop)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety;
        }
        else if(CurrentAnchor == AnchorState.LeftCenter)
        {
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = (minY + maxY) / 2 + offsety;
        }
        else if(CurrentAnchor == AnchorState.MiddleCenter)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            pos.y = (minY + maxY) / 2 + offsety;
        }
        else if(CurrentAnchor == AnchorState.RightCenter)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx;
            pos.y = (minY + maxY) / 2 + offsety;
        }
        if(top)
        {
            pos.y = topGameObject.transform.position.y;
        }
        trans.position = pos;
    }
    public void DoMoveWithBorder(Camera mainCamera, Transform trans, float offsetx, float offsety, float parentScale)
    {
        // Half of this object's scaled size is added on top of the inset taken from trans, pushing
        // the object further inward. With the numbers above, x becomes -3 when trans is this
        // object.
        Vector3 w = gameObject.transform.localScale * ParentScale;
        Vector3 pos = this.trans.position;
        if (CurrentAnchor == AnchorState.LeftBottom)
        {
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx + w.x / 2;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety + w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.LeftTop)
        {
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx + w.x / 2;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety - w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.MiddleBottom)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety + w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.MiddleTop)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety - w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.RightBottom)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx - w.x / 2;
            pos.y = minY + trans.localScale.y / 2 * parentScale + offsety + w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.RightTop)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx - w.x / 2;
            pos.y = maxY - trans.localScale.y / 2 * parentScale + offsety - w.y / 2;
        }
        else if (CurrentAnchor == AnchorState.LeftCenter)
        {
            pos.x = minX + trans.localScale.x / 2 * parentScale + offsetx + w.x / 2;
            pos.y = (minY + maxY) / 2 + offsety;
        }
        else if (CurrentAnchor == AnchorState.MiddleCenter)
        {
            pos.x = (minX + maxX) / 2 + offsetx;
            // Center anchors take no inset on either axis, so the border has no effect here.
            pos.y = (minY + maxY) / 2 + offsety;
        }
        else if (CurrentAnchor == AnchorState.RightCenter)
        {
            pos.x = maxX - trans.localScale.x / 2 * parentScale + offsetx - w.x / 2;
            pos.y = (minY + maxY) / 2 + offsety;
        }
        if (top)
        {
            pos.y = topGameObject.transform.position.y;
        }
        trans.position = pos;
    }
    public void Reset()
    {
        // Uses the bounds stored in Start, so a camera move or screen resize since then is not
        // reflected.
        DoMove(MainCamera, trans, OffsetX, OffsetY, ParentScale);
        PreviousAnchor = CurrentAnchor;
    }
}

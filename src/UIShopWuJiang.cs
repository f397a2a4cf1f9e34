/*
 * Shows one WuJiang in a shop slot: Init moves the WuJiang's object onto the slot's placeholder,
 * and Reset shows it as locked, bought or for sale. The static CurrentSelectUIShopWuJiang is the
 * one selected slot, and selecting another slot moves the border and pushes that WuJiang into the
 * shop's detail panel. A click first raises event_WuJiangItemClick, then selects.
 */
using UnityEngine;

public class UIShopWuJiang : MonoBehaviour 
{
	public WuJiang wuJiang;
	public NumberShow numberShow;
    public GameObject go_WuJiangBuyed;
    public GameObject go_WuJiangWenHao;
    public GameObject go_WuJiangPosSize;
    public GameObject go_WuJiangBorder;
    public UIButtonAdditionalInfo AdditionInfo;

    private UIStateToggleBtn borderButton;
    public UIListItemContainer Container;

    public static UIShopWuJiang CurrentSelectUIShopWuJiang;

    public event delegate_WuJiangItemClick event_WuJiangItemClick;

    // Use this for initialization
    void Start()
    {
        // Removing before adding leaves exactly one subscription.
        AdditionInfo.event_UIButtonClick -= new delegate_UIButtonClick(HandleAdditionInfohandleevent_UIButtonClick);
        AdditionInfo.event_UIButtonClick += new delegate_UIButtonClick(HandleAdditionInfohandleevent_UIButtonClick);
        // Destroys the first MeshRenderer on the button object so its own mesh is not drawn.
        this.DeleteActionButtonRender();
    }

    void HandleAdditionInfohandleevent_UIButtonClick(MyTag tag)
    {
        if (event_WuJiangItemClick != null)
        {
            // Listeners run before Select, so they still see the previously selected slot in
            // CurrentSelectUIShopWuJiang.
            this.event_WuJiangItemClick(this);
        }
        Select();
    }

    void DeleteActionButtonRender()
    {
        MeshRenderer[] renderers = this.AdditionInfo.gameObject.GetComponents<MeshRenderer>();
        if (renderers != null && renderers.Length > 0)
        {
            Destroy(renderers[0]);
        }
    }
    
    // Update is called once per frame
	void Update () {
	
	}
	public void Init(WuJiang wj)
	{
		this.wuJiang = wj;
        // The placeholder's position goes onto the WuJiang's transform, while its scale goes onto
        // the UI icon.
        wuJiang.transform.parent = go_WuJiangPosSize.transform.parent;
        wuJiang.Init_UIIcon.transform.localScale = go_WuJiangPosSize.transform.localScale;
        wuJiang.transform.localPosition = go_WuJiangPosSize.transform.localPosition;

        Reset();
	}
    /// <summary>
    /// Locked: icon and go_WuJiangBuyed hidden, go_WuJiangWenHao shown. Unlocked and bought: icon
    /// and go_WuJiangBuyed shown, price removed. Unlocked and not bought: icon and price shown,
    /// both markers hidden.
    /// </summary>
    public void Reset()
    {
        if (CurrentSelectUIShopWuJiang == this)
        {
            Select();
            // Select skips ItemChange for the current slot, so it is called here to redisplay it.
            UIShop.Instance.ItemChange(ShopItemType.WuJiang, this.gameObject);
        }
        else
        {
            UnSelect();
        }
        if (wuJiang.Init_IsLock)
        {
            Invisible(wuJiang.Init_UIIcon);
            Invisible(go_WuJiangBuyed);
            Visible(go_WuJiangWenHao);
        }
        else
        {
            if (wuJiang.Init_IsBuyed)
            {
                Visible(wuJiang.Init_UIIcon);
                Visible(go_WuJiangBuyed);
                Invisible(go_WuJiangWenHao);
                numberShow.Dispose();
                // Container is null while Init runs from the row, because the row assigns it only
                // after Init returns.
                if (this.Container != null)
                {
                    this.Container.ScanChildren();
                }
            }
            else
            {
                Visible(wuJiang.Init_UIIcon);
                Invisible(go_WuJiangBuyed);
                Invisible(go_WuJiangWenHao);
                numberShow.DrawNumbers_DefaultPos(wuJiang.Init_Price);
            }
        }
    }
    /// <summary>
    /// Deactivates the object and disables its first MeshRenderer; Visible reverses both.
    /// </summary>
    void Invisible(GameObject go)
    {
        go.active = false;
        MeshRenderer[] renders = go.GetComponents<MeshRenderer>();
        if (renders != null && renders.Length > 0)
        {
            renders[0].enabled = false;
        }
    }
    void Visible(GameObject go)
    {

        go.active = true;
        MeshRenderer[] renders = go.GetComponents<MeshRenderer>();
        if (renders != null && renders.Length > 0)
        {
            renders[0].enabled = true;
        }
    }


    private UIStateToggleBtn GetBorderBtn()
    {
        // Looked up once from go_WuJiangBorder and cached.
        if (this.borderButton == null)
        {
            this.borderButton = go_WuJiangBorder.GetComponent<UIStateToggleBtn>();
        }
        return borderButton;

    }
    public void Select()
    {
        if (CurrentSelectUIShopWuJiang != null)
        {
            CurrentSelectUIShopWuJiang.UnSelect();
        }
        UIStateToggleBtn button = GetBorderBtn();
        button.SetToggleState("Select");

        
        // The detail panel is refreshed only when the selection changes.
        if (CurrentSelectUIShopWuJiang != this)
        {
            UIShop.Instance.ItemChange(ShopItemType.WuJiang, this.gameObject);
        }

        CurrentSelectUIShopWuJiang = this;

    }

    public void UnSelect()
    {
        UIStateToggleBtn button = GetBorderBtn();
        button.SetToggleState("UnSelect");
    }
}

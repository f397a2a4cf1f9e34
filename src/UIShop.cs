/*
 * Runs the shop screen as one shared instance that three tabs switch between. Start builds the
 * WuJiang list in rows of three from WuJiangManager, hooks the list's visibility event and the
 * three navigation buttons, then opens the tab stored in CurrentTagpage. SetPage swaps the active
 * page and buttons and asks that page's current selection to refresh, which calls back into
 * ItemChange to fill the shared detail panel. Reset refreshes the coin display, picks a default
 * WuJiang selection and replays the zoom-in animation, whose end rescrolls the lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class UIShop : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; UIShopDaoJu and UIShopWuJiang call Instance.ItemChange, so this object
    /// must have woken before their selection code runs.
    /// </summary>
    public static UIShop Instance;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }

	void Start () {
        // Rows must be filled before Reset runs, because Reset reads Rows[0].
        CreateWuJiangItems();

        UIWuJiangList.ItemVisibleChanged += new delegate_ItemVisibleChange(HandleUIWuJiangListItemVisibleChanged);

        // All three navigation buttons share one handler, which tells them apart by the tag
        // string.
        Navi_DaoJu.event_UIButtonClick += new delegate_UIButtonClick(HandleInfoevent_UIButtonClick);
        Navi_JingBi.event_UIButtonClick += new delegate_UIButtonClick(HandleInfoevent_UIButtonClick);
        Navi_WuJiang.event_UIButtonClick += new delegate_UIButtonClick(HandleInfoevent_UIButtonClick);
	
        // SetPage never writes CurrentTagpage, so this call and Reset always open the tab set on
        // the component, not the last tab clicked.
        SetPage(CurrentTagpage);
        Debug.Log("UIShop Start");
    }
    private void HandleInfoevent_UIButtonClick(MyTag tag)
    {
        string sTag = tag.Tag_String;
        // Tags other than the three shown are ignored.
        switch (sTag)
        {
            case "ShopDaoJuClick":
                this.SetPage(UIShopTabpage.DaoJu);
                break;
            case "ShopJingBiClick":
                this.SetPage(UIShopTabpage.JingBi);
                break;
            case "ShopWuJiangClick":
                this.SetPage(UIShopTabpage.WuJiang);
                break;
        }
    }
    public UIScrollList UIWuJiangList;
    public UIButtonAdditionalInfo Navi_DaoJu;
    public UIButtonAdditionalInfo Navi_JingBi;
    public UIButtonAdditionalInfo Navi_WuJiang;
    public List<UIShopBuyGold> BuyGoldItems;

    public GameObject Page_WuJiang;
    public GameObject Page_DaoJu;
    public GameObject Page_JingBi;
    public UIButton btnRecurit;
    public UIButton btnGet;

    public UIShopTabpage CurrentTagpage;
    public UIShopItemDetail ShopItemDetail;
    public UIShopJingBiMerchant ShopJingBiMerchant;
    public UIShopWuJiang CurrentUIShopWuJiang;

    /// <summary>
    /// Each branch marks one navigation toggle as selected and the other two as unselected,
    /// activates only its own page, and shows btnGet for the DaoJu and JingBi tabs or btnRecurit
    /// for the WuJiang tab.
    /// </summary>
    public void SetPage(UIShopTabpage pageType)
    {
        switch (pageType)
        {
            case UIShopTabpage.DaoJu:
                SetNavSelect(Navi_DaoJu);
                SetNavUnSelect(Navi_JingBi);
                SetNavUnSelect(Navi_WuJiang);

                Page_DaoJu.SetActiveRecursively(true);
                Page_JingBi.SetActiveRecursively(false);
                Page_WuJiang.SetActiveRecursively(false);
                // Resetting the current item reselects it, which pushes it back into the detail
                // panel through ItemChange.
                if (UIShopDaoJu.CurrentDaoJu != null)
                {
                    UIShopDaoJu.CurrentDaoJu.Reset();
                }
                btnGet.gameObject.active = true;
                btnRecurit.gameObject.active = false;
                break;
            case UIShopTabpage.JingBi:
                SetNavUnSelect(Navi_DaoJu);
                SetNavSelect(Navi_JingBi);
                SetNavUnSelect(Navi_WuJiang);

                Page_DaoJu.SetActiveRecursively(false);
                Page_JingBi.SetActiveRecursively(true);
                Page_WuJiang.SetActiveRecursively(false);
                btnGet.gameObject.active = true;
                btnRecurit.gameObject.active = false;

                // Reset on each option restores its border from its own Init_Select flag.
                for (int i = 0; i < BuyGoldItems.Count; i++)
                {
                    BuyGoldItems[i].Reset();
                }
                // go may be null here because the JingBi branch of ItemChange reads only
                // ShopJingBiMerchant; if the last call was also (JingBi, null), the call returns
                // early and the panel keeps its content.
                this.ItemChange(ShopItemType.JingBi, null);
                break;
            case UIShopTabpage.WuJiang:
                SetNavUnSelect(Navi_DaoJu);
                SetNavUnSelect(Navi_JingBi);
                SetNavSelect(Navi_WuJiang);


                Page_DaoJu.SetActiveRecursively(false);
                Page_JingBi.SetActiveRecursively(false);
                Page_WuJiang.SetActiveRecursively(true);

                if (UIShopWuJiang.CurrentSelectUIShopWuJiang != null)
                {
                    UIShopWuJiang.CurrentSelectUIShopWuJiang.Reset();
                }
                btnGet.gameObject.active = false;
                btnRecurit.gameObject.active = true;
                break;
        }
    }
    void SetNavSelect(UIButtonAdditionalInfo info)
    {
        // The button's tagged object must carry a UIStateToggleBtn with states named "Select" and
        // "UnSelect".
        UIStateToggleBtn toggleBtn = info.myTag.Tag_GameObject.GetComponent<UIStateToggleBtn>();
        toggleBtn.SetToggleState("Select");
    }
    void SetNavUnSelect( UIButtonAdditionalInfo info)
    {
        UIStateToggleBtn toggleBtn = info.myTag.Tag_GameObject.GetComponent<UIStateToggleBtn>();
        toggleBtn.SetToggleState("UnSelect");
    }

    /// <summary>
    /// Called by the scroll list when an item's visibility changes; only active containers have
    /// their row reset, which redraws its up to three slots.
    /// </summary>
    void HandleUIWuJiangListItemVisibleChanged(IUIListObject item)
    {

        UIListItemContainer listitem = (UIListItemContainer)item;
        if (listitem.gameObject.active)
        {
            UIShopWuJiangRow container = listitem.gameObject.GetComponent<UIShopWuJiangRow>();
            container.Rest();
        }

    }

    /// <summary>
    /// Holds rows in creation order, so Rows[k].RowIndex is k.
    /// </summary>
    private List<UIShopWuJiangRow> Rows = new List<UIShopWuJiangRow>();
    private void CreateWuJiangItems()
    {
        WuJiangManager wjManager = WuJiangManager.Instance;
        List<WuJiang> wujiangs = wjManager.GetAllWuJiangs();
        // Steps by three; with 7 WuJiangs i takes 0, 3 and 6, giving rows 0, 1 and 2, and the last
        // row gets wj1 only, with wj2 and wj3 left null.
        for (int i = 0, len = wujiangs.Count; i < len; i += 3)
        {
            WuJiang wj1 = wujiangs[i];
            WuJiang wj2 = null;
            if (i + 1 < len)
            {
                wj2 = wujiangs[i + 1];
            }
            WuJiang wj3 = null;
            if ((i + 2) < len)
            {
                wj3 = wujiangs[i + 2];
            }
            UIShopWuJiangRow shopWujiang = CreateWuJiangRow(wj1, wj2, wj3);
            shopWujiang.RowIndex = i / 3;
            Rows.Add(shopWujiang);
        }
        UIWuJiangList.Invalid(0);
    }
    /// <summary>
    /// Rows must hold at least one row, since the first slot of Rows[0] becomes the selection when
    /// none exists yet.
    /// </summary>
    public void Reset()
    {
        this.ResetTotalGold();
        if (UIShopWuJiang.CurrentSelectUIShopWuJiang == null)
        {
            UIShopWuJiang.CurrentSelectUIShopWuJiang = Rows[0].GetFirstWuJiang();
        }
        SetPage(CurrentTagpage);
        UIWuJiangList.Invalid(0);
        
        ShopItemDetail.Reset();
        ZoomAnimFromZero zoomAnim = this.GetComponent<ZoomAnimFromZero>();

        // Removing before adding keeps exactly one zoomEnd subscription no matter how often Reset
        // runs.
        zoomAnim.event_ZoomAnimEnd -= this.zoomEnd;
        zoomAnim.event_ZoomAnimEnd += this.zoomEnd;

        zoomAnim.Init(0.3f);
        zoomAnim.Play();
    }

    void zoomEnd()
    {
        // After the zoom finishes, the WuJiang list goes to AppConfig.ScorllListStartPos and the
        // detail text list is reset again.
        UIWuJiangList.Invalid(AppConfig.ScorllListStartPos);
        ShopItemDetail.Reset();
    }
    public NumberShow totalGoldNumberShow;
    public void ResetTotalGold()
    {
        int totalGold = SystemControl.Instance.GetCurrentCoinCount();
        totalGoldNumberShow.DrawNumbers_DefaultPos(totalGold);
    }
    private UIShopWuJiangRow CreateWuJiangRow(WuJiang wj1,WuJiang wj2,WuJiang wj3)
    {
        // The object from SystemControl must carry both UIShopWuJiangRow and UIListItemContainer;
        // the row is filled before its container is added to the list.
        GameObject go = SystemControl.Instance.GetGO_ShopWuJiangRow();
        UIShopWuJiangRow shopWujiangItem = go.GetComponent<UIShopWuJiangRow>();
        shopWujiangItem.Init(wj1, wj2, wj3);
        UIListItemContainer item = go.GetComponent<UIListItemContainer>();
        UIWuJiangList.AddItem(item);

        return shopWujiangItem;
    }
    private GameObject previousGo;
    /// <summary>
    /// Nullable so the first call never matches, since null never equals an enum value.
    /// </summary>
    private ShopItemType? previousShopItemtype;
    /// <summary>
    /// Shows the item given by type and object in ShopItemDetail and skips the work when the same
    /// pair was shown last; for a WuJiang it also records the slot as CurrentUIShopWuJiang.
    /// </summary>
    public void ItemChange(ShopItemType itemtype, GameObject go)
    {
        if (itemtype == this.previousShopItemtype && previousGo == go)
        {
            return;
        }
        this.previousShopItemtype = itemtype;
        this.previousGo = go;
		switch (itemtype) {
		case ShopItemType.WuJiang:
               
			UIShopWuJiang wuJiang = go.GetComponent<UIShopWuJiang> ();
			this.CurrentUIShopWuJiang = wuJiang;
                // A locked WuJiang shows fixed placeholder text with no icon and no WuJiang, so
                // the panel adds no skill lines.
                if (wuJiang.wuJiang.Init_IsLock)
                {
                    ShopItemDetail.Init(null, null, "神秘武将", "？？？？？？？？", null);
                }
			else {

                        // The icon is a fresh copy because ShopItemDetail reparents it and later
                        // destroys it in Clear, which leaves the source object untouched.
                        GameObject icon = (GameObject)Instantiate(wuJiang.wuJiang.Init_UIIcon);
						ShopItemDetail.Init (
							icon,
							null,
							wuJiang.wuJiang.Init_WuJiangName,
							wuJiang.wuJiang.Init_Description,
							wuJiang.wuJiang);
				}
				break;
		case ShopItemType.DaoJu:
				UIShopDaoJu daoju = go.GetComponent<UIShopDaoJu> ();
				GameObject daojuIcon = (GameObject)Instantiate(daoju.SkillImage);

                    ShopItemDetail.Init(daojuIcon, null, daoju.Init_Title, daoju.Init_Introduce, null);
				break;
		case ShopItemType.JingBi:
				GameObject jingbiIconTmp = (GameObject)Instantiate(ShopJingBiMerchant.Init_Icon);
				ShopItemDetail.Init (
					jingbiIconTmp,
					null,
					this.ShopJingBiMerchant.Init_Title,
					this.ShopJingBiMerchant.Init_Introduce,
					null);
				break;
		}

        
	}

    /// <summary>
    /// Clears Init_IsLock on the first slot whose WuJiang has the given ID; slots hold their own
    /// copies, so only the shop's copy changes, and the icon updates the next time that slot's
    /// Reset runs.
    /// </summary>
    public void Unlock(WuJiang wj)
    {
        for (int i = 0; i < Rows.Count; i++)
        {
            UIShopWuJiangRow row = Rows[i];
            WuJiang ele = row.GetWuJiang(wj.ID);
            if (ele != null)
            {
                ele.Init_IsLock = false;
                break;
            }
        }
    }
}

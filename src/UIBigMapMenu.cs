/*
 * Builds and manages the general selection menu: a scroll list of rows with three general slots
 * each, and a separate list of battle slots. Start creates both lists from WuJiangManager and
 * shows a general's detail. Slot clicks arrive through BigMapWuJiangClick, which updates
 * WuJiangManager, moves the general between lists, compacts the battle slots and raises
 * event_WuJiangItemClick. ListRows and ListChuZhengs keep the slot objects in display order, and
 * the free-slot lookups scan them in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event data for a slot click: the clicked slot and the direction of the move.
/// </summary>
public class Args_WuJiangItemSelectChange : EventArgs
{
    public UIBigMapWuJiang wujiang;
    public WuJiangItemClickAction action;

    //是否取消
    public bool Cancel;
}

#region UIBigMapMenu

public class UIBigMapMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; slot click handlers and OAControl reach the menu through it.
    /// </summary>
    public static UIBigMapMenu Instance;

    public UIScrollList WuJiangList;
    public UIScrollList WuJiangList_ChuZheng;

    public UIShopItemDetail WuJiangDetail;

    private List<UIBigMapWuJiangRow> ListRows = new List<UIBigMapWuJiangRow>();
    private List<UIBigMapWuJiang> ListChuZhengs = new List<UIBigMapWuJiang>();

    //武将按钮修改事件....
    public event delegate_WuJiangItemSelectChange event_WuJiangItemClick;

    public event delegate_UICastleSelectChange event_UICastleSelectChange;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Init();

        CreateWuJiangItems();
        CreateChuZhengWuJiangs();

        // Shows the first battle general's detail; if that slot is empty it falls back to the
        // first reserve slot, and shows none when that is empty too.
        if (this.ListChuZhengs.Count > 0)
        {
            if (this.ListChuZhengs[0].wuJiang != null)
            {
                this.SetWuJiangDetail(ListChuZhengs[0].wuJiang.ID);
            }
            else if (ListRows.Count > 0 && ListRows[0].GetFirstWuJiang().wuJiang != null)
            {
                this.SetWuJiangDetail(ListRows[0].GetFirstWuJiang().wuJiang.ID);
            }
        }
    }

    public void Init()
    {

    }

    public void Clear()
    {
    }

    /// <summary>
    /// Lays out the bought generals three per row. It then appends empty rows until there are
    /// enough rows for every general WuJiangManager holds, so later additions find free slots.
    /// Example: 2 bought out of 7 gives one filled row (RowIndex 0); since 7/3 rounds up to 3, two
    /// empty rows follow with RowIndex 1 and 2.
    /// </summary>
    private void CreateWuJiangItems()
    {
        if (this.WuJiangList == null) return;
        WuJiangManager manager = WuJiangManager.Instance;

        //列表武将操作
        List<WuJiang> wujiangs = manager.GetCurrentBuyedWuJiangs();
        int totalCount = wujiangs.Count;
        int i = 0;
        int totalRowCount = 0;
        for (; i < totalCount; i= i+3)
        {
            totalRowCount++;
            WuJiang w1 = wujiangs[i];
            WuJiang w2 = null;
            if (i + 1 < totalCount) w2 = wujiangs[i+1];
            WuJiang w3 = null;
            if (i + 2 < totalCount) w3 = wujiangs[i + 2];
            UIBigMapWuJiangRow row = this.CreateWuJiangRow(w1, w2, w3);
            row.RowIndex = i / 3;
            this.ListRows.Add(row);
        }

        //对余下的武将进行处理....
        int wujiangcountNotInRow = WuJiangManager.Instance.wuJiangs.Count / 3;
        if (WuJiangManager.Instance.wuJiangs.Count % 3 != 0)
            wujiangcountNotInRow++;

        // When the bought rows already cover that number, lastCount is zero or negative and no
        // padding rows are added.
        int lastCount = wujiangcountNotInRow - totalRowCount;
        for (int ii = 0; ii < lastCount; ii++)
        {
            UIBigMapWuJiangRow w = this.CreateWuJiangRow(null, null, null);
            w.RowIndex = totalRowCount;
            totalRowCount++;
            ListRows.Add(w);
        }

        WuJiangList.Invalid(0f);
    }

    /// <summary>
    /// Takes a row object from SystemControl, fills its three slots and appends its
    /// UIListItemContainer to WuJiangList.
    /// </summary>
    private UIBigMapWuJiangRow CreateWuJiangRow(WuJiang wj1, WuJiang wj2, WuJiang wj3)
    {
        GameObject go = SystemControl.Instance.GetGO_BigMapWuJiangRow();
        UIBigMapWuJiangRow itemRow = go.GetComponent<UIBigMapWuJiangRow>();
        itemRow.Init(wj1, wj2, wj3);

        UIListItemContainer uiContainer = go.GetComponent<UIListItemContainer>();
        this.WuJiangList.AddItem(uiContainer);
        return itemRow;
    }

    /// <summary>
    /// Creates MaxChuZhengWuJiangCount battle slots. The first ones are filled from the current
    /// battle list, and the rest are initialized empty with -1.
    /// </summary>
    private void CreateChuZhengWuJiangs()
    {
        if (this.WuJiangList_ChuZheng == null) return;

        //武将出征列表.
        List<WuJiang> chuZhengWuJiangs = WuJiangManager.Instance.GetCurrentChuZhengWuJiang();
        int count = AppConfig.MaxChuZhengWuJiangCount;
        for (int i = 0; i < count; i++)
        {
            WuJiang wj = null;
            if (i < chuZhengWuJiangs.Count)
            {
                wj = chuZhengWuJiangs[i];
            }

            GameObject go = SystemControl.Instance.GetGO_BigMapWuJiangChuZheng();
            UIBigMapWuJiang bigMapWJ = go.GetComponent<UIBigMapWuJiang>();
            bigMapWJ.isChuZhengList = true;
            if (wj == null)
            {
                bigMapWJ.Init(-1);
            }
            else
            {
                bigMapWJ.Init(wj.ID);
            }
            this.ListChuZhengs.Add(bigMapWJ);

            //添加到Scrolllist中。
            GameObject goContainer =
                new GameObject();
            goContainer.AddComponent(typeof(UIListItemContainer));
            go.transform.parent = goContainer.transform;
            bigMapWJ.BelongedContainer = goContainer.GetComponent<UIListItemContainer>();
            this.WuJiangList_ChuZheng.AddItem(goContainer);
        }
    }

    /// <summary>
    /// Gives the first N battle slots the 出征 tip and the rest 准备, where N is the selected castle's
    /// map limit. That limit comes from the castle's InitMap when present, otherwise from the
    /// Opt_Map looked up by castle ID. Example: a limit of 2 with 4 slots marks slots 0–1 one way
    /// and slots 2–3 the other. ListChuZhengs must already hold MaxChuZhengWuJiangCount slots.
    /// </summary>
    public void ResetChuZhengTips()
    {
        int MaxWuJiangCount = AppConfig.MaxChuZhengWuJiangCount;
        Map map = UIMapCastle.SelectCastle.InitMap;
        int ableWuJiangCount = 0;
        if (map != null)
        {
            ableWuJiangCount = map.Init_MaxWuJiangCount;
        }
        else
        {
            Opt_Map optmap = MapManager.GetInstance().GetOpt_Map(UIMapCastle.SelectCastle.ID);
            ableWuJiangCount = optmap.Init_MaxWuJiangCount;
        }

        for (int i = 0; i < MaxWuJiangCount; i++)
        {
            UIBigMapWuJiang bigMapWJ = ListChuZhengs[i];

            if (i < ableWuJiangCount)
            {
                bigMapWJ.SetTip("出征", UIBigMapWuJiang.color_ChuZheng);
            }
            else
            {
                bigMapWJ.SetTip("准备", UIBigMapWuJiang.color_ZhunBei);
            }
        }
    }

    public void AddToChuZheng(WuJiang wj)
    {

    }

    public void BackToBeiYong(WuJiang wj)
    {

    }


    /// <summary>
    /// Handles a click on a filled slot; clicks on empty slots are ignored.
    /// </summary>
    public void BigMapWuJiangClick(UIBigMapWuJiang bigmapwj)
    {
        if (bigmapwj == null || bigmapwj.wuJiang == null)
            return;
        WuJiang wj = bigmapwj.wuJiang;
        if (wj == null)
            return;

        WuJiangManager wuJiangManager = WuJiangManager.Instance;
        bool isChuZheng = bigmapwj.isChuZhengList;
        // A battle slot: the general is removed from the manager's battle list and the slot is
        // emptied. The remaining battle slots are then compacted before listeners are told.
        if (isChuZheng)
        {
            //点击于出征区。
            //移除当前出征。移动到准备区。
            wuJiangManager.RemoveWuJiangFromChuZhengList(bigmapwj.wuJiang.ID);
            bigmapwj.Init(-1);
            this.ResetChuZhengList();

            Args_WuJiangItemSelectChange args = null;
            if (event_WuJiangItemClick != null)
            {
                args = new Args_WuJiangItemSelectChange();
                args.action = WuJiangItemClickAction.FromChuZhengListToMainList;
                args.wujiang = bigmapwj;
                event_WuJiangItemClick(args);
            }
        }
        else
        {
            //点击于准备区，移到出征列表中
            bool ok = wuJiangManager.AddWuJiangToChuZhengList(wj.ID);
            if (ok)
            {
                int RowIndex = bigmapwj.BelongedContainer.GetComponent<UIBigMapWuJiangRow>().RowIndex;
                UIBigMapWuJiang wjNew = GetFreeBigMapWuJiangFromChuZhengList();

                wjNew.Init(wj.ID);

                this.ResetChuZhengList();

                Args_WuJiangItemSelectChange args = null;
                if (event_WuJiangItemClick != null)
                {
                    args = new Args_WuJiangItemSelectChange();
                    args.action = WuJiangItemClickAction.FromMainListToChuZhengList;
                    args.wujiang = bigmapwj;
                    event_WuJiangItemClick(args);
                }
            }

            //刷新一下详情.
            this.SetWuJiangDetail(wj.ID);
        }
    }


    public void UICastleSelect(UIMapCastle castle)
    {
        if (event_UICastleSelectChange != null)
        {
            event_UICastleSelectChange(castle);
        }
    }

    /// <summary>
    /// Puts a newly obtained general into the first empty main-list slot and rescans that slot's
    /// row. It then refreshes the list with the row's position as a fraction of the row count; row
    /// 2 of 4 passes 0.5. Afterwards the list is deactivated if the selection panel is not showing.
    /// </summary>
    public void AddNewWuJiangToWuJiangList(WuJiang wujiang)
    {
        //这是在武将扭蛋的情况下调用。
        UIBigMapWuJiang xinshouwj =  GetFreeBigMapWuJiangFromList();

        int RowIndex = xinshouwj.BelongedContainer.GetComponent<UIBigMapWuJiangRow>().RowIndex;

        xinshouwj.Init(wujiang.ID);

        xinshouwj.BelongedContainer.ScanChildren();

        this.WuJiangList.Invalid(RowIndex * 1f / this.ListRows.Count);

        if (!SystemControl.Instance.IsWuJiangXuanZheShowed())
        {
            this.WuJiangList.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Instantiates a fresh copy of the general's UI icon on every call and passes it, with the
    /// name and description, to the detail view.
    /// </summary>
    private void SetWuJiangDetail(int wjid)
    {
        WuJiang wj = WuJiangManager.Instance.GetWuJiangByID(wjid);
        GameObject go = (GameObject)GameObject.Instantiate(wj.Init_UIIcon);
        this.WuJiangDetail.Init(go, null, wj.Init_WuJiangName, wj.Init_Description, wj);
    }

    /// <summary>
    /// Compacts the battle slots so filled ones come first, keeping their order. Example: [A,
    /// empty, B, empty] becomes [A, B, empty, empty]. Slots whose ID is unchanged are not rebuilt,
    /// because UIBigMapWuJiang.Init skips them.
    /// </summary>
    private void ResetChuZhengList()
    {
        //将出征列表中的前几个什么都不为空的往前排。

        List<WuJiang> chuzhengWuJiang = new List<WuJiang>();
        for (int i = 0; i < ListChuZhengs.Count; i++)
        {
            UIBigMapWuJiang wj = ListChuZhengs[i];
            if (wj.wuJiang != null)
            {
                chuzhengWuJiang.Add(wj.wuJiang);
            }
        }

        for (int i = 0; i < ListChuZhengs.Count; i++)
        {
            UIBigMapWuJiang wj = ListChuZhengs[i];
            if (i < chuzhengWuJiang.Count)
            {
                wj.Init(chuzhengWuJiang[i].ID);
            }
            else
            {
                wj.Init(-1);
            }
        }
    }

    /// <summary>
    /// Scans rows in order and returns the first empty slot, or null when every slot is taken.
    /// </summary>
    private UIBigMapWuJiang GetFreeBigMapWuJiangFromList()
    {
        for (int i = 0; i < ListRows.Count; i++)
        {
            UIBigMapWuJiangRow row = ListRows[i];
            UIBigMapWuJiang item = row.GetFreeWuJiangItem();
            if (item != null) return item;
        }

        return null;
    }

    /// <summary>
    /// Returns the first empty battle slot, or null when all are filled.
    /// </summary>
    private UIBigMapWuJiang GetFreeBigMapWuJiangFromChuZhengList()
    {
        for (int i = 0; i < ListChuZhengs.Count; i++)
        {
            if (ListChuZhengs[i].wuJiang == null)
            {
                return ListChuZhengs[i];
            }
        }

        return null;
    }
}

#endregion

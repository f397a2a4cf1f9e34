/*
 * Owns the game's general instances and keeps them in step with saved data. Awake clones each
 * prefab general under this object. On a fresh save it writes every clone to CommonDataMgr;
 * otherwise it copies the saved lock, purchase and lineup fields onto the clones. The Get methods
 * build their filtered lists on first call and then return the same list. Add and Remove edit the
 * lineup list in place, renumber it and save it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WuJiangManager : MonoBehaviour
{
    public static WuJiangManager Instance;

    public List<WuJiang> wuJiangs;

    private List<WuJiang> chuZhengWuJiangs;
    private List<WuJiang> buyedWuJiangs;
    private List<WuJiang> buyedWuJiangsNoChuZheng;

    private CommonDataMgr cmmnDataMgr;

    // 处理武将数据
    void Awake()
    {
        Instance = this;

        cmmnDataMgr = CommonDataMgr.GetInstance();

        MyPool mp = MyPool.GetInstance();
        List<WuJiang> tmpWJs = new List<WuJiang>();

        // The clones replace the prefab references, so all later lookups and changes work on the
        // clones, not on the prefabs.
        for (int i = 0; i < wuJiangs.Count; i++)
        {
            GameObject go = wuJiangs[i].gameObject;
            GameObject newWuJiangGO = (GameObject)Instantiate(go);
            newWuJiangGO.transform.parent = this.transform;
            WuJiang wj = newWuJiangGO.GetComponent<WuJiang>();
            tmpWJs.Add(wj);
        }

        this.wuJiangs = tmpWJs;

        // 没有保存数据就保存起来
        if (cmmnDataMgr.IsNew())
        {
            // 如果是没有保存数据
            for (int i = 0; i < wuJiangs.Count; i++)
            {
                cmmnDataMgr.SaveWuJiangInfo(wuJiangs[i]);
            }

            cmmnDataMgr.SaveAll();
        }
        else
        {
            // 如果是又保存数据
            for (int i = 0; i < wuJiangs.Count; i++)
            {
                // 把数据取出来
                WuJiang wj = wuJiangs[i];
                WuJiangData wjd = cmmnDataMgr.GetWuJiangData(wj.ID);

                wj.Init_IsLock = wjd.Init_IsLock;
                wj.Init_IsBuyed = wjd.Init_IsBuyed;
                wj.Init_InChuZhengList = wjd.Init_InChuZhengList;
                wj.Init_InChuZhengListIndex = wjd.Init_InChuZhengListIndex;
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public List<WuJiang> GetAllWuJiangs()
    {
        return wuJiangs;
    }

    public List<WuJiang> GetCurrentChuZhengWuJiang()
    {
        // Built once from unlocked, bought generals marked for the lineup, sorted by lineup index.
        // Later calls return this same list, which Add and Remove keep current.
        if (chuZhengWuJiangs == null)
        {
            chuZhengWuJiangs = new List<WuJiang>();
            for (int i = 0; i < wuJiangs.Count; i++)
            {
                WuJiang wj = wuJiangs[i];
                if (!wj.Init_IsLock && wj.Init_IsBuyed && wj.Init_InChuZhengList)
                {
                    chuZhengWuJiangs.Add(wj);
                }
            }

            chuZhengWuJiangs.Sort(new WuJiangCompare());
        }

        return chuZhengWuJiangs;
    }

    public List<WuJiang> GetCurrentBuyedWuJiangs()
    {
        // Cached on first call; later purchases or unlocks do not change the returned list.
        if (buyedWuJiangs == null)
        {
            buyedWuJiangs = new List<WuJiang>();
            for (int i = 0; i < wuJiangs.Count; i++)
            {
                WuJiang wj = wuJiangs[i];
                if (!wj.Init_IsLock && wj.Init_IsBuyed)
                {
                    buyedWuJiangs.Add(wj);
                }
            }
        }

        return buyedWuJiangs;
    }

    public List<WuJiang> GetCurrentBuyedNoChuZhengWuJiangs()
    {
        // Cached the same way, so lineup changes made through Add or Remove are not reflected
        // either.
        if (buyedWuJiangsNoChuZheng == null)
        {
            buyedWuJiangsNoChuZheng = new List<WuJiang>();
            for (int i = 0; i < wuJiangs.Count; i++)
            {
                WuJiang wj = wuJiangs[i];
                if (!wj.Init_IsLock && wj.Init_IsBuyed && !wj.Init_InChuZhengList)
                {
                    buyedWuJiangsNoChuZheng.Add(wj);
                }
            }
        }

        return buyedWuJiangsNoChuZheng;
    }

    /// <summary>
    /// Needs the lineup list to exist, so GetCurrentChuZhengWuJiang must have run first. Removing B
    /// from [A0, B1, C2] leaves [A0, C1]. The removed general is saved with its flag cleared before
    /// the rest are renumbered.
    /// </summary>
    public void RemoveWuJiangFromChuZhengList(int wjId)
    {
        for (int i = 0; i < chuZhengWuJiangs.Count; i++)
        {
            WuJiang wj = chuZhengWuJiangs[i];
            if (wj.ID == wjId)
            {
                chuZhengWuJiangs.RemoveAt(i);
                wj.Init_InChuZhengList = false;

                cmmnDataMgr.SaveWuJiangInfo(wj);
                this.ResetChuZhengWuJiangIndexs();

                break;
            }
        }
    }

    /// <summary>
    /// Fails when the lineup is already at AppConfig.MaxChuZhengWuJiangCount or already holds the
    /// ID. An unknown ID changes nothing but still returns true. A found general is appended and
    /// gets the last index when renumbering saves the list.
    /// </summary>
    public Boolean AddWuJiangToChuZhengList(int wjId)
    {
        if (chuZhengWuJiangs.Count >= AppConfig.MaxChuZhengWuJiangCount)
        {
            return false;
        }
        else
        {
            for (int i = 0,iLen= chuZhengWuJiangs.Count; i < iLen; i++)
            {
                if (chuZhengWuJiangs[i].ID == wjId)
                {
                    return false;
                }
            }

            WuJiang wj = GetWuJiangByID(wjId);
            if (wj != null)
            {
                wj.Init_InChuZhengList = true;
                chuZhengWuJiangs.Add(wj);

                this.ResetChuZhengWuJiangIndexs();
            }
        }

        return true;
    }

    /// <summary>
    /// Saves every lineup member with its new index, then commits once with SaveAll.
    /// </summary>
    void ResetChuZhengWuJiangIndexs()
    {
        for (int i = 0; i < chuZhengWuJiangs.Count; i++)
        {
            chuZhengWuJiangs[i].Init_InChuZhengListIndex = i;
            cmmnDataMgr.SaveWuJiangInfo(chuZhengWuJiangs[i]);
        }

        cmmnDataMgr.SaveAll();
    }

    /// <summary>
    /// 根据ID取得武将(取得自有数据)
    /// </summary>
    public WuJiang GetWuJiangByID(int id)
    {
        for (int i = 0; i < wuJiangs.Count; i++)
        {
            WuJiang wj = wuJiangs[i];
            if (wj.ID == id)
            {
                return wj;
            }
        }

        return null;
    }

    /// <summary>
    /// 根据ID取得武将数据
    /// </summary>
    public WuJiangData GetWuJiangData(int id)
    {
        // Reads the saved record directly, not the live clone, and returns null when no record has
        // the ID.
        CommonData cd = CommonDataMgr.GetInstance().ComData;
        List<WuJiangData> wujiangsData = cd.WJdatas.wujiangsData;

        for (int i = 0, iLen = wujiangsData.Count; i < iLen; i++)
        {
            if (wujiangsData[i].ID == id)
            {
                return wujiangsData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 买武将
    /// </summary>
    public void BuyWujiang(WuJiang wujiang)
    {
        // Matched by ID, so any WuJiang with the same ID, such as a prefab, updates the managed
        // clone; the change is saved at once.
        for (int i = 0; i < wuJiangs.Count; i++)
        {
            if (wuJiangs[i].ID == wujiang.ID)
            {
                wuJiangs[i].Init_IsBuyed = true;
                
                cmmnDataMgr.SaveWuJiangInfo(wuJiangs[i]);
                cmmnDataMgr.SaveAll();

                break;
            }
        }
    }

    public void UnlockWuJiang(WuJiang wujiang)
    {
        // Uses the same ID matching and immediate save as BuyWujiang.
        for (int i = 0; i < wuJiangs.Count; i++)
        {
            if (wuJiangs[i].ID == wujiang.ID)
            {
                wuJiangs[i].Init_IsLock = false;

                cmmnDataMgr.SaveWuJiangInfo(wuJiangs[i]);
                cmmnDataMgr.SaveAll();

                break;
            }
        }
    }
}

/*
 * Lays out up to three WuJiang slots in one scroll list row. Init clones each given WuJiang, gets
 * a slot object from SystemControl, binds the clone to it and puts the slot on its placeholder; a
 * null WuJiang leaves that slot empty. Rest resets the filled slots, and the lookups find a slot's
 * WuJiang by ID.
 */
using UnityEngine;

public class UIShopWuJiangRow : MonoBehaviour {
    public GameObject WuJiang1PosSize;
    public GameObject WuJiang2PosSize;
    public GameObject WuJiang3PosSize;
    public int RowIndex;

    private UIShopWuJiang WuJiang1;
    private UIShopWuJiang WuJiang2;
    private UIShopWuJiang WuJiang3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(WuJiang wj1, WuJiang wj2, WuJiang wj3)
    {
        WuJiang1 = SetSamePosSize(WuJiang1PosSize, wj1);
        WuJiang2 = SetSamePosSize(WuJiang2PosSize, wj2);
        WuJiang3 = SetSamePosSize(WuJiang3PosSize, wj3);
    }

    public void Rest()
    {
        // Unity's implicit bool check, true when the slot exists and is not destroyed, matching
        // the null checks below.
        if (WuJiang1)
        {
            WuJiang1.Reset();
        }
        if (WuJiang2 != null)
        {
            WuJiang2.Reset();
        }

        if (WuJiang3 != null)
        {
            WuJiang3.Reset();
        }
    }

    UIShopWuJiang SetSamePosSize(GameObject gopossize, WuJiang wj)
    {
        UIShopWuJiang bind = null;
        if (gopossize != null && wj != null)
        {
            // The slot gets its own copy, which UIShopWuJiang.Init then reparents under the slot.
            GameObject go = (GameObject)(GameObject.Instantiate(wj.gameObject));
            WuJiang target = go.GetComponent<WuJiang>();
            GameObject gotemp = SystemControl.Instance.GetGO_ShopWuJiangItem();
            bind = gotemp.GetComponent<UIShopWuJiang>();
            bind.Init(target);
            bind.transform.parent = gopossize.transform.parent;
            bind.transform.localPosition = gopossize.transform.localPosition;
            bind.transform.localScale = gopossize.transform.localScale;
            // Set after bind.Init, so the Reset inside Init sees no Container yet.
            bind.Container = this.GetComponent<UIListItemContainer>();

        }

        return bind;
    }

    public UIShopWuJiang GetFirstWuJiang()
    {
        return this.WuJiang1;
    }
    /// <summary>
    /// Exist and GetWuJiang skip the empty slots of a partly filled row.
    /// </summary>
    public bool Exist(WuJiang wj)
    {
        return (WuJiang1 != null && WuJiang1.wuJiang.ID == wj.ID) || (WuJiang2 != null && WuJiang2.wuJiang.ID == wj.ID) || (WuJiang3 != null && WuJiang3.wuJiang.ID == wj.ID);
    }
    public WuJiang GetWuJiang(int id)
    {
        // Returns the slot's copy, which UIShop.Unlock changes in place.
        if (this.WuJiang1 != null && this.WuJiang1.wuJiang != null && this.WuJiang1.wuJiang.ID == id)
        {
            return this.WuJiang1.wuJiang;
        }
        if (this.WuJiang2 != null && this.WuJiang2.wuJiang != null && this.WuJiang2.wuJiang.ID == id)
        {
            return this.WuJiang2.wuJiang;
        }
        if (this.WuJiang3 != null && this.WuJiang3.wuJiang != null && this.WuJiang3.wuJiang.ID == id)
        {
            return this.WuJiang3.wuJiang;
        }
        return null;
    }
}

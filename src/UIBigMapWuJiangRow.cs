/*
 * A row of the main list holding three general slots, any of which may be empty. Init takes three
 * slot objects from SystemControl, places each at its marker and links it to the row's
 * UIListItemContainer. The other methods check the slots in order 1, 2, 3.
 */
using UnityEngine;

#region UIBigMapWuJiangRow

public class UIBigMapWuJiangRow : MonoBehaviour
{
    public GameObject WuJiang1PosSize;
    public GameObject WuJiang2PosSize;
    public GameObject WuJiang3PosSize;

    public int RowIndex;

    private UIBigMapWuJiang WuJiang1;
    private UIBigMapWuJiang WuJiang2;
    private UIBigMapWuJiang WuJiang3;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Null generals give empty slots, so a row can be created fully empty for padding.
    /// </summary>
    public void Init(WuJiang wj1, WuJiang wj2, WuJiang wj3)
    {
        this.WuJiang1 = this.SetSamePosSize(this.WuJiang1PosSize, wj1);
        this.WuJiang2 = this.SetSamePosSize(this.WuJiang2PosSize, wj2);
        this.WuJiang3 = this.SetSamePosSize(this.WuJiang3PosSize, wj3);
    }

    public void Rest()
    {
        if (this.WuJiang1)
        {
            this.WuJiang1.Reset();
        }
        if (this.WuJiang2 != null)
        {
            this.WuJiang2.Reset();
        }
        if (this.WuJiang3 != null)
        {
            this.WuJiang3.Reset();
        }
    }

    /// <summary>
    /// The slot copies the marker's parent, local position and scale; the marker itself is left in
    /// place.
    /// </summary>
    private UIBigMapWuJiang SetSamePosSize(GameObject gopossize, WuJiang wj)
    {
        UIBigMapWuJiang bigMapWj = null;
        GameObject go = SystemControl.Instance.GetGO_BigMapWuJiangItem();
        bigMapWj = go.GetComponent<UIBigMapWuJiang>();
        if (wj != null)
        {
            bigMapWj.Init(wj.ID);
        }
        else
        {
            bigMapWj.Init(-1);
        }

        bigMapWj.transform.parent = gopossize.transform.parent;
        bigMapWj.transform.localPosition = gopossize.transform.localPosition;
        bigMapWj.transform.localScale = gopossize.transform.localScale;

        // Linking the row's container lets UIBigMapWuJiang.Init rescan it and lets UIBigMapMenu
        // read RowIndex from it.
        bigMapWj.BelongedContainer = this.GetComponent<UIListItemContainer>();

        return bigMapWj;
    }

    public UIBigMapWuJiang GetFirstWuJiang()
    {
        return this.WuJiang1;
    }

    /// <summary>
    /// Matches by ID, so a pooled copy of a general counts as that general.
    /// </summary>
    public bool Exist(WuJiang wj)
    {
        return (this.WuJiang1.wuJiang != null && this.WuJiang1.wuJiang.ID == wj.ID)
            || (this.WuJiang2.wuJiang != null && this.WuJiang2.wuJiang.ID == wj.ID)
            || (this.WuJiang3.wuJiang != null && this.WuJiang3.wuJiang.ID == wj.ID);
    }

    /// <summary>
    /// Returns the leftmost empty slot, or null for a full row.
    /// </summary>
    public UIBigMapWuJiang GetFreeWuJiangItem()
    {
        if (this.WuJiang1.wuJiang == null) return this.WuJiang1;
        if (this.WuJiang2.wuJiang == null) return this.WuJiang2;
        if (this.WuJiang3.wuJiang == null) return this.WuJiang3;
        return null;
    }
}

#endregion

/*
 * One general slot in the menu. It shows a pooled copy of a general placed at the
 * go_WuJiangPosSize marker, or nothing when empty, and forwards clicks on its button to
 * UIBigMapMenu.BigMapWuJiangClick. Init is the only method that changes its content, and it
 * rescans the owning list container afterwards.
 */
using UnityEngine;

public class UIBigMapWuJiang : MonoBehaviour
{
    /// <summary>
    /// The pooled copy shown in the slot, not the manager's own instance; null means the slot is
    /// empty.
    /// </summary>
    public WuJiang wuJiang;

    public GameObject go_WuJiangPosSize;

    public SpriteText WuJiangName;

    public UIButtonAdditionalInfo AdditionInfo;

    public UIListItemContainer BelongedContainer;

    public bool isChuZhengList;

    public SpriteText Tip;

    /// <summary>
    /// Tip colors: orange for battle slots, and yellow written in 0–255 form, equal to (1, 1, 0,
    /// 1).
    /// </summary>
    public static Color color_ChuZheng = new Color(1f, 0.5f, 0f, 1f);
    public static Color color_ZhunBei = new Color(255 / 255f, 255 / 255f, 0 / 255f, 255 / 255f);

    void Start()
    {
        // Removing before adding keeps the handler registered only once.
        this.AdditionInfo.event_UIButtonClick -= this.HandleAdditionInfohandleevent_UIButtonClick;
        this.AdditionInfo.event_UIButtonClick += this.HandleAdditionInfohandleevent_UIButtonClick;

        this.DeleteActionButtonRender();

    }

    private void HandleAdditionInfohandleevent_UIButtonClick(MyTag tag)
    {
        UIBigMapMenu.Instance.BigMapWuJiangClick(this);
    }

    private void DeleteActionButtonRender()
    {
        // Destroys only the first MeshRenderer on the button's GameObject, if there is one.
        MeshRenderer[] rs = AdditionInfo.gameObject.GetComponents<MeshRenderer>();
        if (rs != null && rs.Length > 0)
        {
            GameObject.Destroy(rs[0]);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// A non-negative ID loads that general unless the slot already shows it, and any negative ID
    /// empties the slot. A replaced general's object goes back to MyPool before the new one is
    /// taken under the key WUJIANG plus the ID, cloned from the manager's instance.
    /// </summary>
    public void Init(int wjId)
    {
        if (wjId >= 0)
        {
            if (wuJiang == null || wuJiang.ID != wjId)
            {
                if (this.wuJiang != null)
                {
                    MyPool.GetInstance().FreeGameObject(this.wuJiang.gameObject);
                }

                WuJiang curr = WuJiangManager.Instance.GetWuJiangByID(wjId);
                GameObject wuJiangGo = MyPool.GetInstance().GetGameObject("WUJIANG" + wjId,curr.gameObject);
                WuJiang wj = wuJiangGo.GetComponent<WuJiang>();
                this.wuJiang = wj;
                // The general is parented beside the marker and takes its local position. The
                // marker's scale goes to the icon, while the general's root scale is set to 1.
                this.wuJiang.transform.parent = this.go_WuJiangPosSize.transform.parent;
                this.wuJiang.transform.localScale = new Vector3(1, 1, 1);
                this.wuJiang.Init_UIIcon.transform.localScale = this.go_WuJiangPosSize.transform.localScale;
                this.wuJiang.transform.localPosition = this.go_WuJiangPosSize.transform.localPosition;
                if (this.WuJiangName != null)
                {
                    this.WuJiangName.Text = wj.Init_WuJiangName;
                }

                this.Reset();
            }
        }
        else
        {
            if (this.wuJiang != null)
            {
                MyPool.GetInstance().FreeGameObject(this.wuJiang.gameObject);
            }

            this.wuJiang = null;
            if (this.WuJiangName != null)
            {
                this.WuJiangName.Text = string.Empty;
            }
        }

        // Runs on every call, even when nothing changed, so the container picks up added or
        // removed children.
        if (this.BelongedContainer != null)
        {
            this.BelongedContainer.ScanChildren();
        }
    }

    public void SetTip(string tip, Color c)
    {
        Tip.color = c;
        Tip.Text = tip;
    }

    public void Reset()
    {

    }
}

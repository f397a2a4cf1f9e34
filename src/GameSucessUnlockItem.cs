/*
 * One entry in the success screen's unlock row, showing either a copy of a wujiang or a castle
 * with its title. Init records which in Tag, 0 for a wujiang and 1 for a castle, along with the
 * source object. A click on BtnInfo reads the passed tag's Tag_Int: 0 opens the store, 1 calls
 * SystemControl's OpenMapDirectByID with the castle's ID and logs an event.
 */
using UnityEngine;

public class GameSucessUnlockItem : MonoBehaviour
{
    public MyTag Tag;
    public UIButtonAdditionalInfo BtnInfo;

    public GameObject Castle;
    public GameObject WuJiangCastle;

    public GameObject WuJiangPosScale;

    public SpriteText CastleTitle;

    public GameObject go_Wujiang;

    // Use this for initialization
    void Start()
    {
        BtnInfo.event_UIButtonClick += new delegate_UIButtonClick(HandleBtnInfohandleevent_UIButtonClick);
    }

    void HandleBtnInfohandleevent_UIButtonClick(MyTag tag)
    {
        if (tag.Tag_Int == 0)
        {
            GameObject go = Tag.Tag_GameObject;
            SystemControl.Instance.OpenStore();
        }
        else if (tag.Tag_Int == 1)
        {
            GameObject go = Tag.Tag_GameObject;
            UIMapCastle uiCastle = go.GetComponent<UIMapCastle>();
            SystemControl.Instance.OpenMapDirectByID(uiCastle.ID);

            // The ID is padded to two digits, so castle 7 logs "GuangKa07Direct".
            AndroidPlugins.Instance.logEventData("GuangKa",
                "GuangKa" + uiCastle.ID.ToString("00") + "Direct");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(WuJiang wujiang, UIMapCastle castle)
    {
        if (wujiang != null)
        {


            SetInvisible(WuJiangCastle);
            SetInvisible(Castle);

            // The copy is made once per item and kept by later Init calls; it is registered with
            // the parent's UIListItemContainer and takes WuJiangPosScale's local position and
            // scale, which acts as its placeholder.
            if (go_Wujiang == null)
            {
                GameObject go = (GameObject)Instantiate(wujiang.gameObject);
                go_Wujiang = go;
                GameObject parentGameObject = WuJiangPosScale.transform.parent.gameObject;

                UIListItemContainer parentUIListItemContainer = parentGameObject.GetComponent<UIListItemContainer>();
                parentUIListItemContainer.AddChild(go);

                go.transform.parent = WuJiangPosScale.transform.parent;
                go.transform.localScale = WuJiangPosScale.transform.localScale;
                go.transform.localPosition = WuJiangPosScale.transform.localPosition;

                WuJiang wujiangscript = go_Wujiang.GetComponent<WuJiang>();
                Setvisible(wujiangscript.Init_UIIcon);
            }

            Tag.Tag_Int = 0;
            Tag.Tag_GameObject = wujiang.gameObject;
        }
        else
        {
            SetInvisible(WuJiangPosScale);
            if (castle == null)
            {
                Debug.Log("????");
            }
            // Exactly one of Castle and WuJiangCastle is shown, chosen by the castle's
            // IsWuJiangCastle; the other is hidden.
            if (castle.IsWuJiangCastle)
            {
                SetInvisible(Castle);
                WuJiangCastle.active = true;
            }
            else
            {
                Castle.active = true;
                SetInvisible(WuJiangCastle);
            }

            CastleTitle.Text = castle.Title.Text;

            Tag.Tag_Int = 1;
            Tag.Tag_GameObject = castle.gameObject;
        }
    }

    /// <summary>
    /// Besides deactivating, destroys the first MeshRenderer on the object, so making it active
    /// again later brings no mesh back from that component.
    /// </summary>
    void SetInvisible(GameObject go)
    {
        go.active = false;

        MeshRenderer[] renders = go.GetComponents<MeshRenderer>();
        if (renders != null && renders.Length > 0)
        {
            Destroy(renders[0]);
        }
    }

    /// <summary>
    /// Re-enables the first MeshRenderer only if one is still present.
    /// </summary>
    void Setvisible(GameObject go)
    {
        go.active = true;

        MeshRenderer[] renders = go.GetComponents<MeshRenderer>();
        if (renders != null && renders.Length > 0)
        {
            renders[0].enabled = true;
        }
    }
}

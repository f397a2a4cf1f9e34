/*
 * Fills the shop's detail panel for one item. Init clears the previous icons and text, moves the
 * main icon and, when line counting is automatic, an optional right icon onto placeholder objects,
 * then writes the title and adds each text line as a separate scroll list item. For a WuJiang it
 * first adds lines built from its active skill flags, then a heading and the description cut into
 * chunks of fixed length. Reset scrolls the text back to its start position.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopItemDetail : MonoBehaviour
{
    /// <summary>
    /// Chunk length of the description: MaxWenZhiCount characters when no right icon is given,
    /// MinWenZhiCount when one is.
    /// </summary>
    public const int MaxWenZhiCount = 13;
    public const int MinWenZhiCount = 10;
    public GameObject IconMainPosSize;

    public GameObject IconRightPosSize;


    public UIScrollList WenZhiList;

    public SpriteText Title;

    /// <summary>
    /// Icons handed in by Init are owned here and destroyed by the next Clear.
    /// </summary>
    private GameObject IconMain;
    private GameObject IconRight;

    /// <summary>
    /// When false, DefaultLineCount sets the chunk length and any right icon is neither placed nor
    /// kept.
    /// </summary>
    public bool AutoCalculateLines = true;
    public int DefaultLineCount = 10;

    List<GameObject> CurrentWenZhiList = new List<GameObject>();
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
    void Update()
    {
	}
    public void Init(GameObject iconMain, GameObject rightIcon, string title, string introduce,WuJiang wujiang)
    {
        Clear();

        if (iconMain != null)
        {
            // The icon takes the placeholder's parent, local position and local scale, so the
            // layout is set by moving the placeholder.
            iconMain.transform.parent = this.IconMainPosSize.transform.parent;
            iconMain.transform.localPosition = this.IconMainPosSize.transform.localPosition;
            iconMain.transform.localScale = this.IconMainPosSize.transform.localScale;
            IconMain = iconMain;
        }
        int lineCount = DefaultLineCount;

        if (AutoCalculateLines)
        {
            lineCount = MaxWenZhiCount;
            if (rightIcon != null)
            {
                lineCount = MinWenZhiCount;
                rightIcon.transform.parent = this.IconRightPosSize.transform.parent;
                rightIcon.transform.localPosition = this.IconRightPosSize.transform.localPosition;
                rightIcon.transform.localScale = this.IconRightPosSize.transform.localScale;
                IconRight = rightIcon;
            }
        }

        Title.Text = title;
        if (wujiang != null)
        {
            string str = "技能描述:";
            AddStringToIntroduceList(str);
           
            // Within each if/else chain only the first active flag adds lines, so a WuJiang with
            // both Attack_Active and BaoJi_Active shows only the attack line; the ChangeCastleAttr
            // line stands outside the chains.
            if (wujiang.Attack_Active)
            {
                str = "出征时，攻击力上升";
                str += PointNumberTo100Percent(wujiang.Attack_Percent);
                str += "%";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.BaoJi_Active)
            {
                str = "出征时，" + PointNumberTo100Percent(wujiang.BaoJi_Probability) + "%概率出现暴击";
                AddStringToIntroduceList(str);

                str = "暴击时攻击力上升" + PointNumberTo100Percent(wujiang.BaoJi_Percent);
                str += "%";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.CastleFire_Active)
            {
                str = "攻击城堡时，";
                str += PointNumberTo100Percent(wujiang.CastleFire_Probability);
                str += "%概率触发火攻";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.CastleIce_Active)
            {
                str = "攻击城堡时，";
                AddStringToIntroduceList(str);
                str = PointNumberTo100Percent(wujiang.CastleIce_Probability);
                str += "%概率触发冰冻";
                AddStringToIntroduceList(str);
            }

            if (wujiang.CastleBingLiDefence_Active)
            {
                str = "增加城堡防御力："; 
                str = str + PointNumberTo100Percent(wujiang.CastleBingLiDefence_Percent) + "%";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.CastleBingLiIncrease_Active)
            {
                str = "增加兵力增长速度："; 
                str = str + PointNumberTo100Percent(wujiang.CastleBingLiIncrease_Percent) + "%";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.CastleBingLiLimit_Active)
            {
                str = "增加城堡兵力上限："; 
                str = str + PointNumberTo100Percent(wujiang.CastleBingLiLimit_Percent) + "%";
                AddStringToIntroduceList(str);
            }

            if (wujiang.ChangeCastleAttr_Active)
            {
                str = "将城堡兵种属性变为：";
                // A target BinType other than these five leaves the line with only its prefix.
                if (wujiang.ChangeCastleAttr_AimBintype == BinType.GongBin)
                {
                    str += "弓兵";
                }
                else if (wujiang.ChangeCastleAttr_AimBintype == BinType.QiangBin)
                {
                    str += "枪兵";
                }
                else if (wujiang.ChangeCastleAttr_AimBintype == BinType.DunBin)
                {
                    str += "盾兵";
                }
                else if (wujiang.ChangeCastleAttr_AimBintype == BinType.QiBin)
                {
                    str += "骑兵";
                }
                else if (wujiang.ChangeCastleAttr_AimBintype == BinType.CheBin)
                {
                    str += "车兵";
                }
                AddStringToIntroduceList(str);
            }
            if (wujiang.BingLiMove_Active)
            {
                str = "提升兵力移动速度"; 
                str = str + PointNumberTo100Percent(wujiang.BingLiMove_Percent) + "%";
                AddStringToIntroduceList(str);
            }
            else if (wujiang.TerrainEffect_Active)
            {
                str = "无视地形影响"; 
                AddStringToIntroduceList(str);
            }
            // An empty line separates the skill lines from the description heading.
            str = string.Empty;
            AddStringToIntroduceList(str);

        }

        string strText = "武将简介";
        AddStringToIntroduceList(strText);
        // introduce must not be null. The chunk count rounds up: 25 characters with a chunk length
        // of 13 give 25 / 13 = 1, plus one for the remainder 12, so lines of 13 and 12; an empty
        // string adds no lines.
        int allLen = introduce.Length;
        int allLineCount = allLen / lineCount;
        if (allLen % lineCount > 0)
        {
            allLineCount++;
        }
        for (int i = 0; i < allLineCount; i++)
        {
            if (i == allLineCount - 1)
            {
                // The last chunk takes whatever remains, which may be shorter than lineCount.
                string text = introduce.Substring(i * lineCount);
                AddStringToIntroduceList(text);
            }
            else
            {
                string text = introduce.Substring(i * lineCount, lineCount);
                AddStringToIntroduceList(text);
            }
        }
 
        Reset();
    }
    public void Reset()
    {
        WenZhiList.Invalid(AppConfig.ScorllListStartPos);

        UIListAutoMove moveList = WenZhiList.GetComponent<UIListAutoMove>();
        moveList.Reset();
    }

    /// <summary>
    /// Turns a fraction into a whole percent by truncation, so 0.255 becomes "25".
    /// </summary>
    private string PointNumberTo100Percent(float pNumber)
    {
        return ((int)(pNumber * 100)).ToString();
    }
    public void Clear()
    {

        // Destroys both icons placed by the previous Init and then empties the text list.
        if (IconMain != null)
        {
            Destroy(IconMain);
        }

        if (IconRight != null)
        {
            Destroy(IconRight);
        }
        WenZhiList.ClearList(true);
    }

    void AddStringToIntroduceList(string line)
    {
        // Each line is a new object from SystemControl that must carry UIShopItemDetailWenZhi; its
        // text is set before it joins the list.
        GameObject go = SystemControl.Instance.GetGO_ShopDetailItemWenZhi();
        UIShopItemDetailWenZhi wenzhi = go.GetComponent<UIShopItemDetailWenZhi>();

        wenzhi.SetText(line);
        WenZhiList.AddItem(go);
    } 
}

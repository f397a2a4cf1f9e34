/*
 * Describes one general: names and icons, the lock, purchase and lineup state that WuJiangManager
 * loads from saved data, and ability switches each paired with a percentage, probability or
 * duration. WuJiangCompare orders generals by lineup position so the lineup list can be sorted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武将
/// </summary>
public class WuJiang : MonoBehaviour
{
    // 武将名
    public string Init_WuJiangName = string.Empty;

    // 武将影响范围
    public WuJiangEffectScope Init_Scope;

    // 武将描述
    public string Init_Description = string.Empty;
    public GameObject Init_GameIcon;
    public GameObject Init_UIIcon;

    /// <summary>
    /// 是否锁定
    /// </summary>
    public bool Init_IsLock;
    /// <summary>
    /// 是否购买
    /// </summary>
    public bool Init_IsBuyed;
    /// <summary>
    /// 是否出征中
    /// </summary>
    public bool Init_InChuZhengList;

    /// <summary>
    /// Position in the lineup; WuJiangManager renumbers it as 0, 1, 2 and so on after every lineup
    /// change.
    /// </summary>
    public int Init_InChuZhengListIndex;
    public int Init_QuanZhi = 1;
    public int Init_Price;

    public int ID;

    public List<BinType> Init_AdaptBinTypes = new List<BinType>();

    public bool Attack_Active; // 攻击性
    public float Attack_Percent = 0.5f;

    public bool ChangeCastleAttr_Active;
    public BinType ChangeCastleAttr_AimBintype = BinType.QiBin;

    public bool TerrainEffect_Active;

    public bool CastleBingLiIncrease_Active;
    public float CastleBingLiIncrease_Percent = 0.5f;

    public bool BingLiMove_Active;
    public float BingLiMove_Percent = 0.5f;

    public bool CastleBingLiLimit_Active;
    public float CastleBingLiLimit_Percent = 1;

    public bool CastleBingLiDefence_Active;
    public float CastleBingLiDefence_Percent = 0.5f;

    public bool CastleFire_Active;
    public float CastleFire_Probability = 0.1f;
    public int CastleFire_Seconds = 5;
    public int CastleFire_DamagePersecond = 100;

    public bool CastleIce_Active;
    public float CastleIce_Probability = 0.1f;
    public int CastleIce_Seconds = 5;

    public bool BaoJi_Active;
    public float BaoJi_Probability = 0.5f;
    public float BaoJi_Percent = 1.0f;

    // 当前所属城池
    public Castle CurrentCastle;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Shows the in-battle icon and hides the UI one; Init_UI does the reverse, so after either
    /// call only one icon is active.
    /// </summary>
    public void Init_Game()
    {
        Init_GameIcon.active = true;
        Init_UIIcon.active = false;
    }

    public void Init_UI()
    {
        Init_GameIcon.active = false;
        Init_UIIcon.active = true;
    }
}

/// <summary>
/// 比较操作类型
/// </summary>
public class WuJiangCompare : IComparer<WuJiang>
{
    /// <summary>
    /// Sorts ascending by lineup index. Equal indexes compare as 0, and List.Sort does not keep
    /// their original order.
    /// </summary>
    public int Compare(WuJiang x, WuJiang y)
    {
        if (x.Init_InChuZhengListIndex > y.Init_InChuZhengListIndex)
        {
            return 1;
        }
        else if (x.Init_InChuZhengListIndex < y.Init_InChuZhengListIndex)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}

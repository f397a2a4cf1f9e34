/*
 * Holds one faction's display settings: the colors for castle and troop counts, plus animation and
 * castle sprite names. It maps unit types and castle sizes to those names.
 */
using System;
using UnityEngine;

public class ShiLiConfig : MonoBehaviour
{
    private static MyPool myPool;

    static ShiLiConfig()
    {
        myPool = MyPool.GetInstance();
    }

    //勢力類型
    public ShiLiType ShiLiType;
    // 主城协城，士兵数量颜色
    public Color ChengBaoColor;
    // 射弓兵，炮兵力量显示颜色
    public Color BingLiColor;

    public string QiangbinAnimName;
    public string DunbinAnimName;
    public string GongbinAnimName;
    public string QibinAnimName;
    public string ChebinAnimName;
    public string ChebinAnimNameBei;

    //城堡大中小图片名
    public string CastleName_Big;
    public string CastleName_Middle;
    public string CastleName_Samll;
    public string FlagAnimName;

    // 兵种
    public string GetShiBin(BinType bintype, Boolean isUp)
    {
        // CheBin returns ChebinAnimNameBei when isUp is true and ChebinAnimName otherwise. Any
        // type without its own case falls back to QiangbinAnimName.
        GameObject go = null;
        switch (bintype)
        {
            case BinType.CheBin: if (isUp)
                {
                    return ChebinAnimNameBei;

                }
                else
                {
                    return ChebinAnimName;
                }
            case BinType.DunBin:
                return DunbinAnimName;
            case BinType.GongBin:
                return GongbinAnimName;
            case BinType.QiangBin:
                return QiangbinAnimName;
            case BinType.QiBin:
                return QibinAnimName;
            default: return QiangbinAnimName;
        }
    }

    // 城堡名称
    public string GetCastleName(CastleSize size)
    {
        // Big and Small have their own names; every other size, including Middle, gets
        // CastleName_Middle.
        if (size == CastleSize.Big)
        {
            return CastleName_Big;
        }
        else if (size == CastleSize.Small)
        {
            return CastleName_Samll;
        }
        else
        {
            return CastleName_Middle;
        }
    }

}

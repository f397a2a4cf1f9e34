/*
 * Holds the game's tuning values as constants and static tables: castle and troop limits, timings,
 * bonus coin amounts, per-skill effect offsets and animation names, and the troop-type advantage
 * lists. Only a few members contain logic. GetBinName and the two GetWuJiangSkill methods map enum
 * values to names or offsets through switches with fallbacks. GetRelation decides which of two
 * troop types has the advantage by looking each one up with GetKeZhiBingTypes and scanning the
 * result with existBinType.
 */
using System;
using UnityEngine;

public class AppConfig
{
    /// <summary>
    /// These are const, so C# copies their values into every place that reads them; any code that
    /// uses one must be recompiled after a change.
    /// </summary>
    public const bool IsTest = false;
    public const bool IsChinaMobile = false;
    public const int KaiTongGuanKa_LockCastle = 106;
    public const string GameName = "梦占三国";
    #region 新手引导相关

    public const int MaxDemoXiaoBingCount = 4;
    public const int OneDemoXiaoBingCount = 300;



    #endregion

    #region 城堡相关

    public const float ScorllListStartPos = -0.02f;
    //之字形：上，中，下
    public static float[,] XiaoBingPosConfig = new float[,]{ 
                                                            { 0,0,0},
                                               
                                                            {xbPosLeft,0,0},
                                                            {-xbPosLeft,0,0},
                                                            {0,-xbPosTopY,-xbPosTopZ},
                                                            {0,xbPosTopY,xbPosTopZ},

                                                            {xbPosLeft,-xbPosTopY,-xbPosTopZ},
                                                            {-xbPosLeft,xbPosTopY,xbPosTopZ},
                                                            {-xbPosLeft,-xbPosTopY,-xbPosTopZ},
                                                            {xbPosLeft,xbPosTopY,xbPosTopZ}};

    /// <summary>
    /// A second table with four rows of three values. The last two rows use xbPosTopZ in the third
    /// column, so they hold 0.03 and -0.03.
    /// </summary>
    public static float[,] XiaoBingPosConfig_4 = new float[,]{  
                                                                {0.03f,0.1f,0},
                                                                {-0.03f,0.1f,0},
                                                                {0,-0.01f,xbPosTopZ},
                                                                {0,0.12f,-xbPosTopZ}
                                                            };

    /// <summary>
    /// These are const, so the static arrays above can use them even though they are declared
    /// later. Const values are fixed at compile time and do not depend on the order of field
    /// initializers. With xbPosLeft = -0.04, the {xbPosLeft,0,0} row is {-0.04,0,0} and
    /// {-xbPosLeft,0,0} is {0.04,0,0}.
    /// </summary>
    private const float xbPosLeft = -0.04f;

    private const float xbPosTopZ = 0.03f;
    private const float xbPosTopY = 0.03f;

    public static string[] Anim_ZhengMians = new string[] { "qiangbingzhen01", "qiangbingzhen02" };
    /// <summary>
    /// The second name appears again at index 3, so stepping through the array in order plays 01,
    /// 02, 03, 02.
    /// </summary>
    public static string[] Anim_CeMians = new string[] { "qiangbingche01", "qiangbingche02", "qiangbingche03", "qiangbingche02" };
    public static string[] Anim_BeiMians = new string[] { "qiangbingbei01", "qiangbingbei02" };

    /// <summary>
    /// Each channel is divided by 255f to turn a 0-255 value into Unity's 0-1 range. The
    /// three-argument constructor sets alpha to 1.
    /// </summary>
    public static Color CastleNameColor = new Color(0 / 255f, 63 / 255f, 69 / 255f);
    public static Color CastleCoverColor = new Color(0.5f, 0.5f, 0.5f, 1);
    #endregion

    #region 兵种克制相关

    //兵种克制关系
    public static BinType[] KeZhi_GongBing = new BinType[] { BinType.QiangBin };
    /// <summary>
    /// Each KeZhi_ array lists the types its named type beats, and GetKeZhiBingTypes reads them.
    /// GongBin beats QiangBin, QiangBin beats DunBin and DunBin beats GongBin, making a three-way
    /// cycle. QiBin beats all three, and CheBin beats only QiBin.
    /// </summary>
    public static BinType[] KeZhi_QiangBing = new BinType[] { BinType.DunBin };
    public static BinType[] KeZhi_DunBing = new BinType[] { BinType.GongBin };
    public static BinType[] KeZhi_QiBing = new BinType[] { BinType.QiangBin, BinType.GongBin, BinType.DunBin };
    public static BinType[] KeZhi_CheBing = new BinType[] { BinType.QiBin };

    /// <summary>
    /// Any value outside the five listed cases falls through to the qiang name, so the method never
    /// returns null.
    /// </summary>
    public static string GetBinName(BinType bt)
    {
        switch (bt)
        {
            case BinType.CheBin:
                return "Castle_Common_che";
            case BinType.DunBin:
                return "Castle_Common_dun";
            case BinType.GongBin:
                return "Castle_Common_gong";
            case BinType.QiangBin:
                return "Castle_Common_qiang";
            case BinType.QiBin:
                return "Castle_Common_qi";
        }
        return "Castle_Common_qiang";
    }

    #endregion

    #region 战斗数值相关

    #region 防御战

    public const float AttackUpgrade = 0.5f;

    public const float ChuBingPercent = 0.5f;

    public const float MinCount = 100;

    public const float ChuBingTimeDelay = 0.5f;
    public const bool CZ_CalcaluateLatestCastle = true;//在出战战斗中，是否需要实时的根据兵力及个数计算胜星的概率。


    public const bool EnableZhanDouYanWu = true;

    public const float FangZhengSpeed = 0.006f;

    public const Int32 FangZhengSpeed_QiangBing = 10;
    public const Int32 FangZhengSpeed_DunBing = 10;
    public const Int32 FangZhengSpeed_GongBing = 10;
    public const Int32 FangZhengSpeed_QiBing = 20;
    public const Int32 FangZhengSpeed_CheBing = 8;

    public const float FightingTime = 0.8f;
    public const Int32 FightingFangZheng_FangZheng = 6;
    public const Int32 FightingFangZheng_Castle = 6;
    #endregion

    #region 战斗

    public const bool EnableXiaoBingHuiCen = false;
    public const float XiaoBingHuiCenInterval = 0.5f;

    /// <summary>
    /// The big, middle and small castles keep a 3:2:1 ratio for caps (3000/2000/1000) and a
    /// 60:45:30 ratio for the BingLiSpeed values.
    /// </summary>
    public const Int32 MaxBingLiCount_BigCastle = 3000;
    public const Int32 MaxBingLiCount_MiddleCastle = 2000;
    public const Int32 MaxBingLiCount_SmallCastle = 1000;
    public const Int32 ChuBingCountUnit = 50;

    public const Int32 BingLiSpeed_TimeSpan = 1;
    public const Int32 BingLiSpeed_BigCastle = 60;
    public const Int32 BingLiSpeed_MiddelCastle = 45;
    public const Int32 BingLiSpeed_SmallCastle = 30;

    public const Int32 InitAttack = 1;
    public const Int32 InitDefense = 1;

    public const bool IgoreBingTypeKeZhi_FangZhengCastle = true;
    public const int AI_MinBingLiCount = 100;
    public const float PlayerCatleRingTime = 6f;

    public const float GameSucessWaitTimeTongJi = 3f;
    public const float FireworkTimeInterval = 1.2f;//烟花的时间间隔
    public const float FireworkTimeInterval_TongJi = 1f;//烟花的时间间隔

    #endregion


    #region 武将

    public const bool ShowWuJiangSelectForm = true;
    public const bool ShowBeiKe = false;

    public const float CastleCoverColorChangeSpeed = 0.5f;
    public const int MaxChuZhengWuJiangCount = 4;

    #endregion

    #region jiTake-消除代码

    #region 奖励额外游戏币相关

    public const int BonusGold_QiKaiDeSheng = 20;
    public const int BonusGold_JiRiChengGong = 30;
    public const int BonusGold_YiShaoShengDuo = 50;
    public const bool YiShaoShengDuo_CalculateFF = true;
    public const bool YiShaoShengDuo_CalculateFC = true;
    public const float YiShaoShengDuo_ExceedAIPercent = 0.1f;//多杀对方10%兵力奖励道具
    public const int Star3LimitTime = 20;

    #endregion

    #region 战斗效果显示

    /// <summary>
    /// These fields are private and are read only through GetWuJiangSkillLocalPos. Vector3 is a
    /// struct, so callers get a copy and cannot change the stored offset.
    /// </summary>
    private static Vector3 WJST_CastleGuangXiao = new Vector3(0.005f, 0.057f, -0.01f);
    private static Vector3 WJST_CastlePoBingLiShangXian = new Vector3(0, 0.055f, -0.022f);
    /// <summary>
    /// The z component works out to -0.032.
    /// </summary>
    private static Vector3 WJST_CastleHuanBingZhong = new Vector3(0, 0.015f, -0.026f-0.006f);
    private static Vector3 WJST_CastleZhangBingShuDu = new Vector3(0, 0.00f, -0.022f);
    private static Vector3 WJST_CastleFangYu = new Vector3(0, 0.00f, -0.022f);

    private static Vector3 WJST_FZ_NoTerrainEffect = new Vector3(0, 0.2f, 0.04f);
    private static Vector3 WJST_FZ_JiaShu = new Vector3(0, 0.2f, 0.04f);
    private static Vector3 WJST_FZ_BaoJi = new Vector3(-0.1f, 0.1f, 0.09f);
    private static Vector3 WJST_FZ_GongJi = new Vector3(-0.1f, 0.1f, 0.09f);
    private static Vector3 WJST_FZ_BingDong = new Vector3(-0.1f, 0.1f, 0.09f);
    private static Vector3 WJST_FZ_RanShao = new Vector3(-0.1f, 0.1f, 0.09f);

    /// <summary>
    /// The three HuanBingZhong skills share one offset. BaoJi, GongJi, BingDong and RanShao share
    /// (-0.1, 0.1, 0.09), and JiaShu and NoTerrainEffect share (0, 0.2, 0.04). A type not listed
    /// returns Vector3.zero.
    /// </summary>
    public static Vector3 GetWuJiangSkillLocalPos(WuJiangSkillType skilltype)
    {
        switch (skilltype)
        {
            case WuJiangSkillType.Castle_FangYu:
                return WJST_CastleFangYu;
            case WuJiangSkillType.Castle_HuanBingZhong_Bu:
            case WuJiangSkillType.Castle_HuanBingZhong_JianDao:
            case WuJiangSkillType.Castle_HuanBingZhong_ShiTou:
                return WJST_CastleHuanBingZhong;
            case WuJiangSkillType.Castle_PoBingLiShangXian:
                return WJST_CastlePoBingLiShangXian;
            case WuJiangSkillType.Castle_WuJiang:
                return WJST_CastleGuangXiao;
            case WuJiangSkillType.Castle_ZhangBingShuDu:
                return WJST_CastleZhangBingShuDu;

            case WuJiangSkillType.FangZheng_BaoJi:
                return WJST_FZ_BaoJi;
            case WuJiangSkillType.FangZheng_BingDong:
                return WJST_FZ_BingDong;
            case WuJiangSkillType.FangZheng_GongJi:
                return WJST_FZ_GongJi;
            case WuJiangSkillType.FangZheng_JiaShu:
                return WJST_FZ_JiaShu;
            case WuJiangSkillType.FangZheng_NoTerrainEffect:
                return WJST_FZ_NoTerrainEffect;
            case WuJiangSkillType.FangZheng_RanShao:
                return WJST_FZ_RanShao;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Every listed skill has its own name. A type not listed returns string.Empty rather than
    /// null.
    /// </summary>
    public static string GetWuJiangSkillAnimName(WuJiangSkillType skilltype)
    {
        switch (skilltype)
        {
            case WuJiangSkillType.Castle_FangYu:
                return "Castle_FangYu";

            case WuJiangSkillType.Castle_HuanBingZhong_Bu:
                return "Castle_HuanDiaoBuBing";
            case WuJiangSkillType.Castle_HuanBingZhong_JianDao:
                return "Castle_HuanDiaoJianBing";

            case WuJiangSkillType.Castle_HuanBingZhong_ShiTou:
                return "Castle_HuanDiaoChuiBing";
            case WuJiangSkillType.Castle_WuJiang:
                return "Castle_WuJiangChengBao";
            case WuJiangSkillType.Castle_ZhangBingShuDu:
                return "Castle_ZhangBing";
            case WuJiangSkillType.Castle_PoBingLiShangXian:
                return "Castle_PoShangXian";
                        

            case WuJiangSkillType.FangZheng_BaoJi:
                return "FangZheng_BaoJi";
            case WuJiangSkillType.FangZheng_BingDong:
                return "FangZheng_BinDong";
            case WuJiangSkillType.FangZheng_GongJi:
                return "FangZheng_GongJi";
            case WuJiangSkillType.FangZheng_JiaShu:
                return "FangZheng_ShuDu";
            case WuJiangSkillType.FangZheng_NoTerrainEffect:
                return "FangZheng_WuShiDiXing";
            case WuJiangSkillType.FangZheng_RanShao:
                return "FangZheng_RanShao";
        }
        return string.Empty;
    }

    #endregion

    #region 游戏模式特有数值

    //开通关卡赠送游戏币
    public const Int32 KaiTongGuanKaSongJingBi = 8888;
    public const Int32 InitCoinCount = 888;
    public const Int32 OneItemGold_CoinCount = 30;
    public const int CoinRemainTime = 6;
    public const int BuyGold_DefaultRMB = 2;
    public const int BuyGold_DefaultCoinCount = 8000;
    public const int InitItemConsumeCoinCount = 500;

    #endregion

    #region 道具相关

    public const int DaoJu_BingLiAdd = 500;
    public const int DaoJu_BingDongTime = 10;

    #endregion

    #region 提示

    /// <summary>
    /// Seventeen fixed strings, so valid indexes run from 0 to 16.
    /// </summary>
    public static string[] GameStartTips = new string[]{ "石头克剪刀，剪刀克布，布克石头"
                                                        ,"利用兵种相克，轻松实现以少胜多"
                                                        ,"多占领空城，为自己补充兵源及兵种"
                                                        ,"使用道具，为自己争取有利条件"
                                                        ,"占领武将城堡，您将拥有武将的超能力"
                                                        ,"枪兵路过陷井，将损失部分兵力"
                                                        ,"盾兵路过陷井，将损失部分兵力"
                                                        ,"弓兵路过陷井，将损失部分兵力"
                                                        ,"骑兵、车兵不怕陷井"
                                                        ,"骑兵克制枪兵"
                                                        ,"骑兵克制盾兵"
                                                        ,"骑兵克制弓兵"
                                                        ,"车兵克制骑兵"
                                                        ,"车兵与枪兵互不克制"
                                                        ,"车兵与盾兵互不克制"
                                                        ,"车兵与弓兵互不克制"
                                                        ,"骑兵拥有最快的速度及强大的攻击力"};
    #endregion

    #endregion

    #endregion

    #region 兵力控制
    //兵种克制
    public static Relation_KeZhi GetRelation(BinType type1, BinType type2, out float coefficient1, out float coefficient2)
    {
        // Both coefficients start at 1, and at most one is raised to 1.5. For QiBin against
        // GongBin, KeZhi_QiBing contains GongBin, so coefficient1 becomes 1.5 and KeZhi is
        // returned. Swapped, KeZhi_GongBing lacks QiBin but KeZhi_QiBing contains GongBin, so
        // coefficient2 becomes 1.5 and BeiKe is returned. CheBin against QiangBin matches neither
        // way and returns None with both at 1.
        coefficient1 = 1; coefficient2 = 1;
        // type1's list is checked first, so if two types listed each other, KeZhi would win. No
        // two of the shown tables list each other.
        BinType[] airTypes = AppConfig.GetKeZhiBingTypes(type1); ;
        if (AppConfig.existBinType(airTypes, type2))
        {
            coefficient1 *= 1.5f;
            return Relation_KeZhi.KeZhi;
        }
        BinType[] peerTypes = AppConfig.GetKeZhiBingTypes(type2); ;
        if (AppConfig.existBinType(peerTypes, type1))
        {
            coefficient2 *= 1.5f;
            return Relation_KeZhi.BeiKe;
        }
        return Relation_KeZhi.None;
    }

    /// <summary>
    /// A linear scan. A null array, which an unknown type produces, counts as "not found".
    /// </summary>
    private static bool existBinType(BinType[] types, BinType type)
    {
        if (types != null)
        {
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] == type)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the array object stored in the static field, not a copy. Any change made to a KeZhi_
    /// array is seen by later GetRelation calls.
    /// </summary>
    private static BinType[] GetKeZhiBingTypes(BinType bt)
    {
        switch (bt)
        {
            case BinType.CheBin:
                return AppConfig.KeZhi_CheBing;
            case BinType.DunBin:
                return AppConfig.KeZhi_DunBing;
            case BinType.GongBin:
                return AppConfig.KeZhi_GongBing;
            case BinType.QiangBin:
                return AppConfig.KeZhi_QiangBing;
            case BinType.QiBin:
                return AppConfig.KeZhi_QiBing;
        }
        return null;
    }

    #endregion
}

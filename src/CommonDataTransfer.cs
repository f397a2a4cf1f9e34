/*
 * Converts between map objects in the scene (Map, Castle, AIConfig, AIYuanBing, TerrainEffect and
 * their transforms) and the serializable Opt_ records that MapManager saves and loads. The GetOpt_
 * methods walk a built map and copy each component's fields and local transform into records. The
 * ...FromOpt methods go the other way: they ask SystemControl.Instance for a new GameObject of the
 * right kind, place it with SetGameObjectTransformInfo, then copy the fields back. ShiLiConfig and
 * hero references are not stored as objects. On load they are resolved from a ShiLiType through
 * SystemControl.GetConfig and from a hero ID through wuJiangMgr. Several numeric fields travel as
 * double in the records and are narrowed back to float.
 */
using System.Collections.Generic;
using UnityEngine;
using DataModel;

public class CommonDataTransfer
{
    public CommonDataTransfer()
    {
    }

    #region="转成世界Map对象"
    /// <summary>
    /// Builds the record for one map: scalar settings, the map's own transform, then child records.
    /// AIConfigs and YuanBings stay null when the map has none, whereas Castles is always created
    /// and expects map.Castles to be non-null.
    /// </summary>
    public static Opt_Map GetOpt_Map(Map map)
    {
        Opt_Map om = new Opt_Map();
        om.ID = map.ID;
        om.Init_AIYB_AddTime = map.Init_AIYB_AddTime;
        om.Init_AIYB_Enable = map.Init_AIYB_Enable;
        om.Init_CoinEnable = map.Init_CoinEnable;
        om.Init_CoinInterval = map.Init_CoinInterval;
        om.Init_FightTime = map.Init_FightTime;
        om.Init_FightType = map.Init_FightType;
        om.Init_MaxWuJiangCount = map.Init_MaxWuJiangCount;
        om.Init_Title = map.Init_Title;
        om.GO_Info = GetOpt_GameObject(map.gameObject);

        if (map.AIConfigs != null && map.AIConfigs.Count > 0)
        {
            om.AIConfigs = new List<Opt_AIConfig>();
            for (int i = 0; i < map.AIConfigs.Count; i++)
            {
                Opt_AIConfig optConf = GetOpt_AIConfig(map.AIConfigs[i]);
                om.AIConfigs.Add(optConf);
            }
        }

        om.Castles = new List<Opt_Castle>();
        for (int i = 0; i < map.Castles.Count; i++)
        {
            Opt_Castle optC = GetOpt_Castle(map.Castles[i]);
            om.Castles.Add(optC);
        }

        if (map.AIYuanBings != null && map.AIYuanBings.Count > 0)
        {
            om.YuanBings = new List<Opt_AIYuanBing>();
            for (int i = 0; i < map.AIYuanBings.Count; i++)
            {
                Opt_AIYuanBing optYB = GetOpt_YuanBing(map.AIYuanBings[i]);
                om.YuanBings.Add(optYB);
            }
        }

        if (map.UnlockWuJiangs != null && map.UnlockWuJiangs.Count > 0)
        {
        }


        // The true argument includes inactive children, so footprint and terrain-effect objects
        // are captured even when disabled; for footprints only the transform is kept.
        FootprintComponent[] occupations = map.GetComponentsInChildren<FootprintComponent>(true);
        if (occupations != null && occupations.Length > 0)
        {
            om.Occupations = new List<Opt_GameObject>();
            for (int i = 0, j = occupations.Length; i < j; i++)
            {
                Opt_GameObject ogo = GetOpt_GameObject(occupations[i].gameObject);
                om.Occupations.Add(ogo);
            }
        }

        TerrainEffect[] effects = map.GetComponentsInChildren<TerrainEffect>(true);
        // TerrainEffects is created whenever the array exists, so a map with no effects gets an
        // empty list rather than null, unlike the lists above.
        if (effects != null)
        {
            om.TerrainEffects = new List<Opt_TerrainEffect>();
            for (int i = 0, j = effects.Length; i < j; i++)
            {
                Opt_TerrainEffect oTEffect = GetOpt_TerrainEffect(effects[i]);
                om.TerrainEffects.Add(oTEffect);
            }
        }

        return om;
    }


    /// <summary>
    /// Rebuilds a map in the scene from its record: SystemControl supplies the map GameObject,
    /// which is placed under MapParent and marked IsDynamicCreated, and every child created below
    /// is parented to it. MapManager.GetMap then calls InitMap on the result to gather the children
    /// into the map's lists.
    /// </summary>
    public static Map GetMapFromOpt(Opt_Map om)
    {
        SystemControl sc = SystemControl.Instance;
        GameObject go = sc.GetGO_Map();
        SetGameObjectTransformInfo(sc.MapParent, go, om.GO_Info);
        Map newMap = go.GetComponent<Map>();
        newMap.IsDynamicCreated = true;
        newMap.ID = om.ID;
        newMap.Init_AIYB_AddTime = om.Init_AIYB_AddTime;
        newMap.Init_AIYB_Enable = om.Init_AIYB_Enable;
        newMap.Init_CoinEnable = om.Init_CoinEnable;
        newMap.Init_CoinInterval = om.Init_CoinInterval;
        newMap.Init_FightTime = om.Init_FightTime;
        newMap.Init_FightType = om.Init_FightType;
        newMap.Init_MaxWuJiangCount = om.Init_MaxWuJiangCount;
        newMap.Init_Title = om.Init_Title;

        // The background texture is chosen by map ID; for ID 3 the path is "Levels/3".
        Material mat = newMap.go_Background.renderer.material;
        mat.mainTexture = CommonFuns.LoadTexture2D("Levels/" + newMap.ID.ToString());

        if (om.AIConfigs != null && om.AIConfigs.Count > 0)
        {
            newMap.AIConfigs = new List<AIConfig>();
            for (int i = 0; i < om.AIConfigs.Count; i++)
            {
                AIConfig aic = GetAIConfigFromOpt(go, om.AIConfigs[i]);
            }
        }

        for (int i = 0; i < om.Castles.Count; i++)
        {
            // Castles are appended, so newMap.Castles must already exist on the Map component that
            // SystemControl provides.
            Castle c = GetCastleFromOpt(go, om.Castles[i]);
            newMap.Castles.Add(c);
        }
        if (om.YuanBings != null && om.YuanBings.Count > 0)
        {
            for (int i = 0; i < om.YuanBings.Count; i++)
            {
                AIYuanBing yb = GetYuanBingFromOpt(go, om.YuanBings[i]);
                newMap.AIYuanBings.Add(yb);
            }
        }

        if (om.UnlockWuJiangs != null && om.UnlockWuJiangs.Count > 0)
        {
            newMap.UnlockWuJiangs = new List<WuJiang>();
            for (int i = 0; i < om.UnlockWuJiangs.Count; i++)
            {
                int wjID = om.UnlockWuJiangs[i];
                // Unlocked heroes are stored as IDs and turned back into WuJiang components
                // through wuJiangMgr.
                WuJiang wj = sc.wuJiangMgr.GetWuJiangByID(wjID);
                newMap.UnlockWuJiangs.Add(wj);
            }
        }

        if (om.Occupations != null && om.Occupations.Count > 0)
        {
            newMap.Occupations = new List<GameObject>();
            for (int i = 0, j = om.Occupations.Count; i < j; i++)
            {
                // A footprint needs only a placed object; its record holds nothing beyond the
                // transform.
                GameObject ogo = sc.GetGO_Occupation();
                SetGameObjectTransformInfo(go, ogo, om.Occupations[i]);
                newMap.Occupations.Add(ogo);
            }
        }

        if (om.TerrainEffects != null && om.TerrainEffects.Count > 0)
        {
            // An existing list on the map component is kept, and loaded effects are added to it.
            if (newMap.TerrainEffects == null)
            {
                newMap.TerrainEffects = new List<TerrainEffect>();
            }
            for (int i = 0, j = om.TerrainEffects.Count; i < j; i++)
            {
                TerrainEffect oTEffect = GetTerrainEffectFromOpt(go, om.TerrainEffects[i]);
                newMap.TerrainEffects.Add(oTEffect);
            }
        }

        Debug.Log("map 111111");
        return newMap;
    }
    #endregion

    #region="环境特效"

    public static TerrainEffect GetTerrainEffectFromOpt(GameObject parent, Opt_TerrainEffect optEffect)
    {
        // The saved GameObject tag picks which effect object SystemControl supplies; three tags
        // are recognized.
        string tag = optEffect.Tag;
        SystemControl sc = SystemControl.Instance;
        GameObject go = null;
        if (tag == "TERRAINEFFECT_CAODI")
        {
            go = sc.GetGO_TerrainEffect_CaoDi();
        }
        else if (tag == "TERRAINEFFECT_SHAMO")
        {
            go = sc.GetGO_TerrainEffect_ShaMo();
        }
        else if (tag == "TERRAINEFFECT_XUEDI")
        {
            go = sc.GetGO_TerrainEffect_XueDi();
        }
        SetGameObjectTransformInfo(parent, go, optEffect.GO_Info);
        TerrainEffect effect = go.GetComponent<TerrainEffect>();
        // Effect strengths are stored as double in the record and narrowed to float here.
        effect.EffectAttack = (float)optEffect.EffectAttack;
        effect.EffectBinLi = (float)optEffect.EffectBinLi;
        effect.EffectSpeed = (float)optEffect.EffectSpeed;

        // Bin types are saved as their int enum values and cast back one by one onto the
        // component's existing EffectBinTypes list.
        for (int i = 0, j = optEffect.EffectBinTypes.Count; i < j; i++)
        {
            BinType bt = (BinType)(optEffect.EffectBinTypes[i]);
            effect.EffectBinTypes.Add(bt);
        }
        return effect;
    }

    public static Opt_TerrainEffect GetOpt_TerrainEffect(TerrainEffect effect)
    {
        Opt_TerrainEffect optEffect = new Opt_TerrainEffect();
        optEffect.GO_Info = GetOpt_GameObject(effect.gameObject);
        // The tag is saved so GetTerrainEffectFromOpt can pick the matching object kind on load.
        optEffect.Tag = effect.gameObject.tag;
        optEffect.EffectAttack = effect.EffectAttack;
        optEffect.EffectBinLi = effect.EffectBinLi;
        optEffect.EffectSpeed = effect.EffectSpeed;
        optEffect.EffectBinTypes = new List<int>();
        for (int i = 0, j = effect.EffectBinTypes.Count; i < j; i++)
        {
            optEffect.EffectBinTypes.Add((int)(effect.EffectBinTypes[i]));
        }
        return optEffect;
    }

    #endregion

    #region="援兵数据转换"

    public static Opt_AIYuanBing GetOpt_YuanBing(AIYuanBing yuanbing)
    {
        Opt_AIYuanBing oaiyb = new Opt_AIYuanBing();

        oaiyb.GO_Info = GetOpt_GameObject(yuanbing.gameObject);
        oaiyb.Init_AutoZengYuan = yuanbing.Init_AutoZengYuan;
        oaiyb.Init_BinType = yuanbing.Init_BinType;
        // Init_ShiLi is copied as an object, but Opt_AIYuanBing.Serialize writes only its
        // ShiLiType, so it must be set before saving.
        oaiyb.Init_ShiLi = yuanbing.Init_ShiLi;
        oaiyb.Init_ZengYuanBingLiCount = yuanbing.Init_ZengYuanBingLiCount;
        oaiyb.NeareseIsPlayerCastle = yuanbing.NearestCastle_IsPlayerCastle;
        return oaiyb;
    }

    public static AIYuanBing GetYuanBingFromOpt(GameObject parent, Opt_AIYuanBing oaiyb)
    {
        SystemControl sc = SystemControl.Instance;
        GameObject ybGO = sc.GetGO_AIYuanBing();
        SetGameObjectTransformInfo(parent, ybGO, oaiyb.GO_Info);
        AIYuanBing yb = ybGO.GetComponent<AIYuanBing>();
        yb.Init_AutoZengYuan = oaiyb.Init_AutoZengYuan;
        yb.Init_BinType = oaiyb.Init_BinType;
        // The ShiLiConfig is not read back as an object; it is looked up from the saved ShiLiType.
        yb.Init_ShiLi = sc.GetConfig(oaiyb.shiLiType);
        yb.Init_ZengYuanBingLiCount = oaiyb.Init_ZengYuanBingLiCount;
        yb.NearestCastle_IsPlayerCastle = oaiyb.NeareseIsPlayerCastle;
        Debug.Log("yuanbing.NearestCastle_IsPlayerCastle: " + yb.NearestCastle_IsPlayerCastle);
        return yb;
    }
    #endregion

    #region="城池数据转换"

    public static Opt_Castle GetOpt_Castle(Castle castle)
    {
        Opt_Castle ocastle = new Opt_Castle();
        ocastle.GO_Info = GetOpt_GameObject(castle.gameObject);
        ocastle.ID = castle.ID;
        ocastle.InitBingLiCount = castle.InitBingLiCount;
        // The float speed is widened to double for the record; GetCastleFromOpt narrows it back.
        ocastle.InitBingLiSpeed = (double)castle.InitBingLiSpeed;
        ocastle.InitBingType = castle.InitBingType;
        ocastle.InitCastleName = castle.InitCastleName;
        ocastle.InitCastleSize = castle.InitCastleSize;
        // InitConfig and InitWuJiang are kept as references here; Opt_Castle.Serialize reduces
        // them to a ShiLiType and a hero ID (-1 when there is no hero).
        ocastle.InitConfig = castle.InitConfig;
        ocastle.InitWuJiang = castle.InitWuJiang;
        return ocastle;
    }

    public static Castle GetCastleFromOpt(GameObject parent, Opt_Castle ocastle)
    {

        SystemControl sc = SystemControl.Instance;

        GameObject cGO = sc.GetGO_Castle();
        SetGameObjectTransformInfo(parent, cGO, ocastle.GO_Info);

        Castle c = cGO.GetComponent<Castle>();

        c.ID = ocastle.ID;
        c.InitBingLiCount = ocastle.InitBingLiCount;
        c.InitBingLiSpeed = (float)ocastle.InitBingLiSpeed;
        c.InitBingType = ocastle.InitBingType;
        c.InitCastleName = ocastle.InitCastleName;
        c.InitCastleSize = ocastle.InitCastleSize;
        c.InitConfig = sc.GetConfig(ocastle.initShiLi);


        // wjID is the hero ID written by Opt_Castle.Serialize, -1 when the castle had no hero;
        // when the lookup returns null the castle is left without one.
        WuJiang wj = sc.wuJiangMgr.GetWuJiangByID(ocastle.wjID);
        if (wj != null)
        {
            c.InitWuJiang = wj.gameObject;
        }
        else
        {
            c.InitWuJiang = null;
        }
        return c;
    }
    #endregion

    #region="AIConfig 数据转换"

    public static Opt_AIConfig GetOpt_AIConfig(AIConfig aiconfig)
    {
        Opt_AIConfig optConfig = new Opt_AIConfig();
        optConfig.GO_Info = GetOpt_GameObject(aiconfig.gameObject);
        optConfig.Init_AttackInterval_Count = aiconfig.Init_AttackInterval_Count;
        optConfig.Init_AttackInterval_Time = aiconfig.Init_AttackInterval_Time;
        // Opt_AIConfig.Serialize writes only Init_Config's ShiLiType, so this config must be
        // non-null for saving to work.
        optConfig.Init_Config = aiconfig.Init_Config;
        optConfig.Init_EnableAttackAI = aiconfig.Init_EnableAttackAI;
        optConfig.Init_HV = aiconfig.Init_HV;
        optConfig.Init_HVAddSpeed = aiconfig.Init_HVAddSpeed;
        optConfig.Init_HVAddWhenBeAttacked = aiconfig.Init_HVAddWhenBeAttacked;
        optConfig.Init_HVAddWhenNoAimCastle = aiconfig.Init_HVAddWhenNoAimCastle;
        optConfig.Init_HVBeginAttackOtherShiLi = aiconfig.Init_HVBeginAttackOtherShiLi;
        optConfig.Init_HVMinusWhenAttackOtherShiLi = aiconfig.Init_HVMinusWhenAttackOtherShiLi;
        optConfig.Init_HVOnlyAttackOtherShiLi = aiconfig.Init_HVOnlyAttackOtherShiLi;
        return optConfig;
    }

    public static AIConfig GetAIConfigFromOpt(GameObject parent, Opt_AIConfig optConfig)
    {
        SystemControl sc = SystemControl.Instance;
        GameObject aicGO = sc.GetGO_AIConfig();
        SetGameObjectTransformInfo(parent, aicGO, optConfig.GO_Info);
        AIConfig c = aicGO.GetComponent<AIConfig>();
        // All AI tuning values come back as double and are narrowed to float on the component.
        c.Init_AttackInterval_Count = (float)optConfig.Init_AttackInterval_Count;
        c.Init_AttackInterval_Time = (float)optConfig.Init_AttackInterval_Time;
        c.Init_Config = sc.GetConfig(optConfig.shiliType);
        c.Init_EnableAttackAI = optConfig.Init_EnableAttackAI;
        c.Init_HV = (float)optConfig.Init_HV;
        c.Init_HVAddSpeed = (float)optConfig.Init_HVAddSpeed;
        c.Init_HVAddWhenBeAttacked = (float)optConfig.Init_HVAddWhenBeAttacked;
        c.Init_HVAddWhenNoAimCastle = (float)optConfig.Init_HVAddWhenNoAimCastle;
        c.Init_HVBeginAttackOtherShiLi = (float)optConfig.Init_HVBeginAttackOtherShiLi;
        c.Init_HVMinusWhenAttackOtherShiLi = (float)optConfig.Init_HVMinusWhenAttackOtherShiLi;
        c.Init_HVOnlyAttackOtherShiLi = (float)optConfig.Init_HVOnlyAttackOtherShiLi;
        return c;
    }
    #endregion

    #region="GameObject Info 数据转换"

    /// <summary>
    /// Captures only the tag and local transform, so values are relative to the parent at save time
    /// and are restored the same way under the new parent.
    /// </summary>
    public static Opt_GameObject GetOpt_GameObject(GameObject go)
    {
        Opt_GameObject ogo = new Opt_GameObject();
        ogo.Tag = go.tag;
        ogo.LocalPosition = GetOpt_Vector3(go.transform.localPosition);
        ogo.LocalEulerAngles = GetOpt_Vector3(go.transform.localEulerAngles);
        ogo.LocalScale = GetOpt_Vector3(go.transform.localScale);
        return ogo;
    }

    public static void SetGameObjectTransformInfo(GameObject parent, GameObject go, Opt_GameObject optgo)
    {
        // The parent is set before the local values so they are taken relative to the new parent;
        // with a null parent the object keeps its current one.
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = GetVector3FromOpt(optgo.LocalPosition);
        go.transform.localScale = GetVector3FromOpt(optgo.LocalScale);
        go.transform.localEulerAngles = GetVector3FromOpt(optgo.LocalEulerAngles);
    }

    public static Opt_Vector3 GetOpt_Vector3(Vector3 v3)
    {
        Opt_Vector3 ov3 = new Opt_Vector3();
        ov3.X = v3.x;
        ov3.Y = v3.y;
        ov3.Z = v3.z;
        return ov3;
    }

    /// <summary>
    /// Inverse of GetOpt_Vector3: X, Y, Z map straight to x, y, z.
    /// </summary>
    public static Vector3 GetVector3FromOpt(Opt_Vector3 ov3)
    {
        return new Vector3(ov3.X, ov3.Y, ov3.Z);
    }

    #endregion

}

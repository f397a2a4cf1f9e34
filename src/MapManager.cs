/*
 * Keeps the map definitions in memory as one Opt_Maps record and turns them into scene maps on
 * request. The single instance loads the records from a Resources text asset when it is created.
 * SaveMaps converts live Map components through CommonDataTransfer and writes them to
 * Resources/maps.txt under the project data folder. GetMap finds a record by ID and has
 * CommonDataTransfer rebuild the scene objects. InitMap then gathers the map's castles, AIYuanBing
 * objects and AI configs from its children and activates it. The Opt_ record classes at the end
 * define the stored layout for AI configs, AIYuanBing entries, castles and transforms.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DataModel;

public class MapManager
{

    /// <summary>
    /// Null until a maps asset is loaded or SaveMaps runs; GetOpt_Map treats null as holding no
    /// maps.
    /// </summary>
    public Opt_Maps opt_maps;

    private static MapManager instance;
    private string fullFileName = string.Empty;
    private string fileName = "maps.txt";

    #region="singleton"

    private MapManager()
    {
        fullFileName = Path.Combine(Application.dataPath, "Resources");
        fullFileName = Path.Combine(fullFileName, fileName);
        ReadMaps();
    }

    public static MapManager GetInstance()
    {
        // Locking on the type object serializes first-time creation, so concurrent callers get the
        // same instance.
        lock (typeof(MapManager))
        {
            if (instance == null)
            {
                instance = new MapManager();
            }
            return instance;
        }
    }
    #endregion


    #region="map data interface"

    /// <summary>
    /// Replaces the in-memory records with new ones built from the given maps, then overwrites the
    /// file at fullFileName in the array's order.
    /// </summary>
    public void SaveMaps(Map[] maps)
    {


        opt_maps = new Opt_Maps();

        for (int i = 0; i < maps.Length; i++)
        {
            Opt_Map om = CommonDataTransfer.GetOpt_Map(maps[i]);
            opt_maps.Maps.Add(om);
        }
        Writer w = new Writer(fullFileName);
        w.Write(opt_maps);
        w.Close();
    }

    public void ReadMaps()
    {
        // Resources.Load takes the name without extension, so "maps" refers to the maps.txt asset
        // under Resources; when no asset exists, opt_maps keeps its previous value.
        TextAsset ta = Resources.Load("maps") as TextAsset;
        if (ta != null)
        {
            MemoryStream ms = new MemoryStream(ta.bytes);
            Reader r = new Reader(ms);
            opt_maps = (Opt_Maps)r.Read(new Opt_Maps());
            r.Close();
            ms.Close();
        }
    }


    #endregion

    #region="other funcitons"

    /// <summary>
    /// GetOpt_Map returns null for an unknown id, so the id must exist in the loaded records.
    /// </summary>
    public Map GetMap(int id)
    {
        Opt_Map om = GetOpt_Map(id);
        Debug.Log("GetMap(int id): " + id);
        Map map = CommonDataTransfer.GetMapFromOpt(om);
        InitMap(map);
        Debug.Log("GetMap(int id) end");
        return map;
    }

    private void InitMap(Map map)
    {
        GameObject mapGO = map.gameObject;
        // The castle list is rebuilt from the Castle components now under the map, replacing the
        // list GetMapFromOpt filled.
        map.Castles = new List<Castle>();
        Component[] castles = mapGO.GetComponentsInChildren(typeof(Castle));
        for (int i = 0; i < castles.Length; i++)
        {
            map.Castles.Add((Castle)castles[i]);
        }

        map.PlayerInitCastles = new List<Castle>();
        map.OtherInitCastles = new List<Castle>();
        // Castles are split by ShiLiType: Shu castles go to PlayerInitCastles, all others to
        // OtherInitCastles; for castles of Shu, Wei and Shu that gives two and one.
        for (int i = 0; i < map.Castles.Count; i++)
        {
            Castle c = map.Castles[i];
            if (c.InitConfig.ShiLiType == ShiLiType.Shu)
            {
                map.PlayerInitCastles.Add(c);
            }
            else
            {
                map.OtherInitCastles.Add(c);
            }
        }

        bool isWuJiangCastle = false;
        for (int i = 0; i < map.Castles.Count; i++)
        {
            Castle c = map.Castles[i];
            // The flag is set only when at least one non-Shu castle starts with a hero.
            if (c.InitConfig.ShiLiType != ShiLiType.Shu && c.InitWuJiang != null)
            {
                isWuJiangCastle = true;
                break;
            }
        }
        // The UICastle flag is only ever switched on here, so a map without such a castle leaves
        // its current IsWuJiangCastle value untouched.
        if (isWuJiangCastle && map.UICastle != null)
        {
            map.UICastle.IsWuJiangCastle = isWuJiangCastle;
        }

        // Each AIYuanBing under the map is linked to the castle nearest its world position and
        // collected into a new list.
        AIYuanBing[] ybs = map.GetComponentsInChildren<AIYuanBing>();
        map.AIYuanBings = new List<AIYuanBing>();
        if (ybs != null && ybs.Length > 0)
        {
            for (int i = 0; i < ybs.Length; i++)
            {
                AIYuanBing yb = ybs[i];
                Castle nearestCastle = GetNearestCastle(map, yb.transform.position);
                yb.NearestCastle = nearestCastle;
                map.AIYuanBings.Add(yb);
            }
        }

        // AIConfigs is replaced only when at least one component is found; otherwise the list set
        // during loading is kept.
        AIConfig[] confs = map.GetComponentsInChildren<AIConfig>();
        if (confs != null && confs.Length > 0)
        {
            map.AIConfigs = new List<AIConfig>();
            for (int i = 0; i < confs.Length; i++)
            {
                AIConfig ac = confs[i];
                map.AIConfigs.Add(ac);
            }
        }

        // Activation comes last, after all lists and links are set.
        mapGO.SetActiveRecursively(true);
    }

    /// <summary>
    /// Linear search by world distance that reads Castles[0] first, so the map needs at least one
    /// castle. Ties keep the earlier castle because the test is strictly less: distances 5, 3, 3
    /// pick the second castle.
    /// </summary>
    private static Castle GetNearestCastle(Map map, Vector3 ybPos)
    {
        Castle nearestCastle = map.Castles[0];
        float nearestDistance = Vector3.Distance(nearestCastle.gameObject.transform.position, ybPos);

        for (int i = 1; i < map.Castles.Count; i++)
        {
            float distance = Vector3.Distance(map.Castles[i].transform.position, ybPos);
            if (distance < nearestDistance)
            {
                nearestCastle = map.Castles[i];
                nearestDistance = distance;
            }
        }
        return nearestCastle;
    }

    public Opt_Map GetOpt_Map(int id)
    {
        if (opt_maps != null && opt_maps.Maps != null)
        {
            // i holds the count and j is the index; the first record with a matching ID wins.
            for (int i = opt_maps.Maps.Count, j = 0; j < i; j++)
            {
                if (opt_maps.Maps[j].ID == id)
                {
                    return opt_maps.Maps[j];
                }
            }
        }
        return null;
    }

    #endregion

}




/// <summary>
/// Serialize and Deserialize must list fields in the same order. Init_Config is written only as its
/// int ShiLiType and read back into shiliType, leaving Init_Config null after loading;
/// GetAIConfigFromOpt resolves the config from that type.
/// </summary>
public class Opt_AIConfig : ISerializable
{
    public Opt_GameObject GO_Info = null;
    public ShiLiConfig Init_Config = null;
    public ShiLiType shiliType;
    public double Init_HV = 0;
    public double Init_HVAddSpeed = 0;
    public double Init_HVAddWhenBeAttacked = 0;
    public double Init_HVAddWhenNoAimCastle = 0;
    public double Init_HVBeginAttackOtherShiLi = 0;
    public double Init_HVOnlyAttackOtherShiLi = 0;
    public double Init_HVMinusWhenAttackOtherShiLi = 0;
    public double Init_AttackInterval_Time = 0;
    public double Init_AttackInterval_Count = 0;
    public bool Init_EnableAttackAI = true;

    public ISerializable New()
    {
        return new Opt_AIConfig();
    }
    public void Serialize(Writer w)
    {
        w.Write(GO_Info);
        w.Write(Init_AttackInterval_Count);
        w.Write(Init_AttackInterval_Time);
        w.Write((int)Init_Config.ShiLiType);
        w.Write(Init_EnableAttackAI);
        w.Write(Init_HV);
        w.Write(Init_HVAddSpeed);
        w.Write(Init_HVAddWhenBeAttacked);
        w.Write(Init_HVAddWhenNoAimCastle);
        w.Write(Init_HVBeginAttackOtherShiLi);
        w.Write(Init_HVMinusWhenAttackOtherShiLi);
        w.Write(Init_HVOnlyAttackOtherShiLi);

    }
    public void Deserialize(Reader r)
    {
        GO_Info = (Opt_GameObject)r.Read(new Opt_GameObject());
        Init_AttackInterval_Count = r.ReadDouble();
        Init_AttackInterval_Time = r.ReadDouble();
        shiliType = (ShiLiType)r.ReadInt();
        Init_EnableAttackAI = r.ReadBool();
        Init_HV = r.ReadDouble();
        Init_HVAddSpeed = r.ReadDouble();
        Init_HVAddWhenBeAttacked = r.ReadDouble();
        Init_HVAddWhenNoAimCastle = r.ReadDouble();
        Init_HVBeginAttackOtherShiLi = r.ReadDouble();
        Init_HVMinusWhenAttackOtherShiLi = r.ReadDouble();
        Init_HVOnlyAttackOtherShiLi = r.ReadDouble();
    }
}
/// <summary>
/// Same pattern as Opt_AIConfig: Init_ShiLi is written as its ShiLiType and read back as shiLiType
/// for GetYuanBingFromOpt to resolve; BinType is stored as an int.
/// </summary>
public class Opt_AIYuanBing : ISerializable
{
    public Opt_GameObject GO_Info = null;
    public bool Init_AutoZengYuan = true;
    public int Init_ZengYuanBingLiCount = 0;
    public BinType Init_BinType;
    public ShiLiConfig Init_ShiLi = null;
    public ShiLiType shiLiType;
    public bool NeareseIsPlayerCastle = false;
    public ISerializable New()
    {
        return new Opt_AIYuanBing();
    }
    public void Serialize(Writer w)
    {
        w.Write(GO_Info);
        w.Write(Init_AutoZengYuan);
        w.Write((int)Init_BinType);
        w.Write((int)Init_ShiLi.ShiLiType);
        w.Write(Init_ZengYuanBingLiCount);
        w.Write(NeareseIsPlayerCastle);
    }
    public void Deserialize(Reader r)
    {
        GO_Info = (Opt_GameObject)r.Read(new Opt_GameObject());
        Init_AutoZengYuan = r.ReadBool();
        Init_BinType = (BinType)r.ReadInt();
        this.shiLiType = (ShiLiType)r.ReadInt();
        Init_ZengYuanBingLiCount = r.ReadInt();
        NeareseIsPlayerCastle = r.ReadBool();
    }
}
public class Opt_Castle : ISerializable
{
    public int ID = 0;
    public Opt_GameObject GO_Info = null;
    public BinType InitBingType;
    public int InitBingLiCount = 0;
    public double InitBingLiSpeed = 0f;
    public GameObject InitWuJiang = null;
    public int wjID;
    public ShiLiConfig InitConfig = null;
    public ShiLiType initShiLi;
    public string InitCastleName;
    public CastleSize InitCastleSize;
    public ISerializable New()
    {
        return new Opt_Castle();
    }
    public void Serialize(Writer w)
    {
        w.Write(ID);
        w.Write(GO_Info);
        w.Write(InitBingLiCount);
        w.Write(InitBingLiSpeed);
        w.Write((int)InitBingType);
        w.Write(InitCastleName);
        w.Write((int)InitCastleSize);
        w.Write((int)InitConfig.ShiLiType);
        // The hero object is reduced to its WuJiang ID, with -1 written when the castle has none;
        // Deserialize reads this into wjID, not InitWuJiang.
        if (InitWuJiang != null)
        {
            WuJiang wj = InitWuJiang.GetComponent<WuJiang>();
            w.Write(wj.ID);
        }
        else
        {
            w.Write(-1);
        }

    }
    public void Deserialize(Reader r)
    {
        ID = r.ReadInt();
        GO_Info = (Opt_GameObject)r.Read(new Opt_GameObject());
        InitBingLiCount = r.ReadInt();
        InitBingLiSpeed = r.ReadDouble();
        InitBingType = (BinType)r.ReadInt();
        InitCastleName = r.ReadString();
        InitCastleSize = (CastleSize)r.ReadInt();
        initShiLi = (ShiLiType)r.ReadInt();
        wjID = r.ReadInt();
    }
}
/// <summary>
/// Written as the tag, then position, rotation and scale; each vector is a nested record read into
/// a fresh Opt_Vector3.
/// </summary>
public class Opt_GameObject : ISerializable
{
    public string Tag;
    public Opt_Vector3 LocalPosition;
    public Opt_Vector3 LocalEulerAngles;
    public Opt_Vector3 LocalScale;
    public ISerializable New()
    {
        return new Opt_GameObject();
    }
    public void Serialize(Writer w)
    {
        w.Write(Tag);
        w.Write(LocalPosition);
        w.Write(LocalEulerAngles);
        w.Write(LocalScale);
    }
    public void Deserialize(Reader r)
    {
        Tag = r.ReadString();
        LocalPosition = (Opt_Vector3)r.Read(new Opt_Vector3());
        LocalEulerAngles = (Opt_Vector3)r.Read(new Opt_Vector3());
        LocalScale = (Opt_Vector3)r.Read(new Opt_Vector3());
    }
}

/*
 * Holds saved game data: a coin count, a flag, and lists of records that appear to describe heroes
 * and levels. It writes and reads this data through the DataModel Writer/Reader pair. Each class
 * implements ISerializable: New supplies a blank instance for Reader.Read and ReadList to fill.
 * Serialize and Deserialize must visit the same fields in the same order, because the stream
 * carries bare values with no field names. CommonData nests one WuJiangDatas and one
 * GuangKaiDatas, and each of those writes a list of its element records.
 */
using UnityEngine;
using System.Collections.Generic;
using DataModel;

public class CommonData : ISerializable
{
    public bool IsKaiTong = false;
    /// <summary>
    /// The coin count is kept in MemoryDataSecurity under the key "CommonData_CoinCount" rather
    /// than in a field, so every CommonData instance reads and writes the same stored value.
    /// </summary>
    public int CoinCount
    {
        get
        {
            return MemoryDataSecurity.GetData_Int("CommonData_CoinCount");
        }
        set
        {
            MemoryDataSecurity.SaveData_Int("CommonData_CoinCount", value);
        }
    }
    public WuJiangDatas WJdatas;
    public GuangKaiDatas GKDatas;

    public ISerializable New()
    {
        return new CommonData();
    }
    public void Serialize(Writer w)
    {
        w.Write(CoinCount);
        w.Write(IsKaiTong);
        w.Write(WJdatas);
        w.Write(GKDatas);
    }
    public void Deserialize(Reader r)
    {
        CoinCount = r.ReadInt();
        IsKaiTong = r.ReadBool();
        // Read is given a fresh empty instance to fill, and the cast expects a WuJiangDatas at
        // this point in the stream, right after the bool.
        WJdatas = (WuJiangDatas)r.Read(new WuJiangDatas());
        GKDatas = (GuangKaiDatas)r.Read(new GuangKaiDatas());
    }
}
public class GuangKaiData : ISerializable
{

    public int ID;
    public bool InitIsLock;
    public bool IsAttackSucess;
    public int Stars;

    public ISerializable New()
    {
        return new GuangKaiData();
    }
    public void Serialize(Writer w)
    {
        w.Write(ID);
        w.Write(InitIsLock);
        w.Write(IsAttackSucess);
        w.Write(Stars);
    }
    public void Deserialize(Reader r)
    {
        ID = r.ReadInt();
        InitIsLock = r.ReadBool();
        IsAttackSucess = r.ReadBool();
        Stars = r.ReadInt();
    }
}
public class GuangKaiDatas : ISerializable
{
    public int DefaultGuangKaiID = -1;
    public List<GuangKaiData> datas;

    public ISerializable New()
    {
        return new GuangKaiDatas();
    }
    public void Serialize(Writer w)
    {
        w.Write(DefaultGuangKaiID);
        w.Write(datas);
    }
    public void Deserialize(Reader r)
    {
        DefaultGuangKaiID = r.ReadInt();
        // The GuangKaiData passed in tells ReadList which element type to build for each entry.
        datas = r.ReadList<GuangKaiData>(new GuangKaiData());
    }
}
public class WuJiangData : ISerializable
{
    public int ID;
    public bool Init_IsLock;
    public bool Init_IsBuyed;
    public bool Init_InChuZhengList = false;
    public int Init_InChuZhengListIndex;
    public ISerializable New()
    {
        return new WuJiangData();
    }
    public void Serialize(Writer w)
    {
        w.Write(ID);
        w.Write(Init_IsLock);
        w.Write(Init_IsBuyed);
        w.Write(Init_InChuZhengList);
        w.Write(Init_InChuZhengListIndex);
    }
    public void Deserialize(Reader r)
    {
        ID = r.ReadInt();
        Init_IsLock = r.ReadBool();
        Init_IsBuyed = r.ReadBool();
        Init_InChuZhengList = r.ReadBool();
        Init_InChuZhengListIndex = r.ReadInt();
    }
}
public class WuJiangDatas : ISerializable
{
    public List<WuJiangData> wujiangsData;

    public ISerializable New()
    {
        return new WuJiangDatas();
    }
    public void Serialize(Writer w)
    {
        w.Write(wujiangsData);
    }
    public void Deserialize(Reader r)
    {
        wujiangsData = r.ReadList<WuJiangData>(new WuJiangData());
    }
}

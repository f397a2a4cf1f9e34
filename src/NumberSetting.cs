/*
 * Supplies glyph objects for drawing numbers. It maps a character or index to one of NumberPrefabs
 * and takes the object from the shared MyPool under a key built from SettingID and that index. It
 * also reports how wide a run of glyphs is, for NumberShow to align them.
 */
using UnityEngine;

public class NumberSetting : MonoBehaviour
{
    public string LayerName = "Default";
    /// <summary>
    /// -1000 marks the layer as not yet resolved, letting GetNumber resolve it when called before
    /// Start.
    /// </summary>
    public int layer = -1000;
    string settingId = null;
    public int SettingID = 0;
    public bool IsToolKit = false;
    public GameObject[] NumberPrefabs;
    public float ScaleWidth;
    public float NumberWidth;
    public float NumberHeight;
    public float NumberZLength;

    MyPool poolIns = null;
    // Use this for initialization
    void Start()
    {
        poolIns = MyPool.GetInstance();
        GetLayer();
    }

    void GetLayer()
    {
        if (LayerName != null && LayerName != string.Empty)
        {
            layer = LayerMask.NameToLayer(LayerName);
        }
        else
        {
            layer = LayerMask.NameToLayer("Default");
        }
    }

    /// <summary>
    /// 获取一个数字
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public GameObject GetNumber(char c)
    {
        // GetNumber may run before this component's Start, so the pool and layer are fetched here
        // on demand.
        if (poolIns == null)
        {
            poolIns = MyPool.GetInstance();
        }
        if (layer == -1000)
        {
            GetLayer();
        }

        int index = 0;
        // ':' maps to 10, '.' to 11 and '0' to '9' parse to 0 to 9, so NumberPrefabs needs at
        // least twelve entries; any other character, such as '-', makes int.Parse throw.
        if (c == ':')
        {
            index = 10;
        }
        else if (c == '.')
        {
            index = 11;
        }
        else
        {
            index = int.Parse(c.ToString());
        }
        // Pool key joins SettingID and index with a separator, so setting 1 digit 11 ("NUMBER1_11")
        // and setting 11 digit 1 ("NUMBER11_1") keep their own glyphs.
        return poolIns.GetGameObject("NUMBER" + SettingID + "_" + index.ToString(), NumberPrefabs[index]);
    }

    /// <summary>
    /// 获取一个数字
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public GameObject GetNumber(int i)
    {
        if (poolIns == null)
        {
            poolIns = MyPool.GetInstance();
        }
        if (layer == -1000)
        {
            GetLayer();
        }

        return poolIns.GetGameObject("NUMBER" + SettingID + "_" + i.ToString(), NumberPrefabs[i]);
    }

    /// <summary>
    /// 释放一个数字
    /// </summary>
    /// <param name="go"></param>
    public void FreeNumber(GameObject go)
    {
        // Needs poolIns, which only Start or a GetNumber call sets.
        poolIns.FreeGameObject(go);
    }

    /// <summary>
    /// 获取一串数字的总宽度
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public float GetNumberWidth(int number)
    {
        var width = this.NumberWidth;
        // Every character counts as one NumberWidth: 305 with NumberWidth 0.1 gives 3 × 0.1 = 0.3,
        // and the minus sign of a negative number counts too.
        int strLen = number.ToString().Length;

        return width* strLen;
    }

    public float GetNumberWidth(string strNumbers)
    {
        var width = this.NumberWidth;
        int strLen = strNumbers.Length;
        
        return width * strLen;
    }
}

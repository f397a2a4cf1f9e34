/*
 * Spawns a FangZheng group for a set Config and type. ChuBing plays a sound, takes a game object
 * from SystemControl.GetGO_FangZheng and places it just above this object. It then initializes the
 * group with Init_ZengYuanBingLiCount troops and NearestCastle, and Reset clears HaveZhenYuaned.
 */
using UnityEngine;

public class AIYuanBing : MonoBehaviour
{
    public int Init_ZengYuanBingLiCount;
    public BinType Init_BinType;
    public ShiLiConfig Init_ShiLi;
    public Castle NearestCastle;
    public bool NearestCastle_IsPlayerCastle;
    public bool HaveZhenYuaned ;
    public bool Init_AutoZengYuan = true;
    private float time = 0.5f;
    private void Start()
    {
    }
    public void ChuBing()
    {
        MusicManager.Instance.PlayYingXiao_YuanBing();
        GameObject go = SystemControl.Instance.GetGO_FangZheng();
        FangZheng fangzheng = go.GetComponent<FangZheng>();

        Vector3 tmppos = this.transform.position;
        tmppos.y += 0.01f;
        go.transform.position = tmppos;

        fangzheng.Init(Init_ShiLi, null, Init_ZengYuanBingLiCount, Init_BinType, NearestCastle);
    }

    public void Reset()
    {
        HaveZhenYuaned = false;
    }
}

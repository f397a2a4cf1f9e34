/*
 * A trigger zone that changes formations of chosen unit types. A FANGZHENG-tagged object entering
 * it receives this effect when its type is in EffectBinTypes, and leaving removes it. Exit uses
 * the same filter, so while the list stays unchanged, only formations that could have received the
 * effect get the removal call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 地形特效
/// </summary>
public class TerrainEffect : MonoBehaviour
{
    // 兵种
    public List<BinType> EffectBinTypes = new List<BinType>();

    public float EffectSpeed;
    public float EffectAttack;
    public float EffectBinLi;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FANGZHENG")
        {
            FangZheng fz = other.gameObject.GetComponent<FangZheng>();
            BinType type = fz.binType;
            // 方阵兵种符合 场景兵种过滤
            if (this.EffectBinTypes.Contains(type))
            {
                fz.TerrainEffect_On(this);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FANGZHENG")
        {
            FangZheng fz = other.gameObject.GetComponent<FangZheng>();
            BinType type = fz.binType;
            if (this.EffectBinTypes.Contains(type))
            {
                fz.TerrainEffect_Off();
            }
        }
    }
}

/*
 * Manages a group of selectable ChuBingCao buttons where only one shows as selected at a time.
 * Each slot displays its ChuBingCount. The static CurrentChuBingCao records which slot is
 * selected.
 */
using UnityEngine;

public class ChuBingCao : MonoBehaviour
{
    
    public UIStateToggleBtn ToggleButton;
    public NumberShow NumberShowObj;

    public int ChuBingCount;

    public const string Const_ChuBingCao = "";

    public static ChuBingCao[] ChuBingCaos;
    public static ChuBingCao CurrentChuBingCao;

    public bool IsSelect;
    void Start()
    {
        // Only the first instance to run Start fills the static array. Objects created after that
        // are never added to it.
        if (ChuBingCaos == null)
        {
            ChuBingCaos = (ChuBingCao[])GameObject.FindObjectsOfType(typeof(ChuBingCao));
            ResetAll();
        }
        NumberShowObj.DrawNumbers_DefaultPos(ChuBingCount);
    }

    void Update()
    {
    }

    /// <summary>
    /// The previously selected slot is cleared before this one's Reset makes it CurrentChuBingCao.
    /// </summary>
    public void Select()
    {
        IsSelect = true;
        if (CurrentChuBingCao != null && CurrentChuBingCao != this)
        {
            CurrentChuBingCao.UnSelect();
        }
        Reset();
    }

    public void UnSelect()
    {
        IsSelect = false;
        Reset();
    }

    public void Reset()
    {
        if (IsSelect)
        {
            ToggleButton.SetToggleState("Select");
            CurrentChuBingCao = this;
        }
        else
        {
            ToggleButton.SetToggleState("UnSelect");
        }
    }

    public static void ResetAll()
    {
        if (ChuBingCaos != null)
        {
            for (int i = 0; i < ChuBingCaos.Length; i++)
            {
                ChuBingCaos[i].Reset();
            }
        }
    }
}

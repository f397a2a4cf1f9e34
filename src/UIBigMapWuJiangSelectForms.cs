/*
 * Plays the selection panel's zoom animations. When the first one ends, it invalidates the three
 * scroll lists at 0.
 */
using UnityEngine;

public class UIBigMapWuJiangSelectForms : MonoBehaviour
{

    public ZoomAnimFromZero[] zoomFromZeros;

    public UIScrollList ChuZhengList;
    public UIScrollList WuJiangList;
    public UIScrollList WuJiangDetailList;

	void Start () {
        this.zoomFromZeros[0].event_ZoomAnimEnd += new delegate_ZoomAnimEnd(playend);
    }

    private void playend()
    {
        this.ChuZhengList.Invalid(0f);
        this.WuJiangList.Invalid(0f);
        this.WuJiangDetailList.Invalid(0f);
    }

    /// <summary>
    /// Restarts every zoom with Init(0.3f); they all start at once rather than in sequence.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < zoomFromZeros.Length; i++)
        {
            ZoomAnimFromZero zoomFromZero = zoomFromZeros[i];
            zoomFromZero.Init(0.3f);
            zoomFromZero.Play();
        }
    }
}

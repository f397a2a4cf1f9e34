/*
 * Shows the start-of-game tip screen: a title and chapter label for the current map, up to three
 * lines of tip text, and a chain of zoom animations. Start subscribes eventZoomEnd to every zoom.
 * Init resets the zooms and plays only the first, and each end event starts the next, so they play
 * one after another until the array runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGameStartTip : MonoBehaviour
{
    public tk2dTextMesh Title;
    public tk2dTextMesh Level;
    public LoadingAnim Anim;
    public tk2dTextMesh Tip1;
    public tk2dTextMesh Tip2;
    public tk2dTextMesh Tip3;
    public ZoomAnimFromZero[] zooms;

    /// <summary>
    /// Index of the zoom currently playing in the chain.
    /// </summary>
    private int currentZoomIndex = 0;

    private float currentAlpha = 0;

    private UIGameStartTipStep CurrentStep;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < this.zooms.Length; i++)
        {
            this.zooms[i].event_ZoomAnimEnd += new delegate_ZoomAnimEnd(this.eventZoomEnd);
        }
    }

    private void eventZoomEnd()
    {
        currentZoomIndex++;
        if (currentZoomIndex < this.zooms.Length)
        {
            this.zooms[currentZoomIndex].Play();
        }
    }

    void Update()
    {
    }

    public void Init(string tip)
    {
        this.Anim.Init();

        this.currentAlpha = 0f;

        // The tip is cut by CommonFuns.GetSubStrings with 6. Only the first three pieces are
        // shown, and lines without a piece are set empty. Example: two pieces fill Tip1 and Tip2
        // and clear Tip3.
        List<string> subStrings = CommonFuns.GetSubStrings(tip, 6);

        int maxTipLayer = 3;
        int subStringCount = subStrings.Count;
        for (int i = 0; i < maxTipLayer; i++)
        {
            if (i < subStringCount)
            {
                if (i == 0)
                {
                    CommonFuns.SetText(this.Tip1, subStrings[0]);
                }
                else if (i == 1)
                {
                    CommonFuns.SetText(this.Tip2, subStrings[1]);
                }
                else if (i == 2)
                {
                    CommonFuns.SetText(this.Tip3, subStrings[2]);
                }
            }
            else
            {
                if (i == 0)
                {
                    CommonFuns.SetText(this.Tip1, string.Empty);
                }
                else if (i == 1)
                {
                    CommonFuns.SetText(this.Tip2, string.Empty);
                }
                else if (i == 2)
                {
                    CommonFuns.SetText(this.Tip3, string.Empty);
                }
            }
        }

        for (int i = 0; i < this.zooms.Length; i++)
        {
            this.zooms[i].Init(0.3f);
        }

        this.currentZoomIndex = 0;
        this.zooms[currentZoomIndex].Play();
        
        // Title and chapter come from the Opt_Map for Map.Instance.ID, and Commit follows each
        // text change so the mesh shows the new text.
        int id = Map.Instance.ID;
        Opt_Map map = MapManager.GetInstance().GetOpt_Map(id);
        this.Title.text = map.Init_Title;
        this.Title.Commit();
        string text = "第" + arbChange.GetChsNumber(id) + "章";
        this.Level.text = text;
        this.Level.Commit();
    }
}

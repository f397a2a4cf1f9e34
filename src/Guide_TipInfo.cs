/*
 * Shows a title and splits the content into lines with CommonFuns.GetSubStrings, using 12 as the
 * length per line. Each SpriteText in go_Contents gets one piece in order. Lines without a piece
 * are blanked, and pieces beyond the last line are not shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Guide_TipInfo : MonoBehaviour
{
    public SpriteText go_title;
    public List<SpriteText> go_Contents;

    private const int contentLengthOneLine = 12;

    public void Init(string title, string content)
    {
        go_title.Text = title;

        List<string> contents = CommonFuns.GetSubStrings(content, contentLengthOneLine);
        int contentCount = contents.Count;
        int lineCount = go_Contents.Count;
        for (int i = 0; i < lineCount; ++i)
        {
            if (i < contentCount)
            {
                go_Contents[i].Text = contents[i];
            }
            else
            {
                go_Contents[i].Text = string.Empty;
            }
        }
    }
}

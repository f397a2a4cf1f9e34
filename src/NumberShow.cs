/*
 * Draws a number as a row of pooled glyph objects under NumberPosition, taken from Setting. Both
 * draw methods follow the same steps: skip if value and alpha match the last draw, free the old
 * glyphs, work out the first glyph's x from Align and the total width, then place each glyph one
 * NumberWidth right of the one before. The previous-value fields are the cache behind that skip.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberShow : MonoBehaviour
{
    public List<GameObject> CurrentNumbers;
    public GameObject NumberPosition;
    public NumberShowAlign Align = NumberShowAlign.Middle;
    public NumberSetting Setting;
    /// <summary>
    /// Because previousAlpha also starts at 0, a fresh instance given DrawNumbers(-1, ..., 0) or
    /// DrawStringNumber("", ..., 0) returns without drawing.
    /// </summary>
    public int previousNumber = -1;
    public string previousStrNumber = string.Empty;
    float previousAlpha = 0;

    // Use this for initialization
    void Start()
    {

    }

    void InitNumbersContainer()
    {
        if (CurrentNumbers == null)
        {
            CurrentNumbers = new List<GameObject>();
        }
    }

    /// <summary>
    /// Hands each glyph back to Setting's pool before emptying the list, so no glyph stays on
    /// screen after a redraw.
    /// </summary>
    void ClearCurrentNumbers()
    {
        if (CurrentNumbers != null)
        {
            if (CurrentNumbers != null)
            {
                for (int i = 0; i < CurrentNumbers.Count; i++)
                {
                    var item = CurrentNumbers[i];
                    Setting.FreeNumber(item);
                }

                CurrentNumbers.Clear();
            }
        }
    }

    GameObject GetNumberGameObject(int i)
    {
        return Setting.GetNumber(i);
    }

    GameObject GetNumberGameObject(char c)
    {
        return Setting.GetNumber(c);
    }

    public void DrawNumbers_DefaultPos_A(int number, float alpha)
    {
        var pos = NumberPosition.transform.position;
        DrawNumbers(number, pos.x, pos.y, pos.z, alpha);
    }
    public void DrawNumbers_DefaultPos(int number)
    {
        var pos = NumberPosition.transform.position;
        DrawNumbers(number, pos.x, pos.y, pos.z, 1);
    }

    public void DrawStringNumber_DefaultPos(string strNumber)
    {
        var pos = NumberPosition.transform.position;
        DrawStringNumber(strNumber, pos.x, pos.y, pos.z, 1);
    }

    public void DrawStringNumber_DefaultPos_A(string strNumber, float alpha)
    {
        var pos = NumberPosition.transform.position;
        DrawStringNumber(strNumber, pos.x, pos.y, pos.z, alpha);
    }

    public void DrawStringNumber(string strNumber, float centerx, float centery, float centerz, float alpha)
    {
        if (strNumber == previousStrNumber && this.previousAlpha == alpha)
        {
            return;
        }
        previousAlpha = alpha;
        previousStrNumber = strNumber;
        // Clearing the other cache field makes a later DrawNumbers call redraw, even for the
        // number shown before this string.
        previousNumber = -1;

        ClearCurrentNumbers();

        float startX = centerx;
        float y = centery;

        var chars = strNumber.ToCharArray();
        var stretchWidth = Setting.GetNumberWidth(strNumber);
        // Left alignment keeps startX at centerx, so the first glyph is placed there.
        if(Align == NumberShowAlign.Left)
        {
            
        }
        else if (Align == NumberShowAlign.Middle)
        {
            // Glyph positions are glyph centres, hence the half glyph added back. Example: three
            // glyphs of width 0.1 at centerx 0 give startX = 0 - 0.15 + 0.05 = -0.1 and centres at
            // -0.1, 0 and 0.1.
            startX = centerx - stretchWidth / 2f + Setting.NumberWidth / 2;
        }
        else if (Align == NumberShowAlign.Right)
        {
            // As above, half a glyph is added back, so the last glyph's right edge sits on centerx.
            startX = centerx - stretchWidth + Setting.NumberWidth / 2;
        }

        if (CurrentNumbers == null)
        {
            InitNumbersContainer();
        }
        for (int i = 0; i < chars.Length; i++)
        {
            var c = chars[i];
            var numObj = GetNumberGameObject(c);

            numObj.transform.parent = NumberPosition.transform;

            var position = numObj.transform.position;
            position.x = startX + i * Setting.NumberWidth;
            if (c == '.')
            {
                // A '.' glyph is lowered by half of NumberHeight and raised by half its own scale
                // y, so it sits lower than the other glyphs when it is shorter than NumberHeight.
                position.y = y - Setting.NumberHeight / 2f + 0.001f + numObj.transform.localScale.y / 2;
            }
            else
            {
                position.y = y + 0.001f;
            }
            // Each glyph is moved 0.001 off the given y and z, so it is not placed exactly on the
            // plane passed in.
            position.z = centerz - 0.001f;
            numObj.transform.position = position;

            // Alpha is applied only to toolkit glyphs and only when it differs from the sprite's
            // current alpha; other glyphs ignore it.
            if (Setting.IsToolKit)
            {
                var tkSprite = CommonFuns.Gettk2dSprite(numObj);
                var color = tkSprite.color;
                if (color.a != alpha)
                {
                    color.a = alpha;
                    tkSprite.color = color;
                }
            }

            CurrentNumbers.Add(numObj);
        }
    }



    /// <summary>
    /// 根据提供的centerx和对齐方式绘制数字
    /// </summary>
    /// <param name="number"></param>
    /// <param name="centerx"></param>
    /// <param name="centery"></param>
    /// <param name="centerz"></param>
    /// <param name="a"></param>
    public void DrawNumbers(int number, float centerx, float centery, float centerz, float a)
    {
        if (previousNumber == number && this.previousAlpha == a)
        {
            return;
        }
        previousAlpha = a;
        previousNumber = number;
        previousStrNumber = string.Empty;

        ClearCurrentNumbers();

        float startX = centerx;
        float y = centery;

        // Each element is used as a prefab index by Setting.GetNumber(int), while the width comes
        // from the decimal text of number.
        var numsContainer = CommonFuns.GetNumbers(number);
        var stretchWidth = Setting.GetNumberWidth(number);
        if (Align == NumberShowAlign.Left)
        {

        }
        else if (Align == NumberShowAlign.Middle)
        {
            startX = centerx - stretchWidth / 2f + Setting.NumberWidth / 2;
        }
        else if (Align == NumberShowAlign.Right)
        {
            startX = centerx - stretchWidth + Setting.NumberWidth / 2;
        }

        if (CurrentNumbers == null)
        {
            InitNumbersContainer();
        }
        for (int i = 0; i < numsContainer.Count; i++)
        {
            var item = numsContainer[i];
            var numObj = GetNumberGameObject(item);

            numObj.transform.parent = NumberPosition.transform;

            var position = numObj.transform.position;
            position.x = startX + i * Setting.NumberWidth;
            position.y = y + 0.001f;
            position.z = centerz - 0.001f;
            numObj.transform.position = position;

            if (Setting.IsToolKit)
            {
                var tkSprite = CommonFuns.Gettk2dSprite(numObj);
                var color = tkSprite.color;
                if (color.a != a)
                {
                    color.a = a;
                    tkSprite.color = color;
                }
            }

            CurrentNumbers.Add(numObj);
        }
    }

    /// <summary>
    /// Resets both cached values so the next draw always rebuilds, then frees the glyphs.
    /// </summary>
    public void Dispose()
    {
        previousNumber = -1;
        previousStrNumber = string.Empty;
        ClearCurrentNumbers();
    }
}

/*
 * Shows a type icon on a tk2dSprite and can cross-fade it to another type. ResetBintype caches the
 * sprite, shows the icon for a type at full alpha and stops any fade. ResetBinType_DoChange shows
 * the old type, then starts a three-step fade that Update runs through CurrentIndex. The steps are
 * fade out, then swap the sprite by the name from AppConfig.GetBinName, then fade in.
 */
using UnityEngine;

public class BingTypeControl : MonoBehaviour {
    public Transform BinType;

    private tk2dSprite bintypeSprite;

    private bool doAnim = false;
    private BinType oldBinType;
    private BinType newBinType;
    private int CurrentIndex = 0;
    
    /// <summary>
    /// Alpha change per second; a full fade out or in takes about 0.67 s.
    /// </summary>
    private float alphaSpeed = 1.5f;

    void Start ()
    {
	    
	}

    void Update()
    {
        if (doAnim)
        {
            if (CurrentIndex == 0)
            {
                Color color = bintypeSprite.color;
                color.a -= Time.deltaTime * alphaSpeed;
                if (color.a <= 0)
                {
                    color.a = 0;
                    // Step 1 lasts a single frame and swaps the sprite while it is invisible.
                    CurrentIndex = 1;
                }
                bintypeSprite.color = color;
            }
            else if (CurrentIndex == 1)
            {
                string spritename = AppConfig.GetBinName(newBinType);
                bintypeSprite.spriteId = bintypeSprite.GetSpriteIdByName(spritename);

                Color color = bintypeSprite.color;
                color.a = 0;
                bintypeSprite.color = color;

                CurrentIndex = 2;
            }

            else if (CurrentIndex == 2)
            {
                Color color = bintypeSprite.color;
                color.a += Time.deltaTime * alphaSpeed;
                if (color.a >= 1)
                {
                    color.a = 1;
                    doAnim = false;
                }
                bintypeSprite.color = color;
            }
        }
    }

    public void ResetBintype(BinType bintype)
    {
        doAnim = false;
        if (bintypeSprite == null)
        {
            bintypeSprite = this.gameObject.GetComponent<tk2dSprite>();
        }
        string spritename = AppConfig.GetBinName(bintype);
        bintypeSprite.spriteId = bintypeSprite.GetSpriteIdByName(spritename);
        Color color = bintypeSprite.color;
        color.a = 1;
        bintypeSprite.color = color;
    }

    public void ResetBinType_DoChange(BinType oldbintype, BinType newbintype)
    {
        // Calling ResetBintype first caches bintypeSprite, which Update needs once the fade
        // starts.
        ResetBintype(oldbintype);
        this.oldBinType = oldbintype;
        this.newBinType = newbintype;

        CurrentIndex = 0;
        doAnim = true;
    }

}

/*
 * Runs a one-shot stamp effect on a tk2dSprite: it shrinks from double size to normal while fading
 * in, holds for WaitTime, then grows and fades out before returning itself to MyPool. Init sets
 * the start values and derives per-second rates. Update walks the step field through the phases,
 * writing alpha and scale through SetAlphaZoom.
 */
using UnityEngine;

public class BeiKe : MonoBehaviour {
    const float MaxZoom = 2f;
    const float StartAlpha = 0.3f;
    const float FadeTime = 0.3f;
    const float WaitTime = 0.5f;

    int step = 0; // 0：变小变清晰；1：等待；2：变大变模糊；
    float currentAlpha;
    float currentZoom;
    float currentTime;

    float currentZoomSpeed;
    float currentAlphaSpeed;

    tk2dSprite Sprite;
	// Use this for initialization
	void Start () { 
        Init();
	}
	
	// Update is called once per frame
	void Update () {
        if (step == 0)
        {
            currentZoom -= currentZoomSpeed*Time.deltaTime;
            currentAlpha += currentAlphaSpeed*Time.deltaTime;
            
            // Alpha reaching 1 ends the fade-in, and zoom is snapped to exactly 1 at the same
            // moment so both land together.
            if (currentAlpha >= 1)
            {
                currentAlpha = 1;
                currentZoom = 1;
                currentTime = WaitTime;
                step = 1;
            }
            SetAlphaZoom();
        }
        else if (step == 1)
        {
            currentTime -= Time.deltaTime;
            if (currentTime < 0)
            {
                step = 2;
            }
        }
        else if (step == 2)
        {
            currentZoom += currentZoomSpeed * Time.deltaTime;
            currentAlpha -= currentAlphaSpeed * Time.deltaTime;
            
            SetAlphaZoom();

            // Fading from 1 to 0.2 at about 2.33 per second takes roughly 0.34 seconds. Step 9999
            // matches no branch, so Update does nothing more.
            if (currentAlpha <=0.2f)
            {
                step = 9999;
                MyPool.GetInstance().FreeGameObject(gameObject);
            }
        }
	}
    private void SetAlphaZoom()
    {
        if (Sprite == null)
        {
            Sprite = GetComponent<tk2dSprite>();
        }

        Color color = Sprite.color;
        color.a = currentAlpha;
        Sprite.color = color;

        Vector3 zoom = Sprite.scale;
        zoom.x = currentZoom;
        zoom.y = currentZoom;
        zoom.z = currentZoom;
        Sprite.scale = zoom;
    }
    public void Init()
    {
        step = 0;
        currentZoom = MaxZoom;
        currentAlpha = StartAlpha;
        currentTime = FadeTime;

        SetAlphaZoom();

        // Both rates finish their change in FadeTime: zoom (2 - 1) / 0.3 ≈ 3.33 per second, alpha
        // (1 - 0.3) / 0.3 ≈ 2.33 per second. The fade-out reuses them.
        currentZoomSpeed = (currentZoom-1) / currentTime;
        currentAlphaSpeed = (1 - currentAlpha) / currentTime;
    }
     
}

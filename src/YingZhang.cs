/*
 * Runs the same zoom-and-fade sprite effect as BeiKe: it shrinks from double size to normal while
 * fading in, then grows and fades out, at which point it returns itself to MyPool. There is no
 * hold between the two, because step 1 passes to step 2 on the next frame. Steps 3 and 4 then wait
 * WaitTime seconds and zoom back to full size and opacity, stopping at step 999.
 */
using UnityEngine;

public class YingZhang : MonoBehaviour {

    const float MaxZoom = 2f;
    const float StartAlpha = 0.3f;
    const float FadeTime = 0.3f;
    const float WaitTime = 0.5f;

    int step = 0;     // 0:变小变清晰；1：应战状态好；2：变大变模糊；3：时间检测；4：变小变清晰；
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
            step = 2;
        } 
        else if (step == 2)
        {
            currentZoom += currentZoomSpeed * Time.deltaTime;
            currentAlpha -= currentAlphaSpeed * Time.deltaTime;
            
            SetAlphaZoom();

            // Alpha falls from 1 to 0.2 in about 0.34 seconds at roughly 2.33 per second, by which
            // time zoom is near 2.14.
            if (currentAlpha <=0.2f)
            {
                step = 3;
                currentTime = WaitTime;
                MyPool.GetInstance().FreeGameObject(gameObject);
            }
        }
        else if (step == 3)
        {
            currentTime -= Time.deltaTime;
            if (currentTime < 0)
            {
                step = 4;
            }
        }
        else if (step == 4)
        {
            // Zoom shrinks at twice the fade-in rate, about 6.67 per second. Both values are
            // clamped so the equality test below can succeed.
            currentZoom -= currentZoomSpeed * Time.deltaTime*2;
            currentAlpha += currentAlphaSpeed * Time.deltaTime;
            if (currentZoom < 1)
            {
                currentZoom = 1;
            }
            if (currentAlpha > 1 )
            {
                currentAlpha = 1;
            }
            SetAlphaZoom();
            if (currentZoom == 1 && currentAlpha == 1)
            {
                step = 999;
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

        // The rates finish their change in FadeTime: about 3.33 zoom and 2.33 alpha per second.
        currentZoomSpeed = (currentZoom-1) / currentTime;
        currentAlphaSpeed = (1 - currentAlpha) / currentTime;
    }
     
}

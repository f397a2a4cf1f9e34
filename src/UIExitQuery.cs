/*
 * Fades the Fog object in to 0.4 alpha while shown. While hidden it fades out and then deactivates
 * the whole object. Show and Hide only flip the flag and drive the UIGoBak animation.
 */
using UnityEngine;

public class UIExitQuery : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (show)
        {
            // Alpha changes at one unit per second of deltaTime, and fading in is clamped at 0.4.
            if (alpha < 0.4f)
            {
                alpha += Time.deltaTime;
                if (alpha > 0.4f) alpha = 0.4f;
                CommonFuns.SetGameObjectAlpha(this.Fog, alpha);
            }
        }
        else
        {
            if (alpha > 0)
            {
                alpha -= Time.deltaTime;
                CommonFuns.SetGameObjectAlpha(this.Fog, alpha);
                // Deactivates below 0.1 rather than at 0, so a fade-out from 0.4 ends after
                // roughly 0.3 seconds.
                if (alpha < 0.1f)
                    this.gameObject.SetActiveRecursively(false);
            }
        }
	}

    public GameObject Fog;
    public UIGoBak anim;

    bool show = false;
    float alpha = 0;
    public void Show()
    {
        show = true;
        CommonFuns.SetGameObjectAlpha(this.Fog, 0);
        this.anim.Init();
        this.anim.Play();
    }

    public void Hide()
    {
        show = false;
        this.anim.FadeOut();
    }
}

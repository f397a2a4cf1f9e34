/*
 * Plays a named sprite animation clip once and, when it finishes, either restarts the same clip or
 * hands the object back to MyPool. Play records the clip id and the loop flag that LateUpdate
 * reads. The component is fetched lazily in both places because Play can run before Start.
 */
using System;
using UnityEngine;

public class Anim : MonoBehaviour
{

    tk2dAnimatedSprite tk2dAnim = null;
    bool isLoop = false;
    string animid;
	// Use this for initialization
	void Start () {
        if (tk2dAnim == null)
        {
            tk2dAnim = GetComponent<tk2dAnimatedSprite>();
        }
	}
	
	// Update is called once per frame
	void LateUpdate () {
	    if (tk2dAnim.isPlaying() == false)
	    {
            if (isLoop)
            {
                tk2dAnim.Play(animid);
            }
            else
            {
                MyPool.GetInstance().FreeGameObject(gameObject);
            }
	    }
	}
    public void Play(string animId, bool randomFrame, bool loop)
    {
        if (tk2dAnim == null)
        {
            tk2dAnim = GetComponent<tk2dAnimatedSprite>();
        }
        int frameid = 0;
        if (randomFrame)
        {
            frameid = UnityEngine.Random.Range(0, 100);
        }
        tk2dAnim.Play(animId);
        tk2dAnim.SetFrame(frameid);
        animid = animId;
        isLoop = loop;
        // Each pass ends on its own, so looping is done by LateUpdate calling Play again with the
        // stored id.
        tk2dAnim.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
    }
}

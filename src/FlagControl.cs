/*
 * Shows the castle's faction flag animation, or hides the flag for a castle with no faction, and
 * uses animation frame events to move an attached display up and down with the flag.
 */
using UnityEngine;

public class FlagControl : MonoBehaviour {

	public tk2dAnimatedSprite anim;
	private tk2dSprite bintypeSprite;
	public Transform Attachment;

	private WuJiangDisplay wujiangDisplay;
	
	void Start () {
		GetAnim();
		if(wujiangDisplay==null){wujiangDisplay=Attachment.GetComponent<WuJiangDisplay>();}
	}

	public void Reset(Castle castle,WuJiang wujiang)
	{
		if(wujiangDisplay==null){wujiangDisplay=Attachment.GetComponent<WuJiangDisplay>();}
		GetAnim();

		if(castle.Config.ShiLiType!=ShiLiType.None)
		{
			CommonFuns.Playtk2dAnim_ByName(anim,castle.Config.FlagAnimName);
			this.gameObject.SetActiveRecursively(true);
		}
		else
		{
			this.gameObject.SetActiveRecursively(false);
		}
	}

	private void GetAnim()
	{
		if(anim==null)
		{
			anim = GetComponent<tk2dAnimatedSprite> ();
		}
		// Removing before adding keeps the handler subscribed once, even though both Start and
		// Reset call this.
		anim.animationEventDelegate-= animationEventDelegate;
		anim.animationEventDelegate+= animationEventDelegate;
	}

	/// <summary>
	/// Local y positions for Attachment, indexed by each frame's eventInt, which must lie in 0 to
	/// 3.
	/// </summary>
	float[] ys={0.0497f,0.045f,0.0396f,0.045f};
	private void animationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum){
		if (Attachment!=null) {
			Vector3 pos=Attachment.localPosition;
			pos.y=ys[frame.eventInt];
			Attachment.localPosition=pos;
		}
	}
}

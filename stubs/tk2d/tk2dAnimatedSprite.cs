// Stand-in for 2D Toolkit's animated sprite and animation library: a sprite that plays a clip of the
// library by name, frame after frame as the frames' time passes (Time.deltaTime, each Update), and
// calls animationEventDelegate on each frame it reaches that carries an event.
using System;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public tk2dSpriteAnimation anim;
	public int clipId;
	public AnimationEventDelegate animationEventDelegate;
	[NonSerialized] tk2dSpriteAnimationClip current;
	[NonSerialized] bool playing;
	[NonSerialized] float clipTime;
	[NonSerialized] int step;

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return current; }
	}

	public bool isPlaying()
	{
		return playing;
	}

	/// <summary>The index of the named clip in the library; -1 when there is none.</summary>
	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < anim.clips.Length; i++)
		{
			if (anim.clips[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>Plays the clip clipId from its first frame.</summary>
	public void Play()
	{
		current = anim.clips[clipId];
		playing = true;
		clipTime = 0;
		step = 0;
		Show(true);
	}

	public void Play(string name)
	{
		clipId = GetClipIdByName(name);
		Play();
	}

	/// <summary>Goes to the frame (counted round the clip), without its event; playing goes on from there.</summary>
	public void SetFrame(int currFrame)
	{
		step = currFrame % current.frames.Length;
		clipTime = step / current.fps;
		Show(false);
	}

	public void Stop()
	{
		playing = false;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		clipTime += Time.deltaTime;
		while (playing && step + 1 <= (int)(clipTime * current.fps))
		{
			step++;
			if (current.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= current.frames.Length)
			{
				step = current.frames.Length - 1;
				playing = false;
			}
			else
			{
				Show(true);
			}
		}
	}

	/// <summary>Shows the frame step stands at (step counts on past the end of a looping clip).</summary>
	void Show(bool raiseEvent)
	{
		int n = step % current.frames.Length;
		tk2dSpriteAnimationFrame frame = current.frames[n];
		spriteId = frame.spriteId;
		if (raiseEvent && frame.triggerEvent && animationEventDelegate != null)
		{
			animationEventDelegate(this, current, frame, n);
		}
	}
}

/// <summary>A library of clips, found by name.</summary>
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once
	}

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30;
	public WrapMode wrapMode;
}

/// <summary>A frame shows a sprite of the collection; one that triggers an event carries eventInt.</summary>
public class tk2dSpriteAnimationFrame
{
	public int spriteId;
	public bool triggerEvent;
	public int eventInt;
}

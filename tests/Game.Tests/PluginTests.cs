using UnityEngine;
using Xunit;

public class PluginTests
{
	class Target : MonoBehaviour
	{
		public int calls;

		void Clicked()
		{
			calls++;
		}
	}

	[Fact]
	public void ButtonTapReachesDelegatesAndMethodToInvokeUnlessDisabled()
	{
		Engine.Reset();
		GameObject go = new GameObject("btn");
		UIButton button = go.AddComponent<UIButton>();
		Target target = go.AddComponent<Target>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = "Clicked";
		IUIObject got = null;
		button.AddValueChangedDelegate(o => got = o);

		button.Tap();
		Assert.Same(button, got);
		Assert.Equal(1, target.calls);

		got = null;
		button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		button.Tap();
		Assert.Null(got);
		Assert.Equal(1, target.calls);
	}

	[Fact]
	public void AnimatedSpritePlaysClipOverFramesAndRaisesTheEventFrame()
	{
		Engine.Reset();
		GameObject go = new GameObject("flag");
		tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
		sprite.anim = go.AddComponent<tk2dSpriteAnimation>();
		tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame { spriteId = 5 }, new tk2dSpriteAnimationFrame { spriteId = 6, triggerEvent = true, eventInt = 3 }, new tk2dSpriteAnimationFrame { spriteId = 7 } };
		sprite.anim.clips = new tk2dSpriteAnimationClip[] { new tk2dSpriteAnimationClip { name = "Flag", frames = frames, fps = 4, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } };
		string events = "";
		sprite.animationEventDelegate += (s, clip, frame, n) => events += clip.name + n + ":" + frame.eventInt + " ";

		sprite.Play("Flag");
		Assert.Equal(5, sprite.spriteId);
		Engine.Step(0.25f);
		Assert.Equal(6, sprite.spriteId);
		Assert.Equal("Flag1:3 ", events);
		Engine.Step(0.25f);
		Engine.Step(0.25f);
		Assert.False(sprite.isPlaying());
		Assert.Equal(7, sprite.spriteId);
		Assert.Equal("Flag1:3 ", events);
	}
}

/*
 * Sets up layers and wrap modes for a humanoid follower's animation clips once in Start, then
 * picks a locomotion clip from a speed passed to SetSpeed. Clips not given a layer here stay on
 * layer 0 as the base motion. Attack, hit and skill clips on layers 1 to 9 play over that base and
 * let it show through when they end. The walk and rest clips chosen depend on the FollowerAI's
 * battlemod flag.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowAIAnimation : MonoBehaviour
{
	public float minimumWalkSpeed;

	public float minimumRunSpeed;

	private FollowerAI follower;

	public FollowAIAnimation()
	{
		minimumWalkSpeed = 0.5f;
		minimumRunSpeed = 4f;
	}

	public virtual void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		// Every indexed clip must exist on the Animation component; indexing a missing name
		// returns null and the next property access throws.
		animation["jumpstart"].layer = 1;
		animation["jumpstart"].wrapMode = WrapMode.ClampForever;
		animation["jump"].layer = 1;
		animation["jump"].wrapMode = WrapMode.Loop;
		animation["jumpend"].layer = 1;
		animation["jumpend"].wrapMode = WrapMode.Once;
		animation["jumpend2"].layer = 1;
		animation["jumpend2"].wrapMode = WrapMode.Once;
		animation["duan01"].layer = 1;
		animation["duan02"].layer = 2;
		animation["duan03"].layer = 3;
		animation["duan04"].layer = 4;
		animation["duan05"].layer = 5;
		animation["duan01"].wrapMode = WrapMode.Once;
		animation["duan02"].wrapMode = WrapMode.Once;
		animation["duan03"].wrapMode = WrapMode.Once;
		animation["duan04"].wrapMode = WrapMode.Once;
		animation["duan05"].wrapMode = WrapMode.Once;
		animation["chang01"].layer = 1;
		animation["chang02"].layer = 2;
		animation["chang03"].layer = 3;
		animation["chang01"].wrapMode = WrapMode.Once;
		animation["chang02"].wrapMode = WrapMode.Once;
		animation["chang03"].wrapMode = WrapMode.Once;
		animation["dacui01"].layer = 1;
		animation["dacui02"].layer = 2;
		animation["dacui03"].layer = 3;
		animation["dacui01"].wrapMode = WrapMode.Once;
		animation["dacui02"].wrapMode = WrapMode.Once;
		animation["dacui03"].wrapMode = WrapMode.Once;
		// Additive blending makes the hit reaction add to whatever pose is playing instead of
		// replacing it.
		animation["hit"].blendMode = AnimationBlendMode.Additive;
		animation["hit"].wrapMode = WrapMode.Once;
		animation["hit"].layer = 2;
		animation["yun"].wrapMode = WrapMode.Once;
		animation["yun"].layer = 2;
		animation["die"].wrapMode = WrapMode.ClampForever;
		animation["die"].layer = 2;
		// Skill clips share layer 9, the highest here, so they override every lower-layer clip
		// while they play; xuli clamps and holds its last frame until stopped.
		animation["chong"].layer = 9;
		animation["chong"].wrapMode = WrapMode.Once;
		animation["dunji"].layer = 9;
		animation["dunji"].wrapMode = WrapMode.Once;
		// dundang stays on the base layer and holds its last frame until another base-layer clip
		// is faded in.
		animation["dundang"].layer = 0;
		animation["dundang"].wrapMode = WrapMode.ClampForever;
		animation["zhaojia"].layer = 9;
		animation["zhaojia"].wrapMode = WrapMode.Once;
		animation["jiaoti"].layer = 9;
		animation["jiaoti"].wrapMode = WrapMode.Once;
		animation["shupi"].layer = 9;
		animation["shupi"].wrapMode = WrapMode.Once;
		animation["tuci"].layer = 9;
		animation["tuci"].wrapMode = WrapMode.Once;
		animation["cisha"].layer = 9;
		animation["cisha"].wrapMode = WrapMode.Once;
		animation["chuidi"].layer = 9;
		animation["chuidi"].wrapMode = WrapMode.Once;
		animation["xuli"].layer = 9;
		animation["xuli"].wrapMode = WrapMode.ClampForever;
		animation["hengkan"].layer = 9;
		animation["hengkan"].wrapMode = WrapMode.Once;
		animation["jumpattack"].layer = 9;
		animation["jumpattack"].wrapMode = WrapMode.Once;
		animation["changzhuan"].layer = 9;
		animation["changzhuan"].wrapMode = WrapMode.Once;
		animation["duanzhuan"].layer = 9;
		animation["duanzhuan"].wrapMode = WrapMode.Once;
		animation.Stop();
		animation.Play("idle");
		// follower is only set here, so SetSpeed depends on Start having run.
		follower = (FollowerAI)GetComponent(typeof(FollowerAI));
	}

	public virtual void SetSpeed(float speed)
	{
		// Speeds above minimumRunSpeed (4) fade to run; a speed of exactly 4 matches no branch and
		// leaves the current clip playing.
		if (speed > minimumRunSpeed)
		{
			animation.CrossFade("run", 0.3f);
		}
		// Speeds above 0.5 and below 4 pick a walk clip, so speed 2 gives walk in battle mode and
		// walk2 otherwise.
		if (speed < minimumRunSpeed && !(speed <= minimumWalkSpeed))
		{
			if (follower.battlemod)
			{
				animation.CrossFade("walk", 0.2f);
			}
			else
			{
				animation.CrossFade("walk2", 0.2f);
			}
		}
		else if (speed < minimumRunSpeed && speed <= minimumWalkSpeed)
		{
			if (follower.battlemod)
			{
				animation.CrossFade("battle", 0.3f);
			}
			else
			{
				animation.CrossFade("idle");
			}
		}
	}
}

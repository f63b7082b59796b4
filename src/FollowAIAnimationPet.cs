/*
 * Gives a FollowerAIPet the same speed-to-clip scheme without a battle mode. Locomotion sits on
 * layer 1, so idle0, look and sit on layer 5, attack on 3 and underfire on 4 play over it.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowAIAnimationPet : MonoBehaviour
{
	public float minimumWalkSpeed;

	public float minimumRunSpeed;

	private FollowerAIPet follower;

	public FollowAIAnimationPet()
	{
		minimumWalkSpeed = 0.5f;
		minimumRunSpeed = 4f;
	}

	public virtual void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		animation["idle"].layer = 1;
		animation["idle0"].layer = 5;
		animation["look"].layer = 5;
		animation["walk"].layer = 1;
		animation["run"].layer = 1;
		animation["sit"].layer = 5;
		animation["idle0"].wrapMode = WrapMode.Once;
		animation["look"].wrapMode = WrapMode.Once;
		animation["underfire"].wrapMode = WrapMode.Once;
		animation["underfire"].layer = 4;
		animation["attack"].wrapMode = WrapMode.Once;
		animation["attack"].layer = 3;
		animation.Stop();
		animation["die"].wrapMode = WrapMode.ClampForever;
		animation["die"].layer = 2;
		animation.Stop();
		animation.Play("idle");
		follower = (FollowerAIPet)GetComponent(typeof(FollowerAIPet));
	}

	public virtual void SetSpeed(float speed)
	{
		// A speed of exactly 4 matches no branch and keeps the current clip; speed 2 fades to walk
		// and 0.3 to idle.
		if (speed > minimumRunSpeed)
		{
			animation.CrossFade("run", 0.3f);
		}
		if (speed < minimumRunSpeed && !(speed <= minimumWalkSpeed))
		{
			animation.CrossFade("walk", 0.2f);
		}
		else if (speed < minimumRunSpeed && speed <= minimumWalkSpeed)
		{
			animation.CrossFade("idle", 0.3f);
		}
	}
}

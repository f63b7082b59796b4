/*
 * Drives the character's legacy Animation component from the speed and jump state of a
 * ThirdPersonController, and broadcasts each clip name it picks. Start sets a layer and wrap mode
 * for each named clip, starts idle, and caches the controller and PrivateStatus components. Update
 * then runs each frame while the character is not dead: yun overrides everything, and otherwise a
 * speed band picks a base clip with a jump clip on top. Each pick is sent as a CallAnimation
 * message, which passes it on to SyncAnimation only while syncFree is set. DidLand plays a landing
 * clip through CallAnimation2, which passes that name on at once and then clears syncFree for most
 * of the clip's length.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThirdPersonPlayerAnimation : MonoBehaviour
{
	/// <summary>
	/// Playback speed for the run clip, written to its normalizedSpeed every frame in Update; 1
	/// plays the clip at its authored speed.
	/// </summary>
	public float runSpeedScale = 1.0f;
	public float walkSpeedScale = 1.0f;
	/// <summary>
	/// Optional sound played once on landing through the AudioSource; when left empty, DidLand
	/// plays no sound.
	/// </summary>
	public AudioClip jumpendsound;

	[System.NonSerialized]
    public static bool f = false;

	private ThirdPersonController playerController;
	/// <summary>
	/// Speed sampled from the controller in Update; DidLand reuses the last sampled value to choose
	/// its landing clip.
	/// </summary>
	private float currentSpeed;

	void Start()
	{
	     // All animations loop
		animation.wrapMode = WrapMode.Loop;
		
		// Jump animations
		animation["jumpstart"].layer = 1;
     	// ClampForever holds the last frame of jumpstart for as long as the jump lasts instead of
     	// looping back to its start.
     	animation["jumpstart"].wrapMode = WrapMode.ClampForever;
     	animation["jump"].layer = 1;
     	animation["jump"].wrapMode = WrapMode.Loop;

	    animation["jumpend"].layer = 1;
	    animation["jumpend"].wrapMode = WrapMode.Once;
		animation["jumpend2"].layer = 1;
	    animation["jumpend2"].wrapMode = WrapMode.Once;

		// 释放技能的动作
		// Add action animations
		animation["duan01"].layer = 1;
		// Each numbered chain goes up one layer per step, so a later step outranks the step before
		// it while both still carry weight, and every step plays once.
		animation["duan02"].layer = 2;
		animation["duan03"].layer = 3;
		animation["duan04"].layer = 4;
		animation["duan05"].layer = 5;
		animation["duan01"].wrapMode = WrapMode.Once;
		animation["duan02"].wrapMode = WrapMode.Once;
		animation["duan03"].wrapMode = WrapMode.Once;
		animation["duan04"].wrapMode = WrapMode.Once;
		animation["duan05"].wrapMode = WrapMode.Once;

		// 释放技能的动作
		// Add action animations
		animation["shuang01"].layer = 1;
		animation["shuang02"].layer = 2;
		animation["shuang03"].layer = 3;
		animation["shuang04"].layer = 4;
		animation["shuang01"].wrapMode = WrapMode.Once;
		animation["shuang02"].wrapMode = WrapMode.Once;
		animation["shuang03"].wrapMode = WrapMode.Once;
		animation["shuang04"].wrapMode = WrapMode.Once;

		//释放技能的动作
		// Add action animations
		animation["chang01"].layer = 1;
		animation["chang02"].layer = 2;
		animation["chang03"].layer = 3;
		animation["chang01"].wrapMode = WrapMode.Once;
		animation["chang02"].wrapMode = WrapMode.Once;
		animation["chang03"].wrapMode = WrapMode.Once;

		// 释放技能的动作
		// Add action animations
		animation["dacui01"].layer = 1;
		animation["dacui02"].layer = 2;
		animation["dacui03"].layer = 3;
		animation["dacui01"].wrapMode = WrapMode.Once;
		animation["dacui02"].wrapMode = WrapMode.Once;
		animation["dacui03"].wrapMode = WrapMode.Once;
		
		// Additive blending adds these clips on top of the lower layers instead of replacing them.
		animation["duan01"].blendMode = AnimationBlendMode.Additive;
		animation["chang01"].blendMode = AnimationBlendMode.Additive;

		// 受击动作
		// Add hit animations
		animation["hit"].blendMode=AnimationBlendMode.Additive;
		animation["hit"].wrapMode = WrapMode.Once;
		animation["hit"].layer = 2;
		
		// 晕眩动作
		// Add yun animations
		animation["yun"].wrapMode = WrapMode.Loop;
		animation["yun"].layer = 2;
		
		// 死亡动作
		// Add die animations
		animation["die"].wrapMode = WrapMode.ClampForever;
	     // ClampForever keeps the final die pose, and Update skips all its work while Status.dead
	     // is set, so no movement clip fades over it.
	     animation["die"].layer = 2;

		// 冲刺动作
     	// All attack animations 技能攻击，有些是按键攻击有些时非按键攻击
     	// 但是优先级只和layer有关，所以要专门替换动作
		animation["chong"].layer = 9;
		animation["chong"].wrapMode = WrapMode.Once;
		
		animation["dunji"].layer = 9;
		animation["dunji"].wrapMode = WrapMode.Once;
		
		// Unlike the layer-9 clips around it, dundang sits on base layer 0 and holds its last
		// frame, so it competes with the movement cross-fades instead of overriding them.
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

		animation["hengkan"].layer = 9;
		animation["hengkan"].wrapMode = WrapMode.Once;
		
		animation["jumpattack"].layer = 9;
		animation["jumpattack"].wrapMode = WrapMode.Once;
		
		animation["changzhuan"].layer = 9;
		animation["changzhuan"].wrapMode = WrapMode.Once;
		
		animation["duanzhuan"].layer = 9;
		animation["duanzhuan"].wrapMode = WrapMode.Once;

		// 不是播放第一个动作，而是指定动作
		animation.Stop();
		animation.Play("idle");

		// The script communicates with the player script to figure out the animations the want as well as the
		// information about if he is jumping
		playerController = GetComponent(typeof(ThirdPersonController)) as ThirdPersonController;
		// Update uses both components without null checks, so both must be on this object before
		// the first frame.
		Status = GetComponent(typeof(PrivateStatus)) as PrivateStatus;

		
	}

	private PrivateStatus Status;
	bool syncFree = true;
	
	void Update()
	{
		// 通过速度来播放动作
		currentSpeed = playerController.GetSpeed();

		if(!Status.dead)
		{
		    if (ThirdPersonController.yun)
			{
				// Layer 10 puts yun above every other clip, including the layer-9 ones, and the
				// movement and jump logic is skipped while the flag is set.
				animation["yun"].layer = 10;
			    animation.CrossFade("yun",0.2f);
				SendMessage ("CallAnimation", "yun", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
			    // Layer -1 pushes yun below the base layer, so any weight it still has cannot mask
			    // the movement clips.
			    animation["yun"].layer = -1;
			    
			    // With walkSpeed 2, a speed of 3 picks run, 1 picks walk or walk2, and 0.1 picks
			    // battle or idle; exactly 0.2 counts as standing, and only one band matches per
			    // frame.
			    if (currentSpeed > (playerController.walkSpeed))
			    {
			        animation.CrossFade("run");
					SendMessage ("CallAnimation", "run", SendMessageOptions.DontRequireReceiver);
				}

				if ((currentSpeed <= (playerController.walkSpeed))  && (currentSpeed > 0.2f))
				{
					if(Status.battlemod)
					{
						animation.CrossFade("walk",0.2f);
						SendMessage ("CallAnimation", "walk", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						animation.CrossFade("walk2",0.2f);
						SendMessage ("CallAnimation", "walk2", SendMessageOptions.DontRequireReceiver);
					}
				}

				if (currentSpeed <= 0.2f)
				{
					if(Status.battlemod)
					{
						animation.CrossFade("battle",0.3f);
						SendMessage ("CallAnimation", "battle", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						animation.CrossFade("idle",0.3f);
						SendMessage ("CallAnimation", "idle", SendMessageOptions.DontRequireReceiver);
					}
				}
				animation["run"].normalizedSpeed = runSpeedScale;
				
				// 新加入的动作优先级要好
				// 分析得到，使用player controller得到是否跳跃，然后播动作
		        if (playerController.jumping && !ThirdPersonController.slammed)
				{
					// 比如这个动作只能占用其他动作2成，剩下的时间是其他动作
					// 一开始的layer是3层，后来变成1层，主要是优先级顺序发生变化
					animation.CrossFade("jumpstart", 0.1f);
					SendMessage ("CallAnimation", "jumpstart", SendMessageOptions.DontRequireReceiver);

					// For a 1-second jumpstart, jump starts cross-fading in once 0.6 s has played;
					// before that point only jumpstart is requested.
					if(animation["jumpstart"].normalizedTime >= 0.6f)
					{
						// 播动作
						animation["jump"].layer = 1;
						animation.CrossFade("jump", 0.1f);
						SendMessage ("CallAnimation", "jump", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (!playerController.IsGroundedWithTimeout())
				{
				    // Falling while no jump is in progress also plays jump; this class only ever
				    // sets f to true.
				    f = true;
				    
  					animation["jump"].layer = 1;
		            
					animation.CrossFade("jump", 0.2f);
					SendMessage ("CallAnimation", "jump", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	void DidLand()
	{
		// Landing above walk speed picks jumpend2, and otherwise jumpend.
		if (currentSpeed > (playerController.walkSpeed))
		{
			animation.CrossFade("jumpend2",0.15f);
			SendMessage ("CallAnimation2", "jumpend2");
		}
		else
		{
			animation.CrossFade("jumpend",0.15f);
			SendMessage ("CallAnimation2", "jumpend");
		}
		
        if (jumpendsound)
            audio.PlayOneShot(jumpendsound);
	}
	
	void CallAnimation(string aname)
	{
		// Names that arrive while syncFree is false are dropped, not queued.
		if(syncFree) SendMessage ("SyncAnimation", aname, SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator CallAnimation2(string bname)
	{
		SendMessage ("SyncAnimation", bname, SendMessageOptions.DontRequireReceiver);
		
		syncFree = false;
		// For a 0.8 s landing clip, the per-frame names from Update are held back for 0.6 s, so
		// they do not replace the landing clip while it plays.
		yield return new WaitForSeconds(animation[bname].length - 0.2f);
		syncFree = true;
	}
}

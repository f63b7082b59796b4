using UnityEngine;
using System.Collections;
/// <summary>
/// Launches a character backward and upward, then lands it and plays a stand-up when the launch was
/// a knockdown.
/// </summary>
public class jifeilong : MonoBehaviour
{
    public bool bb;
    private bool firstTick;
    private bool knockdown;
    private Vector3 move;
    public int ups;
    private CharacterController controller;
    private EffectGamepool gamePool;
    public jifeilong()
    {
        firstTick = true;
    }

    public virtual void Awake()
    {
        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        controller = (CharacterController)GetComponent(typeof(CharacterController));
    }

    public virtual void FixedUpdate()
    {
        if (bb)
        {
            // firstTick makes the launch effect spawn once per flight and keeps the landing check from
            // firing on the first frame.
            if (firstTick)
            {
                if (knockdown)
                {
                    gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(14, transform));
                }
                firstTick = false;
            }
            move = -transform.TransformDirection(Vector3.forward) * 10;
            // ups is vertical speed; it drops by 2 each physics step, so from 15 the character
            // rises for 8 steps and then falls.
            move += transform.TransformDirection(new Vector3(0, ups, 0));
            move *= Time.deltaTime;
            controller.Move(move);
            ups -= 2;
            // Landing ends the flight and resets firstTick so the next launch spawns its effect again.
            if (controller.isGrounded && !(firstTick))
            {
                bb = false;
                if (knockdown)
                {
                    StartCoroutine_Auto(Ground());
                }
                firstTick = true;
            }
        }
    }

    /// <summary>
    /// down true is a knockdown (higher launch, fall animation, stand-up); false is a smaller hop
    /// with no animation or effect.
    /// </summary>
    public virtual void jifei(bool down)
    {
        if (down)
        {
            ups = 15;
            bb = true;
            knockdown = true;
            SendMessage("setground", true);
            if (this.animation["hitfei"] != null)
            {
                // ClampForever holds the last fall frame until the stand-up replaces it.
                this.animation["hitfei"].wrapMode = WrapMode.ClampForever; //若倒下，设置动画不播完，
                this.animation["hitfei"].layer = 6; //设置播放的层次
                this.animation.Play("hitfei", PlayMode.StopAll);
                SendMessage("SyncAnimation", "hitfei", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            ups = 12;
            bb = true;
        }


    }

    public virtual IEnumerator Ground()
    {
        // Cleared first so a landing during this wait doesn't start a second stand-up.
        knockdown = false;
        yield return new WaitForSeconds(1);
        if (this.animation["standup"] != null)
        {
            this.animation["standup"].wrapMode = WrapMode.Once;
            this.animation["standup"].layer = 7; //设置播放的层次
            this.animation.Play("standup", PlayMode.StopAll);
            // Ground state is released 0.3 s before the stand-up ends; layers go back to 0 so
            // normal animations can override again.
            yield return new WaitForSeconds(this.animation["standup"].length - 0.3f);
            SendMessage("setground", false);
            this.animation["hitfei"].layer = 0; //设置播放的层次
            this.animation["standup"].layer = 0; //设置播放的层次




        }
    }
}

using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Knockback and knockdown for the player, with a timed stand-up.
/// </summary>
[System.Serializable]
public class tuifan1 : MonoBehaviour
{
	public bool bb;
	public bool cc;
	private bool aa = true;
	public float qianjin;
	public float houtui;
	public int sudu = 15;
	private Vector3 move;
	private CharacterController controller;
	private PrivateStatus Status;
	public int ups;
	private int Selid;
	public virtual void Awake()
	{
		controller = (CharacterController)((Component)this).GetComponent(typeof(CharacterController));
		Status = (PrivateStatus)((Component)this).GetComponent(typeof(PrivateStatus));
		Selid = UnityEngine.PlayerPrefs.GetInt("SelectP");
	}
	public virtual void FixedUpdate()
	{
		if (qianjin > 0)
		{
			// qianjin and houtui are distances; each tick moves sudu*deltaTime and subtracts it.
			move = ((Transform)((Component)this).transform).TransformDirection(0, 0, 1) * sudu * Time.deltaTime;
			controller.Move(move);
			qianjin = qianjin - (sudu * Time.deltaTime);
		}
		if (houtui > 0)
		{
			move = ((Transform)((Component)this).transform).TransformDirection(0, 0, -1) * sudu * Time.deltaTime;
			controller.Move(move);
			houtui = houtui - (sudu * Time.deltaTime);
		}
		if (bb)
		{
			// aa lets down() run only once per knockback, on the first tick.
			if (aa)
			{
				if (cc)
				{
					down();
				}
				aa = false;
			}
			// Pushes back at 10 units per second while ups, which drops by 2 each tick, gives an
			// arc that rises then falls.
			move = -((Transform)((Component)this).transform).TransformDirection(Vector3.forward) * 10;
			move += ((Transform)((Component)this).transform).TransformDirection(new Vector3(0, ups, 0));
			move *= Time.deltaTime;
			controller.Move(move);
			ups -= 2;
			// The !aa check makes landing count only after the first tick.
			if (controller.isGrounded && !aa)
			{
				bb = false;
				// Stand-up runs only for a knockdown, and never when the character is dead.
				if (cc && !Status.dead)
				{
					StartCoroutine_Auto(Ground());
				}
				aa = true;
			}
		}
	}
	public virtual void down()
	{
		// Only the local owner of the selected character loses control.
		if (((Component)this).networkView.isMine && Selid == Status.SelectID)
		{
			ThirdPersonController.isControllable = false;
		}
		if (!((AnimationState)((Component)this).animation["down"] == null))
		{
			((Component)this).animation["down"].wrapMode = UnityEngine.WrapMode.ClampForever;
			((Component)this).animation["down"].layer = 9;
			((Component)this).animation.Play("down", UnityEngine.PlayMode.StopAll);
			((Component)this).SendMessage("CallAnimation2", "down", SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual System.Collections.IEnumerator Ground()
	{
		cc = false;
		yield return new WaitForSeconds(1);
		if (!((AnimationState)((Component)this).animation["standup"] == null))
		{
			((Component)this).animation["standup"].wrapMode = UnityEngine.WrapMode.Once;
			((Component)this).animation["standup"].layer = 9;
			((Component)this).animation.Play("standup", UnityEngine.PlayMode.StopAll);
			((Component)this).SendMessage("CallAnimation2", "standup", SendMessageOptions.DontRequireReceiver);
			// Control returns 0.3 s before the stand-up clip ends.
			yield return new WaitForSeconds(((Component)this).animation["standup"].length - 0.3f);
			if (((Component)this).networkView.isMine && Selid == Status.SelectID)
			{
				// The layers are reset only when a standup clip exists.
				ThirdPersonController.isControllable = true;
			}
			((Component)this).animation["down"].layer = 0;
			((Component)this).animation["standup"].layer = 0;
		}
	}
	public virtual void Main()
	{
	}
}

/*
 * Drives pushes and knockbacks for a CharacterController object whose state is kept in a
 * PrivateStatusPet. A positive qianjin or houtui is spent as forward or backward travel at sudu
 * units per second. bb launches a backward arc. cc turns that arc into a knockdown: the down clip
 * plays, and once the object is grounded and not dead, a standup sequence follows. Player control
 * is only switched when the object is locally owned and its SelectID equals the saved SelectP
 * value.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class tuifanPet : MonoBehaviour
{
	public bool bb;
	public bool cc;
	private bool firstTick = true;
	public float qianjin;
	public float houtui;
	public int sudu = 15;
	private Vector3 move;
	private CharacterController controller;
	private PrivateStatusPet Status;
	/// <summary>
	/// ups is the upward speed of the arc in units per second; FixedUpdate lowers it by 2 each tick
	/// while bb is set.
	/// </summary>
	public int ups;
	private int Selid;
	public virtual void Awake()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		Status = (PrivateStatusPet)GetComponent(typeof(PrivateStatusPet));
		Selid = UnityEngine.PlayerPrefs.GetInt("SelectP");
	}
	public virtual void FixedUpdate()
	{
		if (qianjin > 0)
		{
			// qianjin and houtui are distances; each tick moves sudu*deltaTime and subtracts it.
			move = transform.TransformDirection(0, 0, 1) * sudu * Time.deltaTime;
			controller.Move(move);
			qianjin = qianjin - (sudu * Time.deltaTime);
		}
		if (houtui > 0)
		{
			move = transform.TransformDirection(0, 0, -1) * sudu * Time.deltaTime;
			controller.Move(move);
			houtui = houtui - (sudu * Time.deltaTime);
		}
		if (bb)
		{
			// firstTick lets down() run only once per knockback, on the first tick.
			if (firstTick)
			{
				if (cc)
				{
					down();
				}
				firstTick = false;
			}
			// With ups at 4, the first tick moves 10 back and 4 up per second, and the second tick
			// moves 10 back and 2 up.
			move = -transform.TransformDirection(Vector3.forward) * 10;
			move += transform.TransformDirection(new Vector3(0, ups, 0));
			move *= Time.deltaTime;
			controller.Move(move);
			ups -= 2;
			// The !firstTick check makes landing count only after the first tick.
			if (controller.isGrounded && !firstTick)
			{
				bb = false;
				if (cc && !Status.dead)
				{
					StartCoroutine_Auto(Ground());
				}
				firstTick = true;
			}
		}
	}
	public virtual void down()
	{
		if (networkView.isMine && Selid == Status.SelectID)
		{
			ThirdPersonController.isControllable = false;
		}
		if (!(animation["down"] == null))
		{
			animation["down"].wrapMode = WrapMode.ClampForever;
			// Layer 9 lets the down clip outrank clips on lower layers until Ground sets it back
			// to 0.
			animation["down"].layer = 9;
			animation.Play("down", PlayMode.StopAll);
			SendMessage("CallAnimation2", "down", SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual System.Collections.IEnumerator Ground()
	{
		// Clearing cc first means a later landing without a new knockdown will not start Ground
		// again.
		cc = false;
		yield return new WaitForSeconds(1);
		if (!(animation["standup"] == null))
		{
			animation["standup"].wrapMode = WrapMode.Once;
			animation["standup"].layer = 9;
			animation.Play("standup", PlayMode.StopAll);
			SendMessage("CallAnimation2", "standup", SendMessageOptions.DontRequireReceiver);
			// Waits until 0.3 seconds before standup ends, then gives control back and returns
			// both clips to layer 0.
			yield return new WaitForSeconds(animation["standup"].length - 0.3f);
			if (networkView.isMine && Selid == Status.SelectID)
			{
				ThirdPersonController.isControllable = true;
			}
			animation["down"].layer = 0;
			animation["standup"].layer = 0;
		}
	}
	public virtual void Main()
	{
	}
}

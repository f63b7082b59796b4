/*
 * Turns the attack button and three skill buttons into melee hits: a four-step combo and three
 * skills that cost fury. Each punch or skill starts the DidPunch coroutine, which picks a hit
 * position, radius and damage for its step code, waits, then sends damage by message to each
 * Enemy-tagged object in range. All buttons share one cooldown clock in hittime. The combo counter
 * hn, its press clock ht and the busy flag carry state between frames and coroutines. Awake needs
 * a PrivateStatus on the same object, because the stored upgrade levels are keyed by its SelectID.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class Attack_Box
	: UnityEngine.MonoBehaviour
{
	public float punchHitTime = 0.2f;
	
	public float punchTime = 0.4f;
	
	private UnityEngine.Vector3 punchPosition = new UnityEngine.Vector3(0, 0.02f, 0.02f);
	
	private float punchRadius = 5.3f;
	
	private int punchHitPoints = 10;
	
	/// <summary>
	/// Passed unchanged as the third entry of the ApplyDamage array.
	/// </summary>
	private int Hitstime = 4;
	
	private float ht = -1;
	
	/// <summary>
	/// Combo step, from 0 to 4; 0 means no combo is running.
	/// </summary>
	private int hn;
	
	/// <summary>
	/// Time of the last punch or skill. Every button measures its cooldown from it, so any action
	/// delays all the others.
	/// </summary>
	public float hittime;
	
	public float hitrepeat = 1.2f;
	
	public UnityEngine.AudioClip impact;
	
	private SpringFollowCamera2 camerap;
	
	private bool busy;
	
	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;
	
	private tuifan1 tuifan;
	
	private UnityEngine.Transform cc;
	
	private UnityEngine.CharacterController controllers;
	
	private ThirdPersonController playerController;
	
	private PrivateStatus Status;
	
	/// <summary>
	/// Upgrade levels. Index 0 scales combo and jump hits, 1 skill 1, 2 skill 2 and 3 skill 3; each
	/// level adds 10% damage.
	/// </summary>
	public int[] stp;
	
	public virtual void Awake()
	{
		controllers = (UnityEngine.CharacterController)GetComponent(typeof(UnityEngine.CharacterController));
		playerController = (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		int id = Status.SelectID;
		stp = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// For SelectID 2 the keys run from "2jiandun0" to "2jiandun3"; a missing key reads 0,
			// which gives a multiplier of 1.
			string key = id + "jiandun" + i;
			stp[i] = UnityEngine.PlayerPrefs.GetInt(key, 0);
		}
	}
	
	public virtual void Start()
	{
		busy = false;
		tuifan = (tuifan1)GetComponent(typeof(tuifan1));
		tuifan.sudu = 15;
		camerap = (SpringFollowCamera2)UnityEngine.Camera.main.GetComponent(typeof(SpringFollowCamera2));
	}
	
	public virtual void Update()
	{
		// Skill 1 ignores Joysticks.funk and always costs 10 fury.
		if (ThirdPersonController.isControllable && alljoy.skill1Button && Status.nuqi >= 10 && !(hittime + 1.5f >= UnityEngine.Time.time))
		{
			// A skill used at 3.7 s makes skill 1 ready again after 5.2 s.
			hittime = UnityEngine.Time.time;
			SendMessage("AddFury", -10);
			SendMessage("Effect", (object)0);
			animation.Play("chong", UnityEngine.PlayMode.StopAll);
			SendMessage("CallAnimation2", "chong");
			audio.PlayOneShot(impact, 0.5f);
			tuifan.qianjin = 10;
			StartCoroutine(DidPunch(10));
		}
		// Skill 2 needs 10 fury but costs only 5 while changecolor.nq is set.
		if (ThirdPersonController.isControllable && alljoy.skill2Button && Status.nuqi >= 10 && !Joysticks.funk && !(hittime + 1 >= UnityEngine.Time.time))
		{
			hittime = UnityEngine.Time.time;
			StartCoroutine(DidPunch(20));
			animation.CrossFade("jiaoti");
			SendMessage("CallAnimation2", "jiaoti");
			tuifan.qianjin = 4;
			if (changecolor.nq)
			{
				SendMessage("AddFury", -5);
			}
			else
			{
				SendMessage("AddFury", -10);
			}
		}
		// Skill 3 has the longest wait, 2 s, and is also blocked while tuifan.bb is set.
		if (ThirdPersonController.isControllable && alljoy.skill3Button && !(hittime + 2 >= UnityEngine.Time.time) && Status.nuqi >= 8 && !Joysticks.funk && !tuifan.bb)
		{
			hittime = UnityEngine.Time.time;
			StartCoroutine(DidPunch(21));
			animation.CrossFade("dunji");
			SendMessage("CallAnimation2", "dunji");
			if (changecolor.nq)
			{
				SendMessage("AddFury", -4);
			}
			else
			{
				SendMessage("AddFury", -8);
			}
		}
		// While no combo runs, ht follows the clock, so the first press never counts as late.
		if (hn == 0)
		{
			ht = UnityEngine.Time.time;
		}
		// busy stays set until the punch's DidPunch ends, so presses during a punch are ignored.
		if (ThirdPersonController.isControllable && !busy && !(hittime + 0.2f >= UnityEngine.Time.time) && alljoy.attackButton && !Joysticks.funk)
		{
			busy = true;
			if (hn == 0)
			{
				hn++;
				StartCoroutine(DidPunch(1));
			}
			else
			{
				// A press within 2 s of the previous one moves to the next step. Presses at 0,
				// 0.7, 1.4 and 2.1 s give steps 1 to 4; a fifth press resets to 0 without
				// punching.
				if (!(UnityEngine.Time.time - ht >= 2))
				{
					hn++;
					if (hn > 4)
					{
						hn = 0;
						busy = false;
					}
					else
					{
						StartCoroutine(DidPunch(hn));
					}
				}
				else
				{
					// A press 2 s or more after the last one restarts the combo at step 1.
					hn = 1;
					StartCoroutine(DidPunch(hn));
				}
			}
			hittime = UnityEngine.Time.time;
			ht = UnityEngine.Time.time;
		}
	}
	
	/// <summary>
	/// Clears the flag that DidPunch sets, 0.5 s after each hit.
	/// </summary>
	public virtual IEnumerator stop()
	{
		yield return new UnityEngine.WaitForSeconds(0.5f);
		ThirdPersonController.yun2 = false;
	}
	
	public virtual IEnumerator DidPunch(int h)
	{
		// Each punch keeps its own copy of the punch fields, so a punch started while this one waits
		// cannot change where, how hard or how long it hits.
		UnityEngine.Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchTime = this.punchTime; int punchHitPoints;
		// Random.Range with ints excludes 20, so the roll adds 0 to 19.
		punchHitPoints = Status.Alldamage + UnityEngine.Random.Range(0, 20);
		SendMessage("Playsounds", (object)0);
		if (h == 1)
		{
			if (!(playerController.GetSpeed() >= 2))
			{
				tuifan.qianjin = 5;
				animation.CrossFade("duan01", 0.2f);
				SendMessage("CallAnimation2", "duan01");
			}
			else
			{
				if (!(playerController.GetSpeed() >= 3))
				{
					tuifan.qianjin = 4;
					animation["walk"].normalizedTime = 0;
					animation.Blend("duan01", 0.9f, 0.1f);
					SendMessage("CallAnimation2", "duan01");
				}
				else
				{
					animation["run"].normalizedTime = 0;
					animation.Blend("chong", 0.8f, 0.1f);
					SendMessage("CallAnimation2", "chong");
				}
			}
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 2;
			// With Alldamage 40, a roll of 10 and stp[0] of 3: 0.5 × 50 × 1.3 = 32.5, which the
			// cast cuts to 32.
			punchHitPoints = (int)(0.5f * punchHitPoints * (stp[0] * 0.1f + 1));
			punchTime = 0.6f;
		}
		if (h == 2)
		{
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 2;
			punchHitPoints = (int)(0.5f * punchHitPoints * (stp[0] * 0.1f + 1));
			punchTime = 0.2f;
			// Step 2 waits here and then for punchHitTime, so it hits 0.5 s after it starts.
			yield return new UnityEngine.WaitForSeconds(0.3f);
			animation.CrossFade("duan02", 0.1f);
			SendMessage("CallAnimation2", "duan02");
			tuifan.qianjin = 4;
		}
		if (h == 3)
		{
			animation.CrossFade("duan03", 0.1f);
			SendMessage("CallAnimation2", "duan03");
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = (int)(0.6f * punchHitPoints * (stp[0] * 0.1f + 1));
			punchTime = 0.4f;
			yield return new UnityEngine.WaitForSeconds(0.2f);
			tuifan.qianjin = 5;
		}
		if (h == 4)
		{
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = (int)(punchHitPoints * (stp[0] * 0.1f + 1));
			animation.CrossFade("duan04", 0.2f);
			SendMessage("CallAnimation2", "duan04");
			yield return new UnityEngine.WaitForSeconds(0.2f);
			tuifan.qianjin = 4;
		}
		if (h == 5)
		{
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints * (stp[0] * 0.1f + 1));
			animation.CrossFade("duan05", 0.3f);
			SendMessage("CallAnimation2", "duan05");
			punchTime = 1f;
			yield return new UnityEngine.WaitForSeconds(0.4f);
			tuifan.qianjin = 8;
			SendMessage("Effect", 3);
		}
		// Checked after the combo branches, so a jump doubles their already scaled damage and
		// replaces their position and radius. For skills, their own branch below sets position and
		// radius again and scales the damage a second time.
		if (playerController.IsJumping())
		{
			punchPosition = new UnityEngine.Vector3(0, -1, 0.5f);
			punchRadius = 5f;
			punchHitPoints = (int)(2 * punchHitPoints * (stp[0] * 0.1f + 1));
			animation.Blend("duan01", 0.9f, 0.1f);
			SendMessage("CallAnimation2", "duan01");
		}
		if (h == 10)
		{
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = (int)(punchHitPoints * (stp[1] * 0.1f + 1));
			// Skill 1 hits 0.7 s after it starts: this wait plus punchHitTime.
			yield return new UnityEngine.WaitForSeconds(0.5f);
		}
		if (h == 20)
		{
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints * (stp[2] * 0.1f + 1));
		}
		if (h == 21)
		{
			tuifan.qianjin = 4;
			punchPosition = new UnityEngine.Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints * (stp[3] * 0.1f + 1));
		}
		// punchHitTime is read from the field now, not from the copy, so a change made during the
		// wait applies.
		yield return new UnityEngine.WaitForSeconds(punchHitTime);
		UnityEngine.Vector3 pos = transform.TransformPoint(punchPosition);
		UnityEngine.GameObject[] enemies = UnityEngine.GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			// Only enemies strictly inside the radius are hit; one exactly at the radius is
			// missed.
			if (!(UnityEngine.Vector3.Distance(enemies[i].transform.position, pos) >= punchRadius))
			{
				if (h == 10)
				{
					camerap.huantime = UnityEngine.Time.time;
					enemies[i].SendMessage("setyun", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				// Combo steps gain 3 fury for each enemy hit, so a hit on three enemies returns 9.
				if (h < 6)
				{
					enemies[i].SendMessage("jitui", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
					SendMessage("AddFury", 3, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				if (h == 20)
				{
					enemies[i].SendMessage("jifei", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				if (h == 21)
				{
					enemies[i].SendMessage("jifei", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
				// Sent as player ID, damage, then Hitstime; receivers without ApplyDamage are
				// skipped silently.
				int[] settingsArray = new int[3];
				settingsArray[0] = ((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID;
				settingsArray[1] = punchHitPoints;
				settingsArray[2] = Hitstime;
				enemies[i].SendMessage("ApplyDamage", settingsArray, UnityEngine.SendMessageOptions.DontRequireReceiver);
				SendMessage("Playsounds", 1);
			}
		}
		// Set even when no enemy was in range.
		ThirdPersonController.yun2 = true;
		StartCoroutine(stop());
		// The remaining time of punchTime after the hit. A branch that does not set punchTime
		// keeps the field's value.
		yield return new UnityEngine.WaitForSeconds(punchTime - punchHitTime);
		// This runs at the end of skills as well, which never set busy.
		busy = false;
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.yellow;
		// The sphere shows the fields' position and radius, which each punch starts from.
		UnityEngine.Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);
	}
	
	public virtual void Main()
	{
	}
}

/*
 * Drives a dual-blade fighter's four-step basic combo and three skills from the FollowerAI button
 * flags read each frame in Update. Each accepted press starts a DidPunch coroutine for a numbered
 * strike kind. The coroutine picks the hit offset, radius and damage, waits, then damages and
 * sends reaction messages to every Enemy-tagged object in range. Skill levels loaded into stp in
 * Awake scale the damage, and the timestamps hittime and ht limit how fast presses are accepted.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Attack_Shuangdao1 : MonoBehaviour
{
	public float punchHitTime;

	public float punchTime;

	/// <summary>
	/// Defaults for the hit point and radius; every kind started from Update overwrites both in
	/// DidPunch's local copies.
	/// </summary>
	private Vector3 punchPosition;

	private float punchRadius;

	private int punchHitPoints;

	/// <summary>
	/// Sent unchanged as the third element of every ApplyDamage payload.
	/// </summary>
	private int Hitstime;

	/// <summary>
	/// Time of the last accepted attack press; while the combo is idle (hn is 0), Update sets it to
	/// the current time every frame.
	/// </summary>
	private float ht;

	/// <summary>
	/// Current combo step: 0 when idle, 1 to 4 for the strike last started.
	/// </summary>
	private int hn;

	/// <summary>
	/// Time of the last accepted skill or attack press; every cooldown check in Update compares
	/// against it.
	/// </summary>
	public float hittime;

	public float hitrepeat;

	public AudioClip impact;

	private tuifan1 tuifan;

	private bool busy;

	private Vector3 moveDirection;

	private PrivateStatus Status;

	private FollowerAI AI;

	/// <summary>
	/// Four skill upgrade levels; stp[0] scales the combo, stp[1] skill 1, stp[2] skill 2, stp[3]
	/// skill 3.
	/// </summary>
	public int[] stp;

	public Attack_Shuangdao1()
	{
		punchHitTime = 0.2f;
		punchTime = 0.4f;
		punchPosition = new Vector3(0f, 0.02f, 0.02f);
		punchRadius = 5.3f;
		punchHitPoints = 10;
		Hitstime = 4;
		ht = -1;
		hitrepeat = 1.2f;
		moveDirection = Vector3.zero;
	}

	/// <summary>
	/// Loads each level from PlayerPrefs under the character's SelectID, then "shuangjian", then
	/// the index, so SelectID 3 reads "3shuangjian0" through "3shuangjian3"; a missing key gives
	/// level 0.
	/// </summary>
	public virtual void Awake()
	{
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		int selectID = Status.SelectID;
		stp = new int[4]
		{
			0,
			0,
			0,
			0
		};
		for (int i = 0; i < 4; i++)
		{
			string key = selectID + "shuangjian" + i;
			stp[i] = PlayerPrefs.GetInt(key, 0);
		}
	}

	/// <summary>
	/// AI and tuifan are only assigned here, so Update and DidPunch depend on Start having run.
	/// </summary>
	public virtual void Start()
	{
		AI = (FollowerAI)GetComponent(typeof(FollowerAI));
		busy = false;
		tuifan = (tuifan1)GetComponent(typeof(tuifan1));
		tuifan.sudu = 20;
	}

	public virtual void Update()
	{
		// Skills and attack presses share hittime, so each one delays the skills.
		if (AI.skill1Button && !(hittime + 1 >= Time.time))
		{
			hittime = Time.time;
			StartCoroutine(DidPunch(5));
		}
		if (AI.skill2Button && !(hittime + 1.5f >= Time.time))
		{
			hittime = Time.time;
			animation.Play("cisha", PlayMode.StopAll);
			audio.PlayOneShot(impact, 0.5f);
			tuifan.qianjin = 7;
			StartCoroutine(DidPunch(6));
			SendMessage("Effect", 4);
			SendMessage("Effect", 11);
			StartCoroutine(ThridPunch());
		}
		if (AI.skill3Button && !(hittime + 1 >= Time.time))
		{
			SendMessage("Effect", 19);
			hittime = Time.time;
			StartCoroutine(DidPunch(10));
			animation.CrossFade("zhaojia");
			StartCoroutine(SecondPunch());
		}
		if (hn == 0)
		{
			ht = Time.time;
		}
		// An attack press is accepted only more than 0.2 s after the last press or skill, so a
		// skill fired earlier in this same frame sets hittime to now and blocks the attack.
		if (!(hittime + 0.2f >= Time.time) && AI.attackButton)
		{
			busy = true;
			if (hn == 0)
			{
				hn++;
				StartCoroutine(DidPunch(1));
			}
			else if (!(Time.time - ht >= 1.8f))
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
				// A gap of 1.8 s or more restarts at strike 1, so a press 2 s after strike 3 gives
				// strike 1, not 4.
				hn = 1;
				StartCoroutine(DidPunch(hn));
			}
			hittime = Time.time;
			ht = Time.time;
		}
	}

	/// <summary>
	/// Kind 21 starts 0.7 s after skill 3's press, and its hit lands after a further 0.2 s wait.
	/// </summary>
	public virtual IEnumerator SecondPunch()
	{
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(DidPunch(21));
	}

	/// <summary>
	/// Kind 20 starts 0.3 s after skill 2's press, so its hit lands at 0.5 s, 0.3 s after kind 6's
	/// hit.
	/// </summary>
	public virtual IEnumerator ThridPunch()
	{
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(DidPunch(20));
	}

	/// <summary>
	/// Kinds 1 to 4 are the combo steps, 5 is skill 1, 6 and 20 belong to skill 2, and 10 and 21 to
	/// skill 3; each branch sets its own shape, damage scale and duration before one shared hit
	/// pass.
	/// </summary>
	public virtual IEnumerator DidPunch(int h)
	{
		// Each strike keeps its own copy of the punch fields, so a strike started while this one
		// waits cannot change what it hits with.
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
		// Random.Range with int arguments excludes the upper bound, so the roll adds 0 to 19.
		punchHitPoints = Status.Alldamage + UnityEngine.Random.Range(0, 20);
		SendMessage("Playsounds", (object)0);
		// Kind 5 raises it to 0.5 s for its own wait; every other kind waits 0.2 s.
		punchHitTime = 0.2f;
		if (h == 1)
		{
			tuifan.qianjin = 2;
			animation.CrossFade("shuang01", 0.2f);
			punchPosition = new Vector3(0f, 1f, 1f);
			punchRadius = 3f;
			punchHitPoints = (int)(punchHitPoints * (stp[0] * 0.1f + 1f));
			punchTime = 0.3f;
		}
		if (h == 2)
		{
			punchPosition = new Vector3(0f, 1f, 1f);
			punchRadius = 3f;
			// With Alldamage 100, a roll of 10 and stp[0] of 2, this gives 1.2 × 110 × 1.2 =
			// 158.4, truncated to 158 by the cast.
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1f));
			punchTime = 0.2f;
			// Kinds 2 to 5 wait here before the shared hit wait, so kinds 2 and 3 land 0.4 s after
			// starting, kind 4 0.5 s and kind 5 0.8 s.
			yield return new WaitForSeconds(0.2f);
			animation.CrossFade("shuang02", 0.1f);
			tuifan.qianjin = 1;
		}
		if (h == 3)
		{
			animation.CrossFade("shuang03", 0.1f);
			punchPosition = new Vector3(0f, 1f, 1.5f);
			punchRadius = 3.5f;
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1f));
			punchTime = 0.2f;
			yield return new WaitForSeconds(0.2f);
			tuifan.qianjin = 1;
		}
		if (h == 4)
		{
			punchPosition = new Vector3(0f, 1f, 1.5f);
			punchRadius = 3.5f;
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1f));
			animation.CrossFade("shuang04", 0.2f);
			punchTime = 0.5f;
			yield return new WaitForSeconds(0.3f);
			tuifan.qianjin = 2;
		}
		if (h == 5)
		{
			punchPosition = new Vector3(0f, 0.5f, 0.5f);
			punchRadius = 5f;
			punchHitPoints = (int)(2f * punchHitPoints * (stp[1] * 0.1f + 1f));
			animation.CrossFade("duan05", 0.3f);
			punchTime = 1f;
			yield return new WaitForSeconds(0.3f);
			tuifan.qianjin = 3;
			punchHitTime = 0.5f;
		}
		if (h == 6)
		{
			punchPosition = new Vector3(0f, 1f, 1f);
			punchRadius = 2.5f;
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[2] * 0.1f + 1f));
		}
		if (h == 10)
		{
			tuifan.qianjin = 1;
			punchPosition = new Vector3(0f, 1f, 1f);
			punchRadius = 4f;
			punchHitPoints = (int)(1.5f * punchHitPoints * (stp[3] * 0.1f + 1f));
		}
		if (h == 20)
		{
			punchPosition = new Vector3(0f, 0f, 1f);
			punchRadius = 3.5f;
			punchHitPoints = (int)(2f * punchHitPoints * (stp[2] * 0.1f + 1f));
		}
		if (h == 21)
		{
			punchPosition = new Vector3(0f, 0f, 1f);
			punchRadius = 3f;
			punchHitPoints = (int)(2f * punchHitPoints * (stp[3] * 0.1f + 1f));
		}
		yield return new WaitForSeconds(punchHitTime);
		if (h == 5)
		{
			SendMessage("Effect", 1);
			audio.PlayOneShot(impact);
		}
		// The offset is in the character's local space, so it turns and moves with the character
		// before the distance test.
		Vector3 pos = transform.TransformPoint(punchPosition);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		int i = 0;
		int count = enemies.Length;
		while (i < count)
		{
			// Only enemies strictly closer than the radius are hit; the list is gathered after the
			// waits, not when the strike started.
			if (!(Vector3.Distance(enemies[i].transform.position, pos) >= punchRadius))
			{
				if (h == 5)
				{
					enemies[i].SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
				}
				// Kinds 1 to 4, 6 and 10 send jitui, kind 5 sends setyun, and kinds 20 and 21 send
				// jifei with false and true.
				if (h < 5 || h == 6 || h == 10)
				{
					enemies[i].SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
				}
				if (h == 20)
				{
					enemies[i].SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
				}
				if (h == 21)
				{
					enemies[i].SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
					enemies[i].SendMessage("slow", 50, SendMessageOptions.DontRequireReceiver);
				}
				enemies[i].SendMessage("ApplyDamage", new int[3]
				{
					((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID,
					punchHitPoints,
					Hitstime
				}, SendMessageOptions.DontRequireReceiver);
				// Healing and the hit sound are sent once per enemy hit, so a strike reaching
				// three enemies adds Status.Rhpt three times.
				SendMessage("AddHealth", Status.Rhpt);
				SendMessage("Playsounds", 5);
			}
			i++;
		}
		// The rest of the strike's duration: kinds 6, 10, 20 and 21 keep the constructor's
		// punchTime of 0.4 s and wait 0.2 s here, while kind 5 waits 1 − 0.5 = 0.5 s.
		yield return new WaitForSeconds(punchTime - punchHitTime);
		busy = false;
	}
}

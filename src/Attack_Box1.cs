/*
 * Turns the follower AI's skill and attack flags into timed melee hits on nearby enemies, with
 * damage scaled by upgrade levels saved per character. Awake reads those levels using the
 * PrivateStatus ID, and Start finds the FollowerAI and tuifan1 components that Update and DidPunch
 * use. Update gates every action on the shared hittime timestamp and walks a four-step combo
 * counter, then starts DidPunch with a punch id. DidPunch picks the radius, damage, animation and
 * forward push for that id. After the delays it damages each Enemy-tagged object within range.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class Attack_Box1 : MonoBehaviour
{
	
	public float punchHitTime;
	
	public float punchTime;
	
	public int[] stp;
	
	private Vector3 punchPosition;
	
	private float punchRadius;
	
	private int punchHitPoints;
	
	/// <summary>
	/// Sent as the third element of every ApplyDamage array.
	/// </summary>
	private int Hitstime;
	
	/// <summary>
	/// Time of the last combo press, used for the 2 second combo window.
	/// </summary>
	private float ht;
	
	/// <summary>
	/// Combo step: 0 means idle, 1 to 4 are the punches already started.
	/// </summary>
	private int hn;
	
	/// <summary>
	/// Time of the last accepted skill or attack, shared by all cooldown checks.
	/// </summary>
	public float hittime;
	
	public float hitrepeat;
	
	private bool busy;
	
	public AudioClip impact;
	
	private PrivateStatus Status;
	
	private FollowerAI AI;
	
	private tuifan1 tuifan;
	
	private  Vector3 moveDirection;
	
	#region Awake/Start/Update
	public Attack_Box1()
	{
		punchHitTime = 0.2F;
		punchTime = 0.4F;
		punchPosition = new Vector3(0, 0.02F, 0.02F);
		punchRadius = 5.3F;
		punchHitPoints = 10;
		Hitstime = 4;
		ht = -1;
		hitrepeat = 1.2F;
		moveDirection = Vector3.zero;
	}
	
	public virtual void Awake()
	{
		Status = ((PrivateStatus)(gameObject.GetComponent(typeof(PrivateStatus))));
		// Awake needs PrivateStatus on the same object, because SelectID picks whose saved levels
		// load.
		int id = Status.SelectID;
		stp = new int[4];
		// Each stp level adds 10% damage: level 3 gives a factor of 1.3. stp[0] scales combo hits
		// and stp[1] to stp[3] scale skills 1 to 3. Missing keys read as 0, which gives a factor
		// of 1.
		for (int i = 0; i < 4; i++)
		{
			string key = id + "jiandun" + i;
			stp[i] = PlayerPrefs.GetInt(key, 0);
		}
	}
	
	public virtual void Start()
	{
		AI = ((FollowerAI)(gameObject.GetComponent(typeof(FollowerAI))));
		busy = false;
		tuifan = ((tuifan1)(gameObject.GetComponent(typeof(tuifan1))));
		tuifan.sudu = 15;
	}
	
	public virtual void Update()
	{
		if (AI.skill1Button)
		{
			// The 1.5, 1 and 2 second gates share hittime, so any skill or attack also delays the
			// others.
			if (!(hittime + 1.5F >= Time.time))
			{
				hittime = Time.time;
				SendMessage("Effect", (object)0);
				animation.Play("chong", PlayMode.StopAll);
				audio.PlayOneShot(impact, 0.5F);
				tuifan.qianjin = 5;
				StartCoroutine_Auto(DidPunch(10));
			}
		}
		if (AI.skill2Button)
		{
			if (!(hittime + 1 >= Time.time))
			{
				hittime = Time.time;
				StartCoroutine_Auto(DidPunch(20));
				animation.CrossFade("jiaoti");
				tuifan.qianjin = 2;
			}
		}
		if (AI.skill3Button)
		{
			if (!(hittime + 2 >= Time.time))
			{
				hittime = Time.time;
				StartCoroutine_Auto(DidPunch(21));
				animation.CrossFade("dunji");
			}
		}
		// While idle, ht tracks the current time, so the first press is measured from itself.
		if (hn == 0)
		{
			ht = Time.time;
		}
		// Combo presses are ignored until 0.2 seconds after the last skill or attack.
		if (!(hittime + 0.2F >= Time.time))
		{
			if (AI.attackButton)
			{
				busy = true;
				if (hn == 0)
				{
					hn++;
					StartCoroutine_Auto(DidPunch(1));
				}
				else
				{
					// A press within 2 seconds of the previous one advances the combo. Presses 1
					// to 4 play DidPunch(1) to DidPunch(4), and the fifth press resets hn to 0
					// without punching.
					if (!((Time.time - ht) >= 2))
					{
						hn++;
						if (hn > 4)
						{
							hn = 0;
							busy = false;
						}
						else
						{
							StartCoroutine_Auto(DidPunch(hn));
						}
					}
					else
					{
						// After a gap of 2 seconds or more, the combo restarts at step 1 instead
						// of resuming.
						hn = 1;
						StartCoroutine_Auto(DidPunch(hn));
					}
				}
				// Every accepted press, including the resetting one, restarts both the cooldown
				// and the combo window.
				hittime = Time.time;
				ht = Time.time;
			}
		}
	}
	
	#endregion
	
	#region Did Punch
	
	public virtual IEnumerator DidPunch(int h)
	{
		// Each punch keeps its own copy of the punch fields, so a punch started while this one waits
		// cannot change where, how hard or how long it hits.
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchTime = this.punchTime; int punchHitPoints;
		// The roll gives 0 to 19, plus Alldamage. Example: a roll of 10 with Alldamage 30 gives
		// 40; with stp[0] at 2, case 1 makes that (int)(0.5 × 40 × 1.2) = 24.
		punchHitPoints = UnityEngine.Random.Range(0, 20) + Status.Alldamage;
		SendMessage("Playsounds", (object)0);
		if (h == 1)
		{
			tuifan.qianjin = 2;
			animation.CrossFade("duan01", 0.2F);
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 2;
			punchHitPoints = ((int)(0.5F * punchHitPoints * (stp[0] * 0.1F + 1)));
			punchTime = 0.6F;
		}
		if (h == 2)
		{
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 2;
			punchHitPoints = ((int)(0.5F * punchHitPoints * (stp[0] * 0.1F + 1)));
			punchTime = 0.2F;
			// Case waits run before the punchHitTime wait, so they push the hit later.
			yield return new WaitForSeconds(0.3F);
			animation.CrossFade("duan02", 0.1F);
			tuifan.qianjin = 1;
		}
		if (h == 3)
		{
			animation.CrossFade("duan03", 0.1F);
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = ((int)(0.6F * punchHitPoints * (stp[0] * 0.1F + 1)));
			punchTime = 0.4F;
			yield return new WaitForSeconds(0.2F);
			tuifan.qianjin = 2;
		}
		if (h == 4)
		{
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = ((int)(punchHitPoints * (stp[0] * 0.1F + 1)));
			animation.CrossFade("duan04", 0.2F);
			yield return new WaitForSeconds(0.2F);
			tuifan.qianjin = 3;
		}
		if (h == 5)
		{
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = ((int)(punchHitPoints * (stp[0] * 0.1F + 1)));
			animation.CrossFade("duan05", 0.3F);
			punchTime = 1.0F;
			yield return new WaitForSeconds(0.4F);
			tuifan.qianjin = 5;
			SendMessage("Effect", 3);
		}
		if (h == 10)
		{
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 3;
			punchHitPoints = ((int)(punchHitPoints * (stp[1] * 0.1F + 1)));
			yield return new WaitForSeconds(0.5F);
		}
		if (h == 20)
		{
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = ((int)(punchHitPoints * (stp[2] * 0.1F + 1)));
		}
		if (h == 21)
		{
			tuifan.qianjin = 3;
			punchPosition = new Vector3(0, 0, 0);
			punchRadius = 4;
			punchHitPoints = ((int)(punchHitPoints * (stp[3] * 0.1F + 1)));
		}
		yield return new WaitForSeconds(punchHitTime);
		// Every case sets a zero offset, so the hit centre is the object's own position.
		Vector3 pos = transform.TransformPoint(punchPosition);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject go = enemies[i];
			// An enemy exactly at punchRadius is not hit.
			if (!(Vector3.Distance(go.transform.position, pos) >= punchRadius))
			{
				if (h == 10)
				{
					go.SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
				}
				// Ids 1 to 5 are the combo hits, which knock enemies back.
				if (h < 6)
				{
					go.SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
				}
				if (h == 20)
				{
					go.SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
				}
				if (h == 21)
				{
					go.SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
				}
				// Objects without an ApplyDamage receiver are skipped silently. The attacker's
				// playerID is read fresh for each hit.
				go.SendMessage("ApplyDamage", (new int[]{((PrivateStatus)(GetComponent(typeof(PrivateStatus)))).playerID, punchHitPoints, Hitstime}), SendMessageOptions.DontRequireReceiver);
				// The hit sound plays once per enemy struck.
				SendMessage("Playsounds", 1);
			}
		}
		// Cases that do not set punchTime keep the field's value.
		yield return new WaitForSeconds(punchTime - punchHitTime);
		// For id 2, punchTime and punchHitTime are both 0.2, so busy clears straight after the
		// hit.
		busy = false;
	}
	
	#endregion
}

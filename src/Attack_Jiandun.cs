/*
 * Reads button state each frame to start attacks: a four-step combo on the attack button, two
 * skill attacks, and a held shield skill whose release can trigger a hit. Every attack runs
 * DidPunch as a coroutine, which picks a hit sphere, a damage value scaled by an stp level and an
 * animation, then sends ApplyDamage and step-specific messages to each Enemy-tagged object inside
 * the sphere. Update and DidPunch share busy, hn, ht and hittime, which gate when a new attack may
 * start. Awake must fill stp from PlayerPrefs before any hit reads it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof(AudioSource))]

public class Attack_Jiandun : MonoBehaviour {
	
	
	public float punchHitTime=0.2f;
	
	public float punchTime =0.4f;
	/// <summary>
	/// Default hit sphere in local space, drawn by OnDrawGizmosSelected; DidPunch copies these
	/// values and overrides them for most steps.
	/// </summary>
	private Vector3 punchPosition =new Vector3(0, 0, 0);
	private float punchRadius = 5.3f;
	private int punchHitPoints=10;
	/// <summary>
	/// Sent as the third element of every ApplyDamage array.
	/// </summary>
	private int Hitstime = 6;

	/// <summary>
	/// ht is the time of the last combo press, and hn is the current combo step, from 0 to 4.
	/// </summary>
	private float ht=-1;
	private int hn;
	
	
	
	/// <summary>
	/// Time the last attack or skill started; -1 lets the first press pass the time checks.
	/// </summary>
	public float hittime=-1;
	
	public float hitrepeat=0.8f;
	
	public AudioClip impact;
	
	private tuifan1 tuifan;
	
	private bool busy;
	
	private Vector3 moveDirection = Vector3.zero;
	private float duntime;
	
	
	
	private CharacterController controllers;
	private ThirdPersonController playerController;
	private PrivateStatus Status;
	
	private SpringFollowCamera2 camerap;



    
	void Awake () {
		controllers = GetComponent<CharacterController>();
		playerController = GetComponent<ThirdPersonController>();
		Status = GetComponent<PrivateStatus>();
		
		// Index 0 scales combo and jump hits, 1 scales skill 1, 2 scales both skill 2 hits, and 3
		// scales the shield-release hit. For SelectID 2 the keys are "2jiandun0" to "2jiandun3"; a
		// missing key reads 0, giving a multiplier of 1.
		stp = new int[4];
		
		
		int id = Status.SelectID;
		
		for(int i=0;i<4;i++)
		{
			string key = id + "jiandun" + i;
			stp[i] = PlayerPrefs.GetInt(key, 0);
		}
		
	}

	
	
	
	
	
	
	
	void Start () {
		busy = false;
		
		tuifan = GetComponent<tuifan1>();
		tuifan.sudu = 15;
		
		// Hits from skill 1 and from the shield release set huantime on this camera component.
		camerap =Camera.main.GetComponent<SpringFollowCamera2>();
		


			
	}
	
	private bool shieldDown = true;
	public int[] stp;
	private int savedDefense;

	
	void Update () {
		
		
		// Skills 1 and 2 share hittime, so either one, or an attack press, delays both by 1 s.
		if (ThirdPersonController.isControllable && alljoy.skill1Button && Status.nuqi>=20 && !(hittime+1>=Time.time))
		{
		
		hittime = Time.time;
		
		SendMessage("AddFury", -20);
		SendMessage("Effect", (object)0);
		
		// Skill 1 starts the h=10 hit, which waits 0.5 s plus punchHitTime before it checks for
		// enemies.
		GetComponent<Animation>().Play("chong",PlayMode.StopAll);
			SendMessage("CallAnimation2","chong");
			
		
		tuifan.qianjin =13;
	
	
		
		StartCoroutine(DidPunch(10));
		SendMessage("Effect", 4);
			SendMessage("Effect", 11);
		

		}
		
		// One press of skill 2 hits twice: h=6 starts at once, and h=20 starts 0.3 s later through
		// SecondPunch.
		if (ThirdPersonController.isControllable && alljoy.skill2Button && Status.nuqi>=20 && !(hittime+1>=Time.time))
		{
		
		hittime = Time.time;
		SendMessage("AddFury", -20);
		GetComponent<Animation>().Play("cisha",PlayMode.StopAll);
			SendMessage("CallAnimation2","cisha");
			GetComponent<AudioSource>().PlayOneShot(impact,0.5f);
		
		tuifan.qianjin =8;
	
	
		
		StartCoroutine(DidPunch(6));

		SendMessage("Effect", 4);

		StartCoroutine(SecondPunch());
		

		}
		
		//技能3//
			
		if (alljoy.skill3Button && Status.nuqi>=20 && !Joysticks.funk && !tuifan.bb)	
		{
			// While the button stays held, the cost is charged at most once every 3 s; it is 10
			// instead of 20 when changecolor.nq is true.
			if(!(duntime+3>=Time.time))
			{if (changecolor.nq)
				SendMessage("AddFury", -10);
			else
			SendMessage("AddFury", -20);
			
			duntime = Time.time;}
			// shieldDown is true while the shield is down; defence is saved in savedDefense before it
			// is raised so both release paths can restore it.
			if(shieldDown)
			{GetComponent<Animation>()["dundang"].layer=9;
				
			GetComponent<Animation>().CrossFade("dundang");
			
			SendMessage("CallAnimation2","dundang");
			
			savedDefense=Status.Alldefense;
			
			SendMessage("Updefence", 90);
			
			ThirdPersonController.yun2=true;
			
			Status.hitw=0.02f;
			
			shieldDown=false;
			}
		}
				    
		      else 
		if (!shieldDown)						       
		{GetComponent<Animation>()["dundang"].layer=0;
		
		
		
			

			// This runs on any frame where the skill 3 condition fails while the shield is up,
			// such as the button being released, nuqi below 20, Joysticks.funk or tuifan.bb. Only
			// a controllable player also plays dunji and lands the h=30 hit.
			Status.Alldefense = savedDefense ;
			

			SendMessage("Updefence", savedDefense);
		
		ThirdPersonController.yun2=false;
		
		Status.hitw=0.5f;
		
		shieldDown=true;
		
		if(ThirdPersonController.isControllable)
		{
		
			GetComponent<Animation>().CrossFade ("dunji");
			SendMessage("CallAnimation2","dunji");
			 StartCoroutine(DidPunch(30));}
		
		}
		
		// A second release path: losing control or a negative Status.relativePosition.z drops the
		// shield without any hit. It does nothing in a frame where the path above already set
		// shieldDown.
		if (!shieldDown)
		if (!ThirdPersonController.isControllable || Status.relativePosition.z<0)
{GetComponent<Animation>()["dundang"].layer=0;

			Status.Alldefense = savedDefense ;
			

			SendMessage("Updefence", savedDefense);
		
		ThirdPersonController.yun2=false;
		
		Status.hitw=0.5f;
		
		shieldDown=true;}
		
		
		
		
		// While no combo is running, ht tracks the current time.
		if (hn==0)
			ht =Time.time;
		
		// A combo press needs the previous hit to have cleared busy and at least 0.1 s since
		// hittime.
		if (ThirdPersonController.isControllable && !busy && !(hittime+0.1f>=Time.time)&& alljoy.attackButton  && !Joysticks.funk) {
			busy = true;
			
				
				// Presses within 2 s of each other step hn through 1, 2, 3 and 4. A fifth press
				// sets hn to 0 and clears busy without a hit. A press after more than 2 s restarts
				// at step 1.
				if (hn==0)
				{
				hn+=1;
				StartCoroutine(DidPunch(1));}
				else
				if (Time.time - ht>= 2)
				{
				hn=1;
				StartCoroutine(DidPunch(hn));}
				else 
				if (Time.time - ht<= 2)
				
			
				
			    {hn+=1;
			    if (hn>4)
			    {hn =0;busy=false;}
				else
				StartCoroutine(DidPunch(hn));}
				
				

				// This is set even on the press that resets the combo, which blocks skills 1 and 2
				// for the next second.
				hittime = Time.time;
				ht =Time.time;
			
			}
		
		
		
		
	}
	
	/// <summary>
	/// Each hit sets yun2 to true, and this clears it 0.5 s later.
	/// </summary>
	IEnumerator stop()
	{yield return new WaitForSeconds (0.5f);
		ThirdPersonController.yun2=false;}
	
	
	
	
	
	IEnumerator SecondPunch()
	{yield return new WaitForSeconds (0.3f);
	
	StartCoroutine(DidPunch(20));
		}
		
		
		
		
	IEnumerator DidPunch(int h) {
		// Each hit keeps its own copy of the punch fields, so a hit started while this one waits
		// cannot change where, how hard or how long it hits.
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchTime = this.punchTime; int punchHitPoints;
		
		// Random.Range with ints returns 0 to 19. Example: Alldamage 100, a roll of 5 and stp[0] =
		// 3 give step 4 damage of (int)(1.5 × 105 × 1.3) = 204.
		punchHitPoints = Status.Alldamage + Random.Range (0, 20);
		
		SendMessage("Playsounds", (object)0);
		
		if (h==1)
		{ 
				
		// Below speed 2 the step-1 hit plays duan01 in place. Below 3 it blends duan01, and at
		// higher speeds it blends chong.
		if (playerController.GetSpeed()<2)
		{tuifan.qianjin=4;
		GetComponent<Animation>().CrossFade ("duan01",0.2f);
		SendMessage("CallAnimation2","duan01");}
		else if (playerController.GetSpeed()<3)
		{tuifan.qianjin=3;
		GetComponent<Animation>()["walk"].normalizedTime = 0;
				
				GetComponent<Animation>().Blend ("duan01", 0.9f, 0.1f);
		SendMessage("CallAnimation2","duan01");}
			else//直接冲锋
			{GetComponent<Animation>()["run"].normalizedTime = 0;
				
				GetComponent<Animation>().Blend ("chong", 0.8f, 0.1f);
		SendMessage("CallAnimation2","chong");}
		
		
		
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 3;
		punchHitPoints=(int)(punchHitPoints*(stp[0]*0.1f+1));
		
		punchTime =0.3f;
		
		yield return new WaitForSeconds(0.2f);
		
		}
		
		if (h==2)
		{
		
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 3;
		punchHitPoints=(int)(punchHitPoints*(stp[0]*0.1f+1));
		punchTime =0.3f;
		
		GetComponent<Animation>().CrossFade ("duan02",0.1f);
		SendMessage("CallAnimation2","duan02");
		yield return new WaitForSeconds(0.3f);
		tuifan.qianjin=3;
		}
		
		if (h==3)
		{
		GetComponent<Animation>().CrossFade ("duan03",0.1f);
		SendMessage("CallAnimation2","duan03");
		punchPosition = new Vector3(0, 1, 1.5f);
		punchRadius = 3.5f;
		punchHitPoints=(int)(punchHitPoints*(stp[0]*0.1f+1));
		punchTime =0.3f;
		
		yield return new WaitForSeconds(0.2f);
		tuifan.qianjin=3;
		}
		
		if (h==4)
		{
		punchPosition = new Vector3(0, 1, 1.5f);
		punchRadius = 3.5f;
		punchHitPoints=(int)(1.5f*punchHitPoints*(stp[0]*0.1f+1));
		
		GetComponent<Animation>().CrossFade ("duan04",0.1f);
		SendMessage("CallAnimation2","duan04");
		yield return new WaitForSeconds(0.2f);
		
		tuifan.qianjin=4;
		}
		
		// This check comes after the step blocks, so a jumping combo hit gets both its step
		// multiplier and this one. Step 1 with stp[0] = 0 ends at 1.5 times the base.
		if(playerController.IsJumping())
		{
		
		punchPosition = new Vector3(0, -1, 0.5f);
		punchRadius = 5;
		punchHitPoints=(int)(1.5f*punchHitPoints*(stp[0]*0.1f+1));
		GetComponent<Animation>().Blend ("jumpattack", 0.9f, 0.1f);
		SendMessage("CallAnimation2","jumpattack");
		}
		
		// No extra wait here, so this hit lands after punchHitTime only.
		if (h==6)
		{
		
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 2.5f;
		punchHitPoints=(int)(0.7f*punchHitPoints*(stp[2]*0.1f+1));
		
		}
		
		if (h==10)
		{
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 2.5f;
		punchHitPoints=(int)(1.2f*punchHitPoints*(stp[1]*0.1f+1));
		
		yield return new WaitForSeconds(0.5f);
		}
		
		if (h==20)
		{
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 5;
		punchHitPoints=(int)(1.5f*punchHitPoints*(stp[2]*0.1f+1));
		
		SendMessage("Effect", 5);
		}
		
		if (h==30)
		{
		punchPosition = new Vector3(0, 1, 1);
		punchRadius = 5;
		punchHitPoints=(int)(punchHitPoints*(stp[3]*0.1f+1));
		
		SendMessage("Effect", 19);
		}
		
		yield return new WaitForSeconds(punchHitTime);
		
		
		
		Vector3 pos = transform.TransformPoint(punchPosition);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach (GameObject enemy in enemies)

		{
		// Distance is measured from each enemy's pivot to the sphere centre and must be strictly
		// less than the radius.
		if (Vector3.Distance(enemy.transform.position,pos) < punchRadius )
			{
				if (h==10)
			{enemy.SendMessage("setyun",null,SendMessageOptions.DontRequireReceiver);
			SendMessage("AddFury", 10,SendMessageOptions.DontRequireReceiver);
			camerap.huantime=Time.time;
			GetComponent<AudioSource>().PlayOneShot(impact,0.5f);}
			
			// This covers combo steps 1 to 4 and the first hit of skill 2.
			if (h<=6)
			{enemy.SendMessage("jitui",null,SendMessageOptions.DontRequireReceiver);
			
			SendMessage("AddFury", 4,SendMessageOptions.DontRequireReceiver);
				}
				
			if (h==20)
			{enemy.SendMessage("jifei",false,SendMessageOptions.DontRequireReceiver);
			SendMessage("Effect", 4);}
			
			if (h==30)
			{
			camerap.huantime=Time.time;
			enemy.SendMessage("jifei",true,SendMessageOptions.DontRequireReceiver);
			enemy.SendMessage("slow",50,SendMessageOptions.DontRequireReceiver);
			SendMessage("Effect", 4);
			}
			
			// A new array is built for each enemy hit.
			int[] settingsArray=new int[3];
			
			settingsArray[0]=GetComponent<PrivateStatus>().playerID;
			settingsArray[1]=punchHitPoints;
			settingsArray[2]=Hitstime;

			enemy.SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
			
		   	SendMessage("Playsounds", 4);
		   	
		   	
		   	}
		}
		
		ThirdPersonController.yun2=true;
		
		StartCoroutine(stop());
		
		// The wait after the hit is punchTime minus punchHitTime; steps that don't set punchTime
		// use the field's value.
		yield return new WaitForSeconds(punchTime - punchHitTime);
		
		// With the defaults, combo steps clear busy 0.1 s after the hit (0.3 − 0.2), while h=6
		// uses the field's 0.4 and waits 0.2 s.
		busy = false;
		
	}
	
	
	
	/// <summary>
	/// Draws only the field defaults, not the sphere a given step uses.
	/// </summary>
	void OnDrawGizmosSelected()
	{	
	
	
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition),punchRadius);
		
	
	}
	
	
}

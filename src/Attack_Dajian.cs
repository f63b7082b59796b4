/*
 * Reads four skill levels for the selected character from PlayerPrefs, then each frame turns
 * attack and skill button presses into hit coroutines. Update checks control, fury (Status.nuqi)
 * and cooldown timers, spends fury through SendMessage and starts DidPunch with a code: 1–3 for
 * the ground combo, 8 for a jump attack, 10–12 for skill 1, 20 for skill 2 and 30 for each spin
 * tick that Round starts. DidPunch picks reach, radius and damage for its code, waits, then sends
 * reaction and damage messages to every "Enemy"-tagged object in range. busy, hittime, hn and
 * spinning are the state that the input checks share with these coroutines.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class Attack_Dajian : MonoBehaviour
{
	
	public float punchHitTime = 0.2f;
	public float punchTime = 0.4f;
	private Vector3 punchPosition = new Vector3(0,0.02f,0.02f);
	private float punchRadius = 5.3f;
	private int punchHitPoints = 10;
	/// <summary>
	/// Sent unchanged as the third element of every ApplyDamage payload.
	/// </summary>
	private int Hitstime = 7;
	/// <summary>
	/// Time of the last combo press; while hn is 0 it follows Time.time each frame.
	/// </summary>
	private float ht = -1;
	/// <summary>
	/// Combo step: 0 idle, 1–3 ground combo, 8 after a jump attack.
	/// </summary>
	private int hn;
	/// <summary>
	/// Time of the last skill 1, skill 2 or ground attack; jump attacks do not update it.
	/// </summary>
	public float hittime;
	public float hitrepeat = 1.2f ;
	public AudioClip impact;
	public AudioClip zhuanquan;
	 

	/// <summary>
	/// Set on an attack press and cleared at the end of any DidPunch, including skill hits.
	/// </summary>
	private bool busy;
	private tuifan1 tuifan;
	
	private Vector3 moveDirection = Vector3.zero;
	private Transform cc;
	private CharacterController controllers;
	private ThirdPersonController playerController;
	private PrivateStatus Status;
	private bool spinning;
	/// <summary>
	/// Time a spin finished; the next spin needs 2 s past it.
	/// </summary>
	private float wlasttime;
	private SpringFollowCamera2 camerap;
	/// <summary>
	/// Levels that each add 10% damage: index 0 combo and jump, 1 skill 1, 2 skill 2, 3 spin.
	/// </summary>
	public int[] stp;
	
	public void Awake (){
	controllers = (CharacterController)GetComponent(typeof(CharacterController));
	playerController = (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
	
	Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
	stp = new int[4];
	int id = Status.SelectID;
	for(int k =0;k<4;k++)
	{
		// For SelectID 3 the keys are "3dajian0" to "3dajian3"; a missing key reads as 0, meaning
		// no bonus.
		string key = id +"dajian" + k;
		stp[k] = PlayerPrefs.GetInt(key,0);
	}
	}
	
		/// <summary>
		/// Adds skill 1's follow-up hits at 0.5 s and 1.0 s, centred 6 and then 10 units ahead.
		/// </summary>
		public IEnumerator SecondPunch()
		{
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(DidPunch(11));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(DidPunch(12));
		}

	public void Start ()
	{
		busy = false;
		tuifan = (tuifan1)GetComponent(typeof(tuifan1));
		tuifan.sudu = 10;
		// Camera.main must carry SpringFollowCamera2, because DidPunch(10) writes its huantime.
		camerap = (SpringFollowCamera2)Camera.main.GetComponent(typeof(SpringFollowCamera2));
	}

	public void Update () {
		// Skills 1 and 2 share hittime, so either one, or an attack press, delays both by 1.5 s.
		if ((ThirdPersonController.isControllable ) && alljoy.skill1Button && hittime+1.5f<Time.time && Status.nuqi>=25 && !Joysticks.funk && !tuifan.bb)
		{	hittime = Time.time;
			animation.CrossFade("shupi");
			SendMessage("CallAnimation2", "shupi");
			// With changecolor.nq set, skill 1 costs 12 fury, yet 25 are still required to cast
			// it.
			if (changecolor.nq) SendMessage("AddFury",-12);
			else	SendMessage("AddFury",-25);
			SendMessage("Effect",6);
			StartCoroutine(DidPunch(10));
			StartCoroutine(SecondPunch());
		}
		if ((ThirdPersonController.isControllable ) && alljoy.skill2Button && Status.nuqi>=20 && hittime+1.5f<Time.time)
		{	hittime = Time.time;
		SendMessage("AddFury",-20);
		SendMessage("Effect",11);
			animation.Play("tuci", PlayMode.StopAll);
			SendMessage("CallAnimation2","tuci");
			audio.PlayOneShot(impact,0.5f);
			tuifan.qianjin = 7;
			StartCoroutine(DidPunch(20));
			SendMessage("Effect",4);
			SendMessage("Effect", 21);
		}
		// The spin ignores hittime and is gated only by spinning and wlasttime; Round charges its
		// fury.
		if ((ThirdPersonController.isControllable ) && alljoy.skill3Button && Status.nuqi>=50 && !spinning && wlasttime+2f<Time.time)
		{
			SendMessage("Effect",4);
			StartCoroutine(Round());
			SendMessage("Effect", 19);
		}
		
		// This makes the 3 s window below count from the last combo press.
		if (hn ==0) ht = Time.time;
		if((ThirdPersonController.isControllable ) && !busy && !spinning && hittime +0.2f <Time.time && alljoy.attackButton &&!Joysticks.funk)
		{
			busy = true;
			if (playerController.IsJumping())
			{
				// With hn at 8, the next press within 3 s raises it to 9, which resets the combo
				// without a hit.
				hn = 8;
				StartCoroutine(DidPunch(8));
			}
			else
			{
			if (hn ==0){
				hn ++;
				StartCoroutine(DidPunch(1));}
				else{
				// Presses give steps 1, 2, 3; the next one makes hn 4, which resets to 0 with no
				// hit and frees busy. A press more than 3 s after the last restarts at step 1.
				if(Time.time-ht<3){
					hn++;
				if (hn >3) { hn =0; busy = false;}
				else
					StartCoroutine(DidPunch(hn));
				}
				else{
				hn=1;
				StartCoroutine(DidPunch(hn));}
				}
				
				hittime = Time.time;
				ht = Time.time;
			}
		}
	}
		
		/// <summary>
		/// Spin skill: up to six hits 0.5 s apart, each only while "changzhuan" still plays.
		/// spinning blocks normal attacks and a second spin meanwhile.
		/// </summary>
		public IEnumerator Round()
		{
		// Fury is spent even if the check below fails and no ticks follow.
		if (changecolor.nq) SendMessage("AddFury",-25); else SendMessage("AddFury",-50);
		animation.CrossFade("changzhuan");
		SendMessage("CallAnimation2","changzhuan");
		audio.PlayOneShot(zhuanquan,0.6f);
		if(!spinning && animation.IsPlaying("changzhuan"))
		{
		spinning=true;
			StartCoroutine(DidPunch(30));
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);
			SendMessage("Effect", 23);}
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);}
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);
			SendMessage("Effect", 23);}
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);}
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);
			SendMessage("Effect", 23);}
		yield return new WaitForSeconds(0.5f);
			if(animation.IsPlaying("changzhuan")){
			StartCoroutine(DidPunch(30));
			SendMessage("Effect",4);}
		spinning=false;
		}
		// Set after the last tick, about 2.5 s in, so the next spin is possible about 4.5 s after
		// the start.
		wlasttime = Time.time;
		}

	/// <summary>
	/// Each call works on its own copies of punchPosition, punchRadius, punchHitPoints, punchHitTime
	/// and punchTime, starting from the fields, so overlapping coroutines keep their own values.
	/// </summary>
	public IEnumerator DidPunch (int h)
	{
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
		// Base damage is Alldamage plus an integer from 0 to 19.
		punchHitPoints = Status.Alldamage+Random.Range(0, 20);
		SendMessage("Playsounds",(object)0);
		if(h == 1) {
			// Below speed 2 the swing is played standing, below 4 it is blended from walk, and
			// above that it is the running "tuci" thrust.
			if (playerController.GetSpeed()<2)
			{
			tuifan.qianjin = 6;
			animation.CrossFade("chang01",0.2f);
			SendMessage("CallAnimation2","chang01");}
			else{
			if (playerController.GetSpeed()<4){
			tuifan.qianjin = 4;
				animation["walk"].normalizedTime = 0; 
				animation.Blend("chang01",0.9f,0.1f);
				SendMessage("CallAnimation2","chang01");
				}
			else{
				animation["run"].normalizedTime = 0; 
				animation.Blend("tuci",0.8f,0.1f);
				SendMessage("CallAnimation2","tuci");}
			}
			punchPosition = new Vector3(0,1,1.5f);
			punchRadius = 3.5f;
			// Example: Alldamage 50, roll 10, stp[0] 3 gives 1.2 × 60 × 1.3 = 93.6, truncated to
			// 93.
			punchHitPoints = (int)(1.2f*punchHitPoints*(stp[0]*0.1f+1));
			punchHitTime = 0.2f;
			punchTime = 0.2f;
			}
		if(h == 2) {
			punchPosition = new Vector3(0,1,1.5f);
			punchRadius = 4;
			punchHitPoints = (int)(1.2f*punchHitPoints*(stp[0]*0.1f+1));
			punchHitTime = 0.3f;
			punchTime = 0.3f;
			// The hit lands 0.7 s after the press: 0.4 s here plus a punchHitTime of 0.3 s.
			yield return new WaitForSeconds(0.4f);
			animation.CrossFade("chang02",0.1f);
			SendMessage("CallAnimation2","chang02");
			tuifan.qianjin = 5;
			}
		if(h == 3) {
			animation.CrossFade("chang03",0.1f);
			SendMessage("CallAnimation2","chang03");
			punchPosition = new Vector3(0,1,2);
			punchRadius = 5;
			punchHitPoints = (int)(2*punchHitPoints*(stp[0]*0.1f+1));
			punchHitTime = 0.5f;
			punchTime = 0.4f;
			yield return new WaitForSeconds(0.3f);
			// Control returns at the end unless ThirdPersonController.yun is set.
			ThirdPersonController.isControllable = false;
			tuifan.qianjin = 6;
			}
		// Keeps the field timings: a 0.2 s hit delay and a 0.4 s recovery.
		if(h == 8) {
			punchPosition = new Vector3(0,-1,1);
			punchRadius = 5f;
			punchHitPoints = (int)(2*punchHitPoints*(stp[0]*0.1f+1));
			animation.CrossFade("shupi",0.3f);
			SendMessage("CallAnimation2","shupi");
			}
		if(h == 10) {
			punchPosition = new Vector3(0,0,2);
			punchRadius = 5;
			punchHitPoints = (int)(1.5f*punchHitPoints*(stp[1]*0.1f+1));
			punchHitTime = 0.3f;
			}
		if(h == 11) {
			punchPosition = new Vector3(0,0,6);
			punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints*(stp[1]*0.1f+1));
			punchHitTime = 0.3f;
			}
		if(h == 12) {
			punchPosition = new Vector3(0,0,10);
			punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints*(stp[1]*0.1f+1));
			punchHitTime = 0.3f;
			}
		if(h == 20) {
			punchPosition = new Vector3(0,1,2);
			punchRadius = 4;
			punchHitPoints = (int)(2*punchHitPoints*(stp[2]*0.1f+1));
			}
		if(h == 30) {
			// A spin tick is centred on the character with a radius of 9.
			punchPosition = new Vector3(0,0,0);
			punchRadius = 9;
			punchHitPoints = (int)(0.7f*punchHitPoints*(stp[3]*0.1f+1));
			}
			
		yield return new WaitForSeconds(punchHitTime);
		if (h == 10) 
			{
			SendMessage("Effect",2);
			camerap.huantime = Time.time;
			}
		
		if (h ==3) tuifan.qianjin = 2;
			// Computed after the wait, so the hit point follows the character's movement.
			Vector3 pos = transform.TransformPoint(punchPosition);
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			for(int a = 0, b = enemies.Length; a < b; a ++)
			{
				if (Vector3.Distance(enemies[a].transform.position, pos) < punchRadius)
				{
				if (h == 10) enemies[a].SendMessage("setyun",null, SendMessageOptions.DontRequireReceiver);
				// Because codes start at 1, h<3 here means codes 1 and 2 only.
				if (h<3 || h==30 || h == 10 || h == 11 || h == 12) enemies[a].SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
				// Fury is gained per enemy hit, so step 1 landing on three enemies gives 21.
				if (h<3 || h == 12) SendMessage("AddFury",7,SendMessageOptions.DontRequireReceiver);
				if (h == 30) SendMessage("AddFury",1,SendMessageOptions.DontRequireReceiver);
				if (h == 3) enemies[a].SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
				if(h == 20)enemies[a].SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
				// Payload: attacker playerID, damage, Hitstime.
				int[] settingsArray = new int[3];
				settingsArray[0]=((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID;
				settingsArray[1]=punchHitPoints;
				settingsArray[2]=Hitstime;
				enemies[a].SendMessage("ApplyDamage",settingsArray, SendMessageOptions.DontRequireReceiver);
				SendMessage("Playsounds",2);}}
			
	yield return new WaitForSeconds(punchTime);
	busy = false;
	// Only after punchTime is busy released, so the next attack press must wait for it.
	if (!ThirdPersonController.yun) ThirdPersonController.isControllable = true;
	}
	
	public void OnDrawGizmosSelected(){
		Gizmos.color = Color.yellow;
		// Draws the field defaults, not the per-code values used by DidPunch.
		Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);	
	}
}

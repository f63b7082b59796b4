/*
 * Runs this character's basic four-hit chain and three fury-costing skills, and resolves every
 * hit. Awake reads four upgrade levels from PlayerPrefs into stp, and Update turns button presses
 * into DidPunch coroutines, each with a move code. DidPunch picks a hit sphere, damage and timing
 * for its code, waits, then damages every "Enemy"-tagged object inside the sphere, and at the end
 * clears busy and may give control back. Update and DidPunch share hittime as a cooldown and busy
 * as a lock on basic attacks, and skill coroutines chain extra DidPunch calls after fixed delays.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]

public class Attack_Shuangdao : MonoBehaviour {
	
	
	
	/// <summary>
	/// DidPunch copies this value but then sets its own hit delay: 0.2 s for every code, raised to
	/// 0.5 s for code 5.
	/// </summary>
	public float punchHitTime = 0.2f;
	public float punchTime = 0.4f;
	
	private Vector3 punchPosition  = new Vector3( 0 , 0.02f , 0.02f );
	private float punchRadius = 5.3f;
	private int punchHitPoints = 10;
    /// <summary>
    /// Sent unchanged as the third entry of every ApplyDamage array.
    /// </summary>
    private int Hitstime = 4;
	

	/// <summary>
	/// Time of the last basic-attack press; while hn is 0, Update sets it to the current time every
	/// frame.
	/// </summary>
	float ht=-1;
	/// <summary>
	/// Position in the four-hit chain, 0 when no chain is running.
	/// </summary>
	int hn;
	/// <summary>
	/// Start time of the last attack or skill; every button checks how long ago it was.
	/// </summary>
	public float hittime;
	public float hitrepeat = 1.2f;
	public AudioClip impact;
	
	tuifan1 tuifan;
	bool busy ;
	
	private Vector3 moveDirection = Vector3.zero;
	
	private CharacterController controllers;
	private ThirdPersonController playerController;
	private PrivateStatus Status;
	private SpringFollowCamera2 camerap;
	
	/// <summary>
	/// Upgrade levels, each adding 10% damage: [0] basic chain, [1] code 5, [2] codes 6 and 20, [3]
	/// codes 10 and 21.
	/// </summary>
	public int[] stp;
	
	void  Awake (){
	controllers =  (CharacterController)GetComponent(typeof(CharacterController));
	playerController =  (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
	Status =  (PrivateStatus)GetComponent(typeof(PrivateStatus));
		int id= Status.SelectID;
	stp = new int[4];
		for(int i=0;i<4;i++)
		{
		
			// For SelectID 2 the keys run from "2shuangjian0" to "2shuangjian3".
			string key = id + "shuangjian" + i;
			
			// A missing key reads as 0, which leaves that damage factor at 1.
			stp[i] = PlayerPrefs.GetInt(key);
		}
	}
	 
	void  Start (){
		
		busy = false;
		tuifan  = (tuifan1)this.GetComponent(typeof(tuifan1)  );
		tuifan.sudu = 22;
		
		camerap= (SpringFollowCamera2) Camera.main.GetComponent(typeof(SpringFollowCamera2)  );
	}
	
	 
	void  Update (){
		// Skill 1 (code 5) needs 15 nuqi and 1 s since hittime, costs 8 while changecolor.nq is
		// set and 15 otherwise.
		if(ThirdPersonController.isControllable)
		 if (alljoy.skill1Button && (Time.time - hittime> 1) &&  Status.nuqi>=15  && !Joysticks.funk  && !tuifan.bb)
			{
				// Skills and attack presses share hittime, so each one delays the skills.
				hittime = Time.time;
				StartCoroutine( DidPunch(5) );
				
				if(changecolor.nq)
					SendMessage("AddFury",-8 );
				else
					SendMessage("AddFury",-15 );

			} 
		
		// Skill 2 needs 20 nuqi and 1.5 s, hits with code 6 at once and with code 20 through
		// ThridPunch 0.3 s later.
		if(ThirdPersonController.isControllable)
			if (alljoy.skill2Button && Status.nuqi>=20 && (Time.time - hittime > 1.5) )
			{
				hittime = Time.time;
				SendMessage("AddFury",-20 );
	            animation.Play("cisha",PlayMode.StopAll);
				SendMessage("CallAnimation2", "cisha");
				audio.PlayOneShot(impact,0.5f);

				tuifan.qianjin = 14;
                StartCoroutine(DidPunch(6));
				SendMessage("Effect",4 );
				SendMessage("Effect",11 );
				
				StartCoroutine(ThridPunch() );

			}
		
		// Skill 3 hits with code 10 at once and with code 21 through SecondPunch 0.7 s later, at
		// the same cost rule as skill 1.
		if(ThirdPersonController.isControllable)
		 if (alljoy.skill3Button && (Time.time - hittime> 1) &&  Status.nuqi>=15  && !Joysticks.funk  && !tuifan.bb)
			{
			
			    SendMessage("Effect",19 );
				
				hittime = Time.time;
				StartCoroutine( DidPunch(10) );
				animation.CrossFade("zhaojia");
				SendMessage("CallAnimation2", "zhaojia");
				
				if(changecolor.nq)
					SendMessage("AddFury",-8 );
				else
					SendMessage("AddFury",-15 );
				
				StartCoroutine(SecondPunch() );

			}
		

		
		
		if(hn==0)
		{
			ht = Time.time;
			
		}
		
		
		// busy holds further presses until the current swing ends. Trace: the first press gives hn
		// 1; presses within 1.8 s of the last give 2, 3 and 4; a longer gap starts again at 1.
		if (ThirdPersonController.isControllable && !busy && (Time.time - hittime> 0.1) && alljoy.attackButton  && !Joysticks.funk )
		{
			busy = true;
			
			if(hn==0)
			{
				hn++;
			    StartCoroutine( DidPunch(1));
			}else if(Time.time - ht<1.8)
			{
				hn++;
				// A fifth press swings nothing; it only resets the chain, while hittime and ht
				// still update below.
				if(hn>4)
				{
					hn = 0;
					busy=false;
				}
				else
				    StartCoroutine( DidPunch(hn) );
			}else
			{
				hn = 1;
				StartCoroutine( DidPunch(hn));
			}
			
			hittime = Time.time;
			ht = Time.time;
		
		}
		
	}
	
	
	IEnumerator stop( )
	{
	
		yield return new WaitForSeconds(0.5f);
		
		ThirdPersonController.yun2 = false;

	}
	
	IEnumerator SecondPunch()
	{
	    yield return new WaitForSeconds(0.7f);
		
		StartCoroutine( DidPunch(21));
	}
	
	IEnumerator ThridPunch()
	{
	    yield return new WaitForSeconds(0.3f);
		
		StartCoroutine( DidPunch(20));
	}

	IEnumerator DidPunch(int h){
		// Each call keeps its own copy of the punch fields, so a swing started while this one waits
		// cannot change where, how hard or how long it hits.
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
		
		// Base damage is Status.Alldamage plus a random 0–19, before the per-code multiplier.
		punchHitPoints = Status.Alldamage+Random.Range(0,20);
		
		SendMessage("Playsounds",(object)0);
		punchHitTime =0.2f;
		
		if(h == 1)  
		{
			
		    if(playerController.IsJumping ( ))
			 {  
				animation.CrossFade("jumpattack",0.1f);
					SendMessage("CallAnimation2", "jumpattack");
			}else
			{	if(playerController.GetSpeed() < 2) 
				{
					tuifan.qianjin = 5;
					animation.CrossFade("shuang01",0.1f);
					SendMessage("CallAnimation2", "shuang01");}
					else if( playerController.GetSpeed() < 4)
						{
							tuifan.qianjin = 4;
							animation["walk"].normalizedTime = 0;
							animation.Blend("shuang01",0.9f,0.1f);
							SendMessage("CallAnimation2", "shuang01");
						}
					else {
							animation["run"].normalizedTime = 0;
							animation.Blend("chong",0.8f,0.1f);
							SendMessage("CallAnimation2", "chong");
						  }
				
			}

		    punchPosition = new Vector3(0,1,1);
			punchRadius = 3;
			// Codes 1 to 4 all scale with stp[0].
			punchHitPoints  = (int)(punchHitPoints * ( stp[0]*0.1f+1));
			punchTime = 0.3f;
	
		}
		if(h == 2)  
		{
		    punchPosition = new Vector3(0,1,1);
			punchRadius = 3;
			
			punchHitPoints  = (int)(1.2f * punchHitPoints * ( stp[0]*0.1f+1));
			punchTime = 0.3f;
			animation.CrossFade("shuang02",0.1f);
			SendMessage("CallAnimation2", "shuang02");
			
			
			yield return new WaitForSeconds(0.2f);
			tuifan.qianjin = 4;
			
		}
		
		if(h == 3)  
		{
		    animation.CrossFade("shuang03",0.1f);
			SendMessage("CallAnimation2", "shuang03");
			punchPosition = new Vector3(0,1,1.5f);
			punchRadius = 3.5f;
			punchHitPoints  = (int)(1.2f * punchHitPoints * ( stp[0]*0.1f+1));
			punchTime = 0.2f;
			
			
			
		    yield return new WaitForSeconds(0.2f);
			tuifan.qianjin = 3;
		}
		
		if(h == 4)  
		{
			punchPosition = new Vector3(0,1,1.5f);
			punchRadius = 3.5f;
            // With base 50 and stp[0] at 5 this gives (int)(1.6 × 50 × 1.5) = 120.
            punchHitPoints  = (int)(1.6f * punchHitPoints * ( stp[0]*0.1f+1));
		    animation.CrossFade("shuang04",0.1f);
			SendMessage("CallAnimation2", "shuang04");
			punchTime = 0.5f;
			
			yield return new WaitForSeconds(0.3f);
			tuifan.qianjin = 4;
		}
		
		if(h == 5)  
		{
			punchPosition = new Vector3(0,0.5f,0.5f);
			punchRadius = 5;
			punchHitPoints  = (int)(2 * punchHitPoints * ( stp[1]*0.1f+1));
			animation.CrossFade("duan05",0.2f);
			SendMessage("CallAnimation2", "duan05");
			punchTime = 1.0f;
			
			yield return new WaitForSeconds(0.3f);
			// Only code 5 removes control, and it comes back at the end of this coroutine unless
			// yun is set.
			ThirdPersonController.isControllable = false;
			tuifan.qianjin = 12;
			punchHitTime = 0.5f;
			
		}
		if(h == 6)
		{
			punchPosition = new Vector3(0,1,1);
			punchRadius = 2.5f;
		    punchHitPoints  = (int)(1.2f * punchHitPoints * ( stp[2]*0.1f+1));
		}
		
		if(h == 10)
		{
			tuifan.qianjin = 6;
			punchPosition = new Vector3(0,1,1);
			punchRadius = 4;
		    punchHitPoints  = (int)(1.5f * punchHitPoints * ( stp[3]*0.1f+1));
		}
		
		if(h == 20)
		{
			punchPosition = new Vector3(0,0,1);
			punchRadius = 3.5f;
		    punchHitPoints  = (int)(2 * punchHitPoints * ( stp[2]*0.1f+1));
		}
		if(h == 21)
		{
			punchPosition = new Vector3(0,0,1);
			punchRadius = 3;
		    punchHitPoints  = (int)(2 * punchHitPoints * ( stp[3]*0.1f+1));
		}
		// Total delay before the hit: code 5 takes 0.3 + 0.5 s, codes 2 and 3 take 0.4 s, code 4
		// takes 0.5 s, the rest 0.2 s.
		yield return new WaitForSeconds(punchHitTime);
		
		if(h == 5)
		{
			
			SendMessage("Effect",1 );
			camerap.huantime = Time.time;
			audio.PlayOneShot(impact);
		}
		
		// punchPosition is local to this character, so the hit sphere moves and turns with it.
		var pos = transform.TransformPoint(punchPosition);
		
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++) {
	
			var dist = Vector3.Distance(enemies[i].transform.position, pos);
			if (dist < punchRadius) {
				
				if(h==5)
					enemies[i].SendMessage("setyun",null,SendMessageOptions.DontRequireReceiver );
				// Only the basic chain and codes 6 and 10 send "jitui", and they refill 5 fury for
				// each enemy they hit.
				if(h<5 ||h==6 ||h==10)
				{
				enemies[i].SendMessage("jitui",null,SendMessageOptions.DontRequireReceiver );
				SendMessage("AddFury",5,SendMessageOptions.DontRequireReceiver );
				}
					
				if(h==20)
					enemies[i].SendMessage("jifei",false,SendMessageOptions.DontRequireReceiver );
				if(h==21)
				{
					enemies[i].SendMessage("jifei",true,SendMessageOptions.DontRequireReceiver );
				    enemies[i].SendMessage("slow",50,SendMessageOptions.DontRequireReceiver );
				}
				
			    
				// ApplyDamage receives the attacker's playerID, the damage and Hitstime, in that
				// order.
				int[] settingsArray = new int[3];
				settingsArray[0] = ((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID;
				settingsArray[1] = punchHitPoints;
				settingsArray[2] = Hitstime;
				
						
				enemies[i].SendMessage ("ApplyDamage", settingsArray,SendMessageOptions.DontRequireReceiver );
				
			
				// The heal is applied once for each enemy hit, not once per swing.
				SendMessage("AddHealth",Status.Rhpt );
				
				SendMessage("Playsounds",5 );
			}
		}
		// yun2 stays set for 0.5 s through stop, even when nothing was hit.
		ThirdPersonController.yun2 = true;
		StartCoroutine(stop( ));
		// For code 4 the tail is 0.5 − 0.2 = 0.3 s.
		yield return new WaitForSeconds( punchTime - punchHitTime);
		// The end of any swing clears busy, including a skill swing.
		busy = false;
		if(!ThirdPersonController.yun)
			ThirdPersonController.isControllable = true;
	}
	

  
	/// <summary>
	/// Shows the fields' hit sphere, which each swing starts from, in the editor.
	/// </summary>
	void OnDrawGizmosSelected (){
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere( transform.TransformPoint(punchPosition), punchRadius );
	}
}

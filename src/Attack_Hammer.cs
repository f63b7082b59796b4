/*
 * Runs a hammer character's attacks from input flags on alljoy: a three-hit ground combo with a
 * follow-up blow, a jump smash, a stun slam, a hold-to-charge swing and a multi-hit spin. Every
 * move goes through the DidPunch coroutine, which sets the hit sphere's offset, radius, timings
 * and damage for its move code, waits, then sends reactions and ApplyDamage to each object tagged
 * Enemy inside the sphere. Damage scales with per-skill levels loaded from PlayerPrefs in Awake.
 * The fields busy, spinning, hittime, duntime and hn decide which moves may start, and DidPunch
 * clears busy and restores control when its swing ends. Fury is paid through AddFury messages, at
 * reduced cost while changecolor.nq is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The PlayOneShot calls in Round and DidPunch play through this AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]

[System.Serializable]
public class Attack_Hammer  : MonoBehaviour
{
	/// <summary>
	/// Defaults for moves that don't set their own: punchHitTime is the wait before hit detection,
	/// and punchTime is the recovery wait after it, before busy and control are released.
	/// </summary>
	public float punchHitTime = 0.2f;
	public float punchTime = 0.4f;
	/// <summary>
	/// Every move code DidPunch handles replaces both the offset and the radius, so these values
	/// reach hit detection only for other codes; the gizmo always draws them.
	/// </summary>
	private Vector3 punchPosition = new Vector3(0,0.02f,0.02f);
	private float punchRadius = 5.3f;
	private int punchHitPoints = 10;
	/// <summary>
	/// Added to Status.pstime to form the third element of the ApplyDamage array.
	/// </summary>
	private int Hitstime = 4;

	/// <summary>
	/// ht is the time of the last combo press and hn the combo step: 0 when idle, 1 to 3 for combo
	/// hits, 8 after a jump smash.
	/// </summary>
	private float ht = -1;
	private int hn = 0;
	/// <summary>
	/// Set on each normal-attack press and each charge tick; normal attacks wait until 0.6 s after
	/// it.
	/// </summary>
	public float hittime;//计算时间
	public float hitrepeat = 1.2f;

	public AudioClip impact;
	public AudioClip zhuanquan;
	/// <summary>
	/// True from an attack press until the swing's DidPunch ends; hit 3 leaves it set, so the
	/// follow-up hit 4 clears it.
	/// </summary>
	private bool busy = false;
	private Vector3 moveDirection = Vector3.zero;
	private tuifan1 tuifan; 
	/// <summary>
	/// Shared start time of the slam and the charge: a slam blocks a new charge for 1.5 s, and a
	/// charge blocks a slam for 2 s.
	/// </summary>
	private float duntime =0;

	private Transform cc;
	private CharacterController controllers;
	
	private ThirdPersonController playerController;
	private PrivateStatus Status;

	private bool spinning =false;
	private SpringFollowCamera2 camerap;
	private float wlasttime = 0;
	
	private bool notCharging= true;//技能

	/// <summary>
	/// Bonus damage built up while charging; it is added to the charged swing and then reset.
	/// </summary>
	private float addhit;
 

   	/// <summary>
   	/// Skill levels: index 0 for combo and jump, 1 for slam, 2 for charged swing, 3 for spin. Each
   	/// level adds 10% damage through (stp * 0.1 + 1).
   	/// </summary>
   	public int[] stp = new int[4];  

	void Awake()
	{

		controllers = (CharacterController)(GetComponent(typeof(CharacterController)));
		playerController = (ThirdPersonController)(GetComponent(typeof(ThirdPersonController)));	
		Status = (PrivateStatus)(GetComponent(typeof(PrivateStatus)));
		stp = new int[4];
		// Status must be fetched first for SelectID. A missing key reads 0, giving a damage
		// multiplier of 1.
		int id = Status.SelectID;
		for(int i =0; i<4; i++)
		{
			var key = id + "juchui" + i;
			stp[i] = PlayerPrefs.GetInt(key,0);
		}

	}

	// Use this for initialization
	void  Start (){
		busy = false;
		tuifan = (tuifan1)(GetComponent(typeof(tuifan1)));
		tuifan.sudu = 8;
		camerap = (SpringFollowCamera2)Camera.main.GetComponent(typeof(SpringFollowCamera2));
	}
	
	// Update is called once per frame
	void  Update (){ 

		if( ThirdPersonController.isControllable && alljoy.skill1Button ){
						// Stun slam needs 2 s since the last slam or charge start and 25 fury.
						if( duntime + 2 < Time.time && Status.nuqi >= 25 && !Joysticks.funk && !tuifan.bb){	
				duntime = Time.time;	
				StartCoroutine(DidPunch(10));
				if(changecolor.nq)	SendMessage("AddFury", -12);  
				else	SendMessage("AddFury", -25); 
			}
		}
		
		if( alljoy.skill2Button && Status.nuqi >= 30)
		{

			// Adds one tick per second while held. With Alldamage 100, the bonus goes 80, 160,
			// 240, then 320, which the cap below cuts to 300.
			if( hittime + 1 < Time.time)  
			{
				//动态伤害
				hittime = Time.time;
				addhit += Status.Alldamage *0.8f;
         		SendMessage("Effect", 10);   

			}
			// notCharging goes false when the charge pose starts and back to
			// true only after the release swing.
			if( notCharging){
				if( duntime + 1.5 <  Time.time){ 
					duntime = Time.time; 
					animation["xuli"].layer = 9; 
					animation["xuli"].wrapMode = WrapMode.ClampForever;
					animation.Play("xuli", PlayMode.StopAll );  
					SendMessage("CallAnimation2", "xuli");
         			SendMessage("Effect", 9);  
					if(changecolor.nq)	SendMessage("AddFury", -15); 
					else	SendMessage("AddFury", -30); 
					ThirdPersonController.yun2 = true; //无法小跳
					Status.hitw = 0.1f;
					notCharging = false;
				}
			}

			//限制最大可增加的自己伤害
			if(addhit >= 3 * Status.Alldamage)
				addhit = 3 * Status.Alldamage;


		}
		else if(!notCharging){
			// Also runs while the button is still held once fury falls under 30. The release waits
			// until 1.5 s after the charge began.
			if( duntime + 1.5 <  Time.time){
				// If control is locked at release, no swing happens, but the charge state and the
				// bonus are still cleared.
				if( ThirdPersonController.isControllable )	
				{ 
					animation.Play("hengkan", PlayMode.StopAll );  
					SendMessage("CallAnimation2", "hengkan"); 
					// DidPunch(20) reads addhit before its first yield, so resetting addhit right
					// after this call does not remove this swing's bonus.
					StartCoroutine(DidPunch(20));
					SendMessage("Effect", 4);  
         			SendMessage("Effect", 5);  
				}
				addhit = 0;//一次技能攻击力用完，归零再计算
				ThirdPersonController.yun2 = false;
				animation["xuli"].layer = 0; 
				Status.hitw = 0.5f;
				 
				notCharging = true;
			}
		}

		if( ThirdPersonController.isControllable && alljoy.skill3Button && Status.nuqi >= 60 && !spinning)
		{
			//动态减怒气
			if( wlasttime + 2f < Time.time){	
				// Round sets spinning before its first yield, so a later frame cannot start a
				// second spin.
				StartCoroutine( Round() ); 
 				SendMessage("Effect", 4);  
 				SendMessage("Effect", 19);  
			}
		}



		// Keeps ht at the current time while no combo is in progress.
		if (hn == 0)
			ht = Time.time;
 
			
		// spinning blocks normal attacks for the whole spin; hittime also gates attacks for 0.6 s
		// after each press or charge tick.
		if (!busy && !spinning && hittime + 0.6f < Time.time ) {

		 		if (alljoy.attackButton && !Joysticks.funk) {

		 		busy = true;
					// 跳
					if (playerController.IsJumping())
					{ 

						// The jump branch does not update ht or hittime, and hn stays 8. The next
						// ground press within 3 s of ht raises hn to 9, which resets the combo to
						// 0 with no swing.
						hn = 8;
		  				StartCoroutine( DidPunch(hn)) ;   
					}
					else{
					//当前第一段
						if( hn == 0)
							{
								hn ++;
								StartCoroutine( DidPunch(1)) ;  
							}  
							else if( Time.time - ht <3 ) {
								hn ++;
								// A fourth press inside the window starts no swing; it only resets
								// the combo so the next press begins at hit 1.
								if( hn > 3)
								{
									hn = 0;
									busy = false;
								}
								else if( hn == 3)
								{
									// Hit 3 also schedules hit 4 through SecondPunch.
									StartCoroutine( DidPunch(hn)); 
									StartCoroutine( SecondPunch());
								}
								else  
									StartCoroutine( DidPunch(hn)); 
							}
							else {
								hn = 1;
								StartCoroutine( DidPunch(hn)) ;  
							} 
						hittime = Time.time;
						ht = Time.time;  
						 
					}
  
				}
		}
  		
		
 		   
	}  
 
		 /// <summary>
		 /// Fury is paid and the cooldown time is set even if the spin animation is not playing, in
		 /// which case no hits land.
		 /// </summary>
		 IEnumerator Round (){
		if(changecolor.nq)	SendMessage("AddFury", -30); 
		else	SendMessage("AddFury", -60); 
   			animation.Play("changzhuan", PlayMode.StopAll );   
			SendMessage("CallAnimation2","changzhuan");
			audio.PlayOneShot(zhuanquan, 0.6f);

		if(!spinning && animation.IsPlaying("changzhuan") )
		{ 
			spinning = true;
			StartCoroutine(DidPunch(30));  
			// Up to five hits, at 0, 0.7, 1.4, 2.1 and 2.8 s; each hit after the first lands only
			// while the animation still plays.
			yield return new WaitForSeconds(0.7f);
			if( animation.IsPlaying("changzhuan")) {
				StartCoroutine(DidPunch(30)); 
			 	SendMessage("Effect", 4);  
				SendMessage("Effect", 23);
			}
			yield return new WaitForSeconds(0.7f);
			if( animation.IsPlaying("changzhuan")) {
				StartCoroutine(DidPunch(30)); 
			 	SendMessage("Effect", 4);   
				SendMessage("Effect", 23);
			}
			yield return new WaitForSeconds(0.7f);
			if( animation.IsPlaying("changzhuan")) {
				StartCoroutine(DidPunch(30)); 
			 	SendMessage("Effect", 4);   
				SendMessage("Effect", 23);
			}
			yield return new WaitForSeconds(0.7f); 

			//最终破防
			if( animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30)); 
				SendMessage("Effect", 4);  
			}
 
			spinning = false;
		} 
		
 		// The 2 s spin cooldown in Update counts from the end of the spin.
 		wlasttime = Time.time; 
	}

	IEnumerator  SecondPunch(){
			// Hit 4 starts 0.5 s after hit 3, and its DidPunch is what clears busy for the pair.
			yield return new WaitForSeconds(0.5f);
			StartCoroutine( DidPunch(4)) ;


	}
	 
 
  /// <summary>
  /// Shared hit routine; h selects the move: 1-3 combo, 4 follow-up of hit 3, 8 jump smash, 10 stun
  /// slam, 20 charged swing, 30 spin. Each call keeps its own copy of the punch fields, so
  /// overlapping calls keep their own values.
  /// </summary>
  IEnumerator  DidPunch (int h){ 
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
		// The integer form of Random.Range excludes the upper bound, so the base is Alldamage plus
		// 0 to 19.
		punchHitPoints =  Status.Alldamage + Random.Range(0,20); 
		SendMessage("Playsounds", (object)0);
	    if( h == 1)
	    { 
			if(playerController.GetSpeed() < 2)
			{
	  			tuifan.qianjin = 6;
				animation.CrossFade("dacui01", 0.2f);
	    		SendMessage("CallAnimation2", "dacui01");
			}
			else if(playerController.GetSpeed() < 4)
			{
	  			tuifan.qianjin = 3;
				animation["walk"].normalizedTime = 0;  
				animation.Blend("dacui01", 0.9f, 0.1f);
	    		SendMessage("CallAnimation2", "dacui01");
			}
			else
			{
				animation["run"].normalizedTime = 0;  
				animation.Blend("tuci", 0.8f, 0.1f);
	    		SendMessage("CallAnimation2", "tuci");
			}

	        punchPosition = new Vector3(0, 1f, 1.5f);
	        punchRadius = 4;
			// Example: Alldamage 50 with a roll of 10 gives 60; at stp[0] = 2 the result is 1.2 ×
			// 60 × 1.2 = 86.4, truncated to 86.
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1));
	        punchHitTime = 0.2f;
	        punchTime = 0.3f;
		}

	    if( h == 2)
	    {  
	        punchPosition = new Vector3(0, 1f, 1.5f);
	        punchRadius = 4;
			punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1));
	        punchTime = 0.3f;
			
			// Hit 2 waits 0.3 s before its animation, so detection comes 0.5 s after the press.
			yield return new WaitForSeconds(0.3f);

			animation.CrossFade("dacui02", 0.1f);
    		SendMessage("CallAnimation2", "dacui02");
	  		tuifan.qianjin = 5;
		}
		if( h == 3)
	    { 
			animation.CrossFade("dacui03", 0.1f);
    		SendMessage("CallAnimation2", "dacui03");
	        punchPosition = new Vector3(0, 1f, 0);
	        punchRadius = 4;
			punchHitPoints = (int)(punchHitPoints * (stp[0] * 0.1f + 1));
	        punchHitTime = 0.3f;
	        punchTime = 0.4f; 

			
			yield return new WaitForSeconds(0.2f);   		
			// Locks movement during hit 3. The end of this coroutine unlocks it only if
			// ThirdPersonController.yun is false.
			ThirdPersonController.isControllable = false;
	  		tuifan.qianjin = 5;
		}
		if( h == 4)
	    {
	        punchPosition = new Vector3(0, 1f, 2f);
	        punchRadius = 5;
			punchHitPoints = (int)(1.5f * punchHitPoints * (stp[0] * 0.1f + 1));
	        punchHitTime = 0.3f;
	        punchTime = 0.5f;

		  	tuifan.qianjin = 2;
		}
		if( h == 8)
	    { 
			animation.CrossFade("shupi", 0.3f);
    		SendMessage("CallAnimation2", "shupi");
	        punchPosition = new Vector3(0, -1f, 1f);
	        punchRadius = 5f;
			punchHitPoints = (int)(2 * punchHitPoints * (stp[0] * 0.1f + 1));
		}
		if( h == 10)
	    { 
	        punchPosition = new Vector3(0, 0f, 2f);
	        punchRadius = 10;
			punchHitPoints = (int)(1.5f * punchHitPoints * (stp[1] * 0.1f + 1));
			// Detection comes 1.4 s after the slam starts: the 0.2 s wait plus this 1.2 s.
			punchHitTime = 1.2f;
			yield return new WaitForSeconds(0.2f);
			 
			animation.CrossFade("chuidi");
			SendMessage("CallAnimation2", "chuidi");
		 
		}
		if( h== 20){
	        punchHitTime = 0.2f;
	        punchPosition = new Vector3(0,  1f, 3f);
	        punchRadius = 5; 
			// Example: a base of 110 with addhit 300 at stp[2] = 1 gives (410) × 1.1 = 451.
			punchHitPoints =(int)( (punchHitPoints + addhit)* (stp[2] * 0.1f + 1));

			yield return new WaitForSeconds(0.2F);

			SendMessage("Effect", 3);  
      	} 
		if( h== 30){
	        punchPosition = new Vector3(0,  0f, 0f);
	        punchRadius = 10; 
			punchHitPoints = (int)(1.1f * punchHitPoints * (stp[3] * 0.1f + 1));
		}

		// Detect if we hit anything
		yield return new WaitForSeconds(punchHitTime); 

		//音效
		if(h == 10)	{
			SendMessage("Effect", 1); 
			audio.PlayOneShot(impact, 0.5f);
   			camerap.huantime = Time.time;  
		 
		} 
		// The offset is in the character's local space, so it turns and scales with the transform.
		Vector3 pos = transform.TransformPoint(punchPosition);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i< enemies.Length; i++)
		{
		 	// An enemy counts only if it is strictly inside the radius. The fury rewards below are
		 	// paid once per enemy hit.
		 	if (Vector3.Distance(enemies[i].transform.position, pos) < punchRadius){
				if(h == 10)
					enemies[i].SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
				if(h < 4)
				{
					//击退			
					enemies[i].SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);				
					SendMessage("AddFury", 7, SendMessageOptions.DontRequireReceiver);
				}
				if(h == 30)		
				{
					//击退			
					enemies[i].SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);				
					SendMessage("AddFury", 2, SendMessageOptions.DontRequireReceiver);
				}
				//击飞
				if(h == 4)
					enemies[i].SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);	
				if(h == 20)
					enemies[i].SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
				//伤害
		        var settingsArray = new int[]    
				{  
					GetComponent<PrivateStatus>().playerID,  
					punchHitPoints,  
					Hitstime + Status.pstime
				};  
				
				 // Sends the player ID, the damage, and Hitstime plus pstime, in that order.
				 enemies[i].SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
		
			//打中碰撞音效
        			SendMessage("Playsounds", 3);
 
			} 
 		}

   
		yield return new WaitForSeconds(punchTime);   
		// Hit 3 leaves busy set so that no new combo press can interrupt it before hit 4.
		if(h != 3)
			busy = false;
		//逻辑判断正确，为了处理跳跃
		if(!ThirdPersonController.yun)
			ThirdPersonController.isControllable=true;
	}
	
	public void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		// Draws the field values, not the per-move sphere that DidPunch uses.
		Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);
	}
}

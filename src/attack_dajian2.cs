/*
 * Runs an enemy boss's melee moves: each frame Update reads the button flags on the EnemyBoss1
 * component and starts timed skills or a three-hit combo. Every hit goes through the DidPunch
 * coroutine, which picks the move's offset, radius, damage and delays from its code and then
 * damages each object tagged "Player" inside that sphere. Visual effects are sent to all peers
 * through the Effectp RPC, and animations are mirrored with a SyncAnimation message. Moves that
 * lunge set qianjin, which FixedUpdate spends by pushing the CharacterController forward.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Attack_Dajian2 : MonoBehaviour {
	
	public float punchHitTime = 0.2f;
	public float punchTime = 0.4f;
	/// <summary>
	/// Local-space offset that TransformPoint turns into the world centre of the hit sphere; most
	/// moves replace it with their own offset.
	/// </summary>
	private Vector3 punchPosition = new Vector3(0, 0.02f, 0.02f);
	private float punchRadius = 5.3f;
	private int punchHitPoints = 10;
	/// <summary>
	/// Passed unchanged as the third element of every ApplyDamage array.
	/// </summary>
	private int Hitstime = 7;
	
	/// <summary>
	/// Time of the last combo press; also refreshed every frame while no combo is running.
	/// </summary>
	private float ht = -1;
	/// <summary>
	/// Combo step: 0 means idle, and 1 to 3 are the hits played so far.
	/// </summary>
	private int hn ;
	/// <summary>
	/// Time of the last skill 1, skill 2 or combo start; it gates all three.
	/// </summary>
	public float hittime ;

	public float hitrepeat = 1.2f;
	public AudioClip attackSound;
	public AudioClip impact;
	
	private bool busy;
	
	private Vector3 moveDirection = Vector3.zero;
	
	private tuifan1 tuifan;
	private int duntime;
	private bool spinning;
	private float wlasttime;
	private EnemyBoss1 AI;
	private Vector3 move;
	private CharacterController controller;
	private EffectGamepool gamePool;
	/// <summary>
	/// Forward speed in units per second that FixedUpdate uses to spend qianjin.
	/// </summary>
	private float sudu = 9f;
	/// <summary>
	/// Forward distance still to travel; DidPunch and Update set it, and FixedUpdate counts it
	/// down.
	/// </summary>
	private float qianjin;
	
	// Use this for initialization
	public virtual void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		AI = (EnemyBoss1)GetComponent(typeof(EnemyBoss1));
		busy = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Skills 1 and 2 share hittime, so either one, or an attack press, delays both by 1.5 s.
		if(AI.skill1Button == true && !(hittime+1.5f>=Time.time)){//砸地
			hittime = Time.time;
			animation.CrossFade("shupi");
			SendMessage("SyncAnimation","shupi");
				networkView.RPC("Effectp",RPCMode.All, 6);
			StartCoroutine(DidPunch(10));
			StartCoroutine(SecondPunch());
		}
		if(AI.skill2Button == true && !(hittime+1.5f>=Time.time) ){//冲刺
			hittime = Time.time;
				networkView.RPC("Effectp",RPCMode.All, 11);
			animation.Play("tuci",PlayMode.StopAll);
			SendMessage("SyncAnimation","tuci");
			qianjin = 4;
			StartCoroutine(DidPunch(20));
				networkView.RPC("Effectp",RPCMode.All, 4);
				networkView.RPC("Effectp",RPCMode.All, 21);
		}
		if(AI.skill3Button==true && !(wlasttime+2f >= Time.time) ){
				networkView.RPC("Effectp",RPCMode.All, 4);
			StartCoroutine(Round());
				networkView.RPC("Effectp",RPCMode.All, 19);//开始
		} 
		// Keeping ht current while idle stops the 3 s gap check below from firing on a stale time.
		if(hn == 0)//计时出发时间
			{
				ht = Time.time;
			}
		
		//攻击function
		
		if( !(hittime+0.2f>=Time.time) && AI.attackButton == true ){
			busy = true;
			if(hn == 0){//setting hit numbers
				hn++;
				StartCoroutine(DidPunch(1));
			}else if(Time.time-ht >= 3){
					hn = 1;
					StartCoroutine(DidPunch(hn));
			}else {
				hn++;				
				if(hn > 3){//野蛮击
					hn = 0;
					busy = false;//反正已经不攻击了...
				} else{ StartCoroutine(DidPunch(hn)); }//普通attack
			}

			hittime = Time.time;
			ht = Time.time;
		}
		
	}

	
	/// <summary>
	/// These two hits start 0.5 and 1.0 s after the ground slam and land 0.3 s later each, at 4 and
	/// 8 units ahead, so the slam's damage travels outward.
	/// </summary>
	public virtual IEnumerator SecondPunch () {
	    yield return new WaitForSeconds (0.5f);
	   
		StartCoroutine(DidPunch(11));
		yield return new WaitForSeconds (0.5f);
		StartCoroutine(DidPunch(12));
	}

	/// <summary>
	/// Up to seven spin hits, 0.5 s apart over 3 s; each hit only lands while "changzhuan" is still
	/// playing.
	/// </summary>
	public virtual IEnumerator Round () {
		animation.CrossFade("changzhuan");
		SendMessage("SyncAnimation","changzhuan");
		// spinning blocks a second spin from overlapping this one while it runs; every follow-up
		// hit needs changzhuan to still be playing.
		if(!spinning && animation.IsPlaying("changzhuan"))//过程中
		{	audio.PlayOneShot(impact,0.5f);		
			spinning = true;
            StartCoroutine(DidPunch(30));
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
					StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
					networkView.RPC("Effectp",RPCMode.All, 23);
			}
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
			}
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
					networkView.RPC("Effectp",RPCMode.All, 23);
			}
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
			}
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
					networkView.RPC("Effectp",RPCMode.All, 23);
			}
			yield return new WaitForSeconds (.5f);
			if (animation.IsPlaying("changzhuan")){
				StartCoroutine(DidPunch(30));
					networkView.RPC("Effectp",RPCMode.All, 4);
			}
			
			
			spinning = false;
		}//结束
		// Set even when the spin was skipped, so skill 3 stays locked for 2 s from whenever any
		// Round ends.
		wlasttime = Time.time;
	}
	
	public virtual IEnumerator DidPunch(int h)
	{
		// Each call keeps its own copy of the punch fields, so a DidPunch started meanwhile cannot
		// change the radius, position or timing of one still waiting.
		Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
		// Random.Range with ints excludes the maximum, so the roll adds 0 to 19; with damage 20
		// and a roll of 10, hit 1 deals (int)(30 × 1.5) = 45.
		punchHitPoints =  AI.damage + Random.Range(0,20);
		if(h == 1){//第一击
			qianjin = 3;
			animation.CrossFade("chang01",0.2f);
			SendMessage("SyncAnimation","chang01");
			punchPosition = new Vector3(0, 1f, 1f);
			punchRadius = 3.5f;
			punchHitPoints = (int)(1.5f * punchHitPoints);
			punchHitTime = 0.2f;
			punchTime = 0.2f;
		}
		if(h == 2){
			punchPosition = new Vector3(0, 1f, 1f);
			punchRadius = 4;
			punchHitPoints = (int)(1.5f * punchHitPoints);
			punchTime = 0.4f;
			// Hit 2 waits 0.4 s here and then the 0.2 s field delay, so it lands 0.6 s after the
			// press.
			yield return new WaitForSeconds (.4f);
			animation.CrossFade("chang02",0.1f);
			SendMessage("SyncAnimation","chang02");	
			qianjin = 2;
		}
		if(h == 3){//攻击3
			animation.CrossFade("chang03",0.1f);
			SendMessage("SyncAnimation","chang03");
			punchPosition = new Vector3(0, 1f, 1f);
			punchRadius = 5;
			punchHitPoints = (int)(2.5f * punchHitPoints);
			punchHitTime = 0.6f;//点不到
			punchTime = 0.4f;
			yield return new WaitForSeconds (.3f);
				qianjin = 2;
		}
		if(h == 8){//野蛮冲撞
			punchPosition = new Vector3(0, -1, 1f);
			punchRadius = 5f;
			punchHitPoints = 2*punchHitPoints;
			animation.CrossFade("shupi",0.3f);
			SendMessage("SyncAnimation","shupi");		
		}
		if(h == 10){//砸地
			punchPosition = new Vector3(0, 0, 1f);
			punchRadius = 5;
			punchHitPoints = (int)(1.5f * punchHitPoints);
			punchHitTime = 0.3f;
		}
		if(h == 11){//砸地11
			punchPosition = new Vector3(0, 0, 4f);
			punchRadius = 4;
			punchHitPoints = (int)(1.2f * punchHitPoints);
			punchHitTime = 0.3f;
		}
		if(h == 12){//砸地12
			punchPosition = new Vector3(0, 0, 8f);
			punchRadius = 4;
			punchHitPoints = (int)(1.5f * punchHitPoints);
			punchHitTime = 0.3f;
		}
		if(h == 20){//冲刺
			punchPosition = new Vector3(0, 1, 1f);
			punchRadius = 4;
			punchHitPoints = 3*punchHitPoints;
		}
		if(h == 30){//旋风斩
			punchPosition = new Vector3(0, 0, 0f);
			punchRadius = 9;
			punchHitPoints = (int)(1.2f * punchHitPoints);
		}
		// Moves without their own punchHitTime use the field's value.
		yield return new WaitForSeconds (punchHitTime);
		
		if(h == 10) networkView.RPC("Effectp",RPCMode.All,2);
				 if(h == 3)
				{qianjin = 4;}
		
		// The sphere is measured to each player's pivot, not to its collider, so only that one
		// point must fall within the radius.
		Vector3 pos = transform.TransformPoint(punchPosition);
		GameObject[] enemies;
		enemies = GameObject.FindGameObjectsWithTag("Player");
		for(var i=0;i<enemies.Length;i++){
			if (Vector3.Distance(enemies[i].transform.position, pos) < punchRadius) {				 	
				if(h == 10)
				enemies[i].SendMessage("setyun",null,SendMessageOptions.DontRequireReceiver);
				if(h < 3 || h == 30 || h == 10 || h == 11 || h == 12)
				enemies[i].SendMessage("jitui",null,SendMessageOptions.DontRequireReceiver);
				if(h == 3)
				enemies[i].SendMessage("jifei",false,SendMessageOptions.DontRequireReceiver);
				if(h==20)
				enemies[i].SendMessage("jifei",true,SendMessageOptions.DontRequireReceiver);
				// ApplyDamage receives [attacker's playerID, damage, Hitstime] as one int array,
				// because SendMessage carries a single argument.
				int[] settingsArray = new int[3];
				settingsArray[0] = AI.playerID;
				settingsArray[1] = punchHitPoints;
				settingsArray[2] = Hitstime;
				enemies[i].SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
				if (audio && attackSound)//sound attack
						audio.PlayOneShot(attackSound);
			}
		}
				
		// Waiting punchTime after the hit clears busy only once the move's recovery has passed.
		yield return new WaitForSeconds (punchTime);
	   	busy = false;
	}
		
	
	[RPC]  
		 public virtual void Effectp(int i){
		 	//卧槽，coroutine不能zai rpc 调用
			gamePool.StartCoroutine(gamePool.SpawnEffect(i,transform));
			 
		 }
	
	
	public virtual void FixedUpdate () {
			if(qianjin>0)
			{//如果hit jitui实现
				// With a 0.02 s step each step moves 0.18 units, so qianjin = 4 lasts 23 steps and
				// ends about 4.14 units forward.
				move = transform.TransformDirection(0,0,1)*sudu*Time.deltaTime;
				controller.Move(move);
				qianjin -=sudu*Time.deltaTime ;
			} 
	}
}

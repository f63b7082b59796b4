/*
 * Drives a networked melee enemy that targets the nearest object tagged Player, waits until it is
 * close, then turns, closes in and punches. Awake caches components, and Start sets up animation
 * layers, plays an optional spawn clip, then alternates the Idle and Attack coroutines forever.
 * Update refreshes the target point every frame, or, when EnemyDamage.canAtk is false, steers
 * straight toward the point set by Back. Stagger, grounding, slowing and the yun state arrive as
 * RPCs sent to all peers and are read as flags that make Attack exit early. Each animation change
 * is also passed to SyncAnimation, and the target point is serialized through the network view.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class EnemyXiaobing : MonoBehaviour
{
		EnemyDamage enemydamage;
		int playerID;
		int MonsterLevel = 1;
    public float attackTurnTime = 0.7f;
    public float rotateSpeed = 120;		//攻击前的转向速度
    public float attackDistance = 17;
    public float extraRunTime = 2;
    /// <summary>
    /// Overwritten in Start with EnemyDamage.damage; the value sent with each punch.
    /// </summary>
    int damage = 1;
    public int Hitstime = 4;
    /// <summary>
    /// Minion minus target point, shared by Idle, Attack and Update; Attack reads whatever value
    /// was last stored here.
    /// </summary>
    Vector3 offset;


    public float attackSpeed = 5;
		/// <summary>
		/// Holds the unslowed attackSpeed so Setslow can restore it.
		/// </summary>
		float tempspeed;
    public float attackRotateSpeed = 20;	//攻击时的转向速度
    public float idleTime = 1.6f;
    /// <summary>
    /// Local-space punch origin, one unit up and one forward; the punch range is measured from
    /// here.
    /// </summary>
    Vector3 punchPosition = new Vector3(0, 1, 1);
    public int punchRadius = 3;
    public AudioClip attackbeginSound;
    public AudioClip attackSound;
    public AudioClip hitSound;
    float attackAngle = 10;
    bool isAttacking;
    /// <summary>
    /// Lets a punch land at most once every 0.5 s.
    /// </summary>
    float lastPunchTime;
    EffectGamepool gamePool;
		GameObject[] targets;
    Transform targetp;
    /// <summary>
    /// World point the minion turns and runs toward; kept separately from targetp so it survives a
    /// lost target and can be synced over the network.
    /// </summary>
    Vector3 target;
    CharacterController characterController;
		LevelStatus levelStateMachine;
		bool staggered;
		bool yun;
    /// <summary>
    /// Whole seconds from Time.time at the moment yun was set.
    /// </summary>
    int yuntime;
    bool isground;

		int xnumber;
		float angle;
		bool behit;
		int targetlength;
		SpringFollowCamera2 camerap;
		int ptime;
		
		public virtual void Awake()
		{
				characterController = (CharacterController)GetComponent(typeof(CharacterController));
				enemydamage=(EnemyDamage)GetComponent(typeof(EnemyDamage));
				gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        tempspeed=attackSpeed;
				camerap = (SpringFollowCamera2)Camera.main.GetComponent(typeof(SpringFollowCamera2));
				// With a spawn clip the body starts hidden, and Start shows it on every peer once
				// the clip is playing.
				if(animation["spawn"] != null)
						showbody(false);
		}
		
		[RPC]
		public virtual void showbody(bool show)
		{
				// The skinned renderers, or the plain mesh renderers of a minion that has none.
				Component[] renderers = GetComponentsInChildren(typeof(SkinnedMeshRenderer));
				if(renderers.Length == 0) renderers = GetComponentsInChildren(typeof(MeshRenderer));
				int i=0;
				int length = renderers.Length;
				for(;i < length;i++)
				{
						Component r = renderers[i];
						{
								r.renderer.enabled = show;
						}
				}
		}


		public virtual IEnumerator Start()
		{
			// Relies on Awake having found EnemyDamage on the same object.
			damage =enemydamage.damage;
			playerID= enemydamage.playerID;
			enemydamage.canAtk=true;
			// targetp is set here only if Back or ApplyDA has not already chosen one.
			if(!targetp)
			{
					targets=GameObject.FindGameObjectsWithTag("Player");
					targetlength=targets.Length;
					GameObject go = FindClosestEnemy();
					if(go) 
							targetp = go.transform;
					if(targetp) target=targetp.position;

			}

				
				// With no Player found, Start ends here and the Idle/Attack loop never starts.
				if (targetp != null) 
				{
						// Animations
						animation.wrapMode = WrapMode.Loop;
						// Layers: walk/run/battle on 1, spawn 2, attack 3, underfire 4; a higher
						// layer overrides the lower ones while it plays.
						animation["walk"].layer = 1;
						animation["run"].layer = 1;
						animation["battle"].layer = 1;
						animation["underfire"].wrapMode = WrapMode.Once;
						animation["underfire"].layer = 4;
						
						animation["attack"].wrapMode=WrapMode.Once;
						animation["attack"].layer=3;
						
						animation.Stop();
						
						if(animation["spawn"] != null)
						{
								animation["spawn"].layer=2;
								animation["spawn"].wrapMode = WrapMode.Once;
								animation.Play("spawn");
								SendMessage("SyncAnimation","spawn");
								// One frame passes so the spawn pose is applied before the
								// renderers are shown on all peers.
								yield return null;
								networkView.RPC("showbody",RPCMode.All, true);
								
								// Spawn drops to layer 0 just before it ends, so the idle
								// crossfade can take over.
								yield return new WaitForSeconds(animation["spawn"].length-0.3f);
								animation["spawn"].layer=0;
						}

						animation.CrossFade("idle");
						SendMessage("SyncAnimation","idle");

						// A random 0–1 s delay keeps minions spawned together from acting in
						// lockstep.
						yield return new WaitForSeconds(Random.value);

						// Each Attack returns to Idle when it ends, so the cycle never stops.
						while (true) {
								yield return StartCoroutine(Idle());
								yield return StartCoroutine(Attack());
						}	

				}
		}


		public virtual IEnumerator Idle () {

				animation.CrossFade("idle");
				SendMessage("SyncAnimation","idle");
				// Idle then polls every 0.5 s, recomputing offset from the target point.
				yield return new WaitForSeconds(idleTime);

			
				while (true) {
						
						// Stop running





						characterController.SimpleMove (Vector3.zero);
						yield return new WaitForSeconds(0.5f);
						offset = transform.position-target;
						// Farther than 50 units, the minion switches to the nearest player; target
						// follows in the next Update.
						if(offset.magnitude > 50 && FindClosestEnemy())
						{
								targetp = FindClosestEnemy().transform;
						}
					  // If target is close, stop idling

					  if(offset.magnitude<attackDistance)
						{
								break;
						}
				}

		}


		/// <summary>
		/// Turns at most rotateSpeed*deltaTime degrees but returns the full signed angle still
		/// left. Example: target at local (1,0,1) gives 45°; with speed 120 and deltaTime 0.02 it
		/// turns 2.4° and returns 45.
		/// </summary>
		public virtual float RotateTowardsPosition (Vector3 targetPos, float rotateSpeed) {
				Vector3 relative = transform.InverseTransformPoint(targetPos);
				float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
				float maxRotation = rotateSpeed * Time.deltaTime;
				float clampedAngle = Mathf.Clamp(angle, -maxRotation, maxRotation);
				transform.Rotate(0, clampedAngle, 0);

				return angle;
		}



		public virtual IEnumerator Attack () {
				float move = 0;
				// Uses the offset from the last Idle poll or Update.
				if(offset.magnitude > 50) yield break;// targetp or player is too far
				if(yun)
				{
						// While staggered, the clips are frozen at speed 0 instead of stopped.
						animation["battle"].speed=0;
						animation["attack"].speed=0;
						animation["run"].speed=0;
					
						yield break;
				}else{
						animation["battle"].speed=1;
						animation["attack"].speed=1;
						animation["run"].speed=1;
				}
				if(isground||staggered||offset.magnitude>50)
				{
						yield break;
				}

                isAttacking = true;
				if (audio && attackbeginSound)
					audio.PlayOneShot(attackbeginSound, 1.5f);
				// Starting at 180 makes the turning loop run at least once.
				angle = 180f;
				float time=0;

				Vector3 direction = new Vector3();

				// Rotate towards target
				while (angle>5) 
				{
						time+=Time.deltaTime;
						angle = Mathf.Abs(RotateTowardsPosition (target, rotateSpeed));
						// Forward speed scales with how well it faces the target: 45° gives 0.5,
						// and 90° or more gives 0, so it turns in place.
						move = Mathf.Clamp01((90 - angle) / 90);
						
						// Animation control
						if (attackSpeed * move >= 4) {
								animation["run"].weight=animation["run"].speed = move;
								animation.CrossFade("run", 0.3f);
								SendMessage("SyncAnimation","run",SendMessageOptions.DontRequireReceiver);
						}
						else {
								animation["walk"].weight=animation["walk"].speed = move;
								animation.CrossFade("walk",0.3f);
								SendMessage("SyncAnimation","walk",SendMessageOptions.DontRequireReceiver);
						}

						// Move
						direction = transform.TransformDirection(Vector3.forward * attackSpeed * move);

            			characterController.SimpleMove (direction);
						yield return null;
				}


				

						
				// Time to finished attack?
				float timer = 0;
				bool lostSight = false;
				// The timer only advances once lostSight is set, and nothing clears it, so
				// extraRunTime counts from the first time the target drifts past 40°.
				while (timer<extraRunTime) {

						// Continue rotating towards target
						angle = RotateTowardsPosition (target, attackRotateSpeed);


						if (Mathf.Abs(angle)>40)
								lostSight = true;

						// Continue to run for a while after we lose sight of the target
						if (lostSight)
								timer += Time.deltaTime;
				  

						// Animation control
						animation.CrossFade("battle", 0.3f);
						SendMessage("SyncAnimation","battle",SendMessageOptions.DontRequireReceiver);

            if (offset.magnitude > punchRadius)
            {
                if (isground || staggered)
                    yield break;
                // Animation control
                if (attackSpeed * move >= 4)
                {
                    animation.CrossFade("run", 0.3f);
                    SendMessage("SyncAnimation", "run", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    animation.CrossFade("walk", 0.3f);
                    SendMessage("SyncAnimation", "walk", SendMessageOptions.DontRequireReceiver);
                }

                // Move
                direction = transform.TransformDirection(Vector3.forward * attackSpeed);
                // Full attackSpeed, without the facing scale used while turning.
                characterController.SimpleMove(direction);
            }

						Vector3 pos = transform.TransformPoint(punchPosition);

						// Punch
						if (targetp!=null&&(Time.time > lastPunchTime+0.5f) && (pos - targetp.position).magnitude<punchRadius) {

							if(yun)
							{
									animation["battle"].speed=0;
									animation["attack"].speed=0;
									animation["run"].speed=0;
									
									yield break;
							}else{
									animation["battle"].speed=1;
									animation["attack"].speed=1;
									animation["run"].speed=1;
							}

							if(isground||staggered)
							{
									yield break;
							}
								
								// Only Player and Spawnpoint tags pass, and only Player leads to
								// damage below.
								if(targetp.tag !="Player" && targetp.tag !="Spawnpoint")
								{
										yield break;
								}

			
				

								if(targetp.tag =="Player")
								{
										animation.CrossFade("attack");
										SendMessage("SyncAnimation","attack",SendMessageOptions.DontRequireReceiver);
										
										// Damage comes 0.5 s into the attack clip, and the range
										// is checked again so a target that stepped away is not
										// hit.
										yield return new WaitForSeconds(0.5f);
										// Receivers of ApplyDamage read the payload by index:
										// [playerID, damage, Hitstime].
										int[] settingsArray = new int[3];
										settingsArray[0]=playerID;
										settingsArray[1]=damage;
										settingsArray[2]=Hitstime;
	
										if (targetp && (pos - targetp.position).magnitude <punchRadius) {
												targetp.SendMessage ("ApplyDamage", settingsArray,SendMessageOptions.DontRequireReceiver);

												if (audio && attackSound)
														audio.PlayOneShot (attackSound);
												lastPunchTime = Time.time;
												// A landed punch ends this attack.
												break;
										}

								}
						}

						// Running into a wall?
						if (characterController.velocity.magnitude < attackSpeed*0.3f) {									
								break;
						}
			
						yield return null;
					}



				isAttacking = false;

				animation.CrossFade("battle",0.3f);
				SendMessage("SyncAnimation","battle",SendMessageOptions.DontRequireReceiver);




		}








// Main behaviour
		public virtual void Update()
		{


				// Is target ok?
				if (targetp != null)
						target = targetp.position;
        if (yun)
        {
            // Since yuntime is truncated to whole seconds, yun clears between 2 and 3 s after
            // yunning.
            if (yuntime + 3 < Time.time)
            {
                yun = false;
            }
        }



				// canAtk false means Back has taken over; nothing in this class sets it true again
				// after Start.
				if (enemydamage.canAtk)
				{
						if(targetp==null)
						{
								targets=GameObject.FindGameObjectsWithTag("Player");
								// No player left: the minion keeps its last target point.
								if(FindClosestEnemy()) targetp=FindClosestEnemy().transform;	
								if(targetp) target=targetp.position;
						}else{
								target=targetp.position;
						}

			
			
				}else{//stop
						angle = 180f;
						
						Vector3 direction = new Vector3();

						// Uses the same turn-then-move scaling as Attack, so it slows while facing
						// away.
						angle = Mathf.Abs (RotateTowardsPosition (target, rotateSpeed));
						float move = Mathf.Clamp01 ((90 - angle) / 90);				
				

						animation["run"].weight=animation["run"].speed = move;
						animation.CrossFade("run", 0.3f);
						SendMessage("SyncAnimation","run",SendMessageOptions.DontRequireReceiver);
						// Move
						direction = transform.TransformDirection(Vector3.forward * attackSpeed * move);				
						characterController.SimpleMove (direction);


						offset = transform.position-target;
						if(offset.magnitude>3)
								{
										
										animation.CrossFade("run",0.3f);
										SendMessage("SyncAnimation","run",SendMessageOptions.DontRequireReceiver);
								}
				
				}





		}





		/// <summary>
		/// Broadcast so every peer sets yun at once.
		/// </summary>
		public virtual void setyun()
		{
				networkView.RPC ("yunning", RPCMode.All);
		}

		/// <summary>
		/// Relays the stagger time to all peers through ApplyDA.
		/// </summary>
		public virtual void ApplyD(float i)
				{
						networkView.RPC ("ApplyDA", RPCMode.All, i);
				}


		[RPC]
		public virtual IEnumerator ApplyDA (float stime)
		{
				behit=true;
				targets=GameObject.FindGameObjectsWithTag("Player");
				// Retargets to the Player whose PrivateStatus or PrivateStatusPet playerID equals
				// EnemyDamage.pnumber; with no match, targetp stays as it was.
				for(int arrayIndex = 0; arrayIndex<targets.Length; arrayIndex++)
				{
						int xnumber = 0;
						PrivateStatus status = (PrivateStatus)targets[arrayIndex].GetComponent(typeof(PrivateStatus));
						if(status!=null)
						{
								xnumber=status.playerID;
								if(xnumber==((EnemyDamage)GetComponent(typeof(EnemyDamage))).pnumber)
										targetp=targets[arrayIndex].transform;
				}
						PrivateStatusPet petStatus = (PrivateStatusPet)targets[arrayIndex].GetComponent(typeof(PrivateStatusPet));
						if(petStatus!=null)
						{
								xnumber=petStatus.playerID;
								if(xnumber==((EnemyDamage)GetComponent(typeof(EnemyDamage))).pnumber)
										targetp=targets[arrayIndex].transform;
						}
			}

			// While set, Attack exits and Idle takes over.
			staggered=true;

			animation["underfire"].wrapMode=WrapMode.Once;
			animation["underfire"].layer=4;
			animation.CrossFade("underfire");
			SendMessage("SyncAnimation","underfire",SendMessageOptions.DontRequireReceiver);
			if (audio && hitSound && !audio.isPlaying)
					audio.PlayOneShot (hitSound, 1.3f);


			  // staggered stays set for stime less 0.1 s, and Attack exits while it is set.
			  yield return new WaitForSeconds(stime-0.1f);
			  staggered=false;
		}



		/// <summary>
		/// Hands movement to Update's non-attacking branch, which runs the minion toward tp.
		/// </summary>
		public virtual void Back(Transform tp)
		{
				enemydamage.canAtk=false;
				target=tp.transform.position;
				targetp = tp;

		}


  		[RPC]
		public virtual void yunning ()
		{
				// The stun effect comes from the shared effect pool, attached to this minion's
				// transform.
				gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(13,transform));
				yuntime = (int)Time.time;
				yun = true;
		}


		public virtual void setground(bool grounded)
		{
				// Sent to all peers so each copy stops or resumes attacking together.
				networkView.RPC ("grounding", RPCMode.All, grounded);			
		}


		[RPC]
		public virtual void grounding (bool grounded)
		{
				isground = grounded;
		}



		public virtual void slow(int i)
		{
				networkView.RPC ("Setslow", RPCMode.All, i);
		}

		[RPC]
		public virtual IEnumerator Setslow (int i)
		{
				// i is a percentage: 50 turns speed 5 into 2.5 for 5 s, after which tempspeed is
				// restored.
				attackSpeed = attackSpeed*i*0.01f;
				gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(24,transform));
				yield return new WaitForSeconds(5);
				attackSpeed = tempspeed;
		}


    /// <summary>
    /// The writing side sends its target point and readers overwrite theirs; targetp itself is not
    /// synced.
    /// </summary>
    public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        Vector3 syncPosition=new Vector3();
			  if(stream.isWriting)
				{
						syncPosition=target;
						stream.Serialize(ref syncPosition);
				}else{
						stream.Serialize(ref syncPosition);
						target=syncPosition;
				}
    }



		/// <summary>
		/// Compares squared distances, which gives the same order without square roots; returns
		/// null when no Player exists.
		/// </summary>
		public virtual GameObject FindClosestEnemy() {

				// Find all game objects with tag Player
				GameObject[] gos=null;
				gos = GameObject.FindGameObjectsWithTag("Player"); 
				GameObject closest=null; 
				float distance = Mathf.Infinity; 
				Vector3 position = transform.position; 

				// Iterate through them and find the closest one
				foreach (GameObject go in gos) 
				{ 
						Vector3 diff = (go.transform.position - position);
						float curDistance = diff.sqrMagnitude; 
						if (curDistance < distance) 
						{ 
								closest = go; 
								distance = curDistance; 
						} 
				} 

				return closest; 
		} 
	








		/// <summary>
		/// Yellow shows the punch range around the punch point, red the distance at which Idle
		/// starts an attack.
		/// </summary>
		public virtual void OnDrawGizmosSelected () {
		// Draw attack gizmos
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere (transform.TransformPoint(punchPosition), punchRadius);
		Gizmos.color = Color.red;
		
		Gizmos.DrawWireSphere (transform.position, attackDistance);
	}


}

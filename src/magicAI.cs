using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class magicAI : MonoBehaviour {
	
	private EnemyDamage enemydamage;
	private int playerID;
		
	private int MonsterLevel=1;
	private int damage;
	
	public float speeds = 8; //slow down
	private float tempspeed
	;// store temp speed
	private float speed = 2; //speed walk or run
	public float rotationSpeed = 5; //turn speed
	public float shootRange = 15;	//shoot distance
	public float attackRange = 30; //attack start distance
	public float shootAngle = 5; // shoot angle
	public float dontComeCloserRange = 10; //stop if close to player

	public float delayShootTime = 2; // charging and shoot delay time
	
	public float pickNextWaypointDistance = 2;

	public Rigidbody projectile;
	public float initialSpeed = 50;
	private float lastShot = -10;
	
	public AudioClip shootSound;
	public AudioClip hitSound;
	
	/* state for enemy */
	private bool turn; //trun state for RotateTowards
	private bool staggered;	//if caugh io state (hit damage)
	private bool yun;	//yun stop move for few sec
	private int yuntime;	//the yun move time set
	private bool jixu=false;	//if in the range between 10 and 15, stop move 
	private int closeFrames=0;	//counter for trun enemy when close to the target
	private EffectGamepool gamePool;
	private Transform targetp;
	private Vector3 target;
	private bool isground;	// if in ground
	private float hitm;

	public void  Awake (){
		enemydamage = (EnemyDamage)GetComponent(typeof(EnemyDamage));
		gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		
		damage = enemydamage.damage;
		tempspeed= speeds;
		damage = enemydamage.damage;
	}
	
	public IEnumerator Start (){
		playerID = enemydamage.playerID;
		
		enemydamage.canAtk=true;
		
		// FindClosestEnemy returns null while no object is tagged Player; targetp then stays empty.
		if (!targetp && FindClosestEnemy()) //if target not reset
				targetp = FindClosestEnemy().transform; //find near player

		animation.wrapMode = WrapMode.Loop;
		
		if (animation["spawn"] != null){
			animation["spawn"].layer = 2; //play spawn animation
			animation["spawn"].wrapMode = WrapMode.Once;
			animation.Play("spawn");
			SendMessage("SyncAnimation", "spawn"); //sync animation for multiplayer
			
			// This yields until 0.3 s before the spawn clip ends, then drops spawn to layer 0 so
			// the idle crossfade can take over.
			yield return new WaitForSeconds(animation["spawn"].length - 0.3f);
			animation["spawn"].layer = 0;
		}
		
		animation.CrossFade("idle");	// idle animation loop
		SendMessage("SyncAnimation", "idle"); //sync animation for multiplayer
		
		//setup animation		
		animation["run"].wrapMode = WrapMode.Loop;
		animation["idle"].layer = -1;
		animation["walk"].layer = -1;
		animation["run"].layer = -1;
		animation["battle"].layer = -1;
		animation["underfire"].wrapMode = WrapMode.Once;
		// Higher layers override lower ones, so underfire (4) plays over attack (3), and attack2
		// (5) plays over both. Locomotion clips sit at -1.
		animation["underfire"].layer = 4;
		animation["attack"].wrapMode = WrapMode.Once;
		animation["attack"].layer = 3;
		
		if (animation["attack2"] != null){
			animation["attack2"].wrapMode = WrapMode.Once;
			animation["attack2"].layer = 5;
		}
		
		if (animation["ready"] != null){
			animation["ready"].layer = -1;
		}
		
		speed = 2; //Set Default Speed
		SendMessage("SetSpeed", speed); //Send speed to update animation
		
		StartCoroutine(Patrol()); 
	}
	
	//- Find waypoint and start attack
	public IEnumerator Patrol (){
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position); //find the waypoint by game object
		while (true){
		SendMessage("SetSpeed", speed);
			
		Vector3 waypointPosition = curWayPoint.transform.position; //position for waypoint
		
		if (Vector3.Distance(waypointPosition, transform.position) < pickNextWaypointDistance)
			curWayPoint = PickNextWaypoint(curWayPoint); // pick next waypoint
		
		// Patrol waits here until AttackPlayer returns. That happens when the target is lost, too
		// far away, or when the enemy is hit, stunned or grounded.
		if (CanSeeTarget() && enemydamage.canAtk) //if can see play and can attack
			yield return StartCoroutine("AttackPlayer"); //start attack
		
		MoveTowards(waypointPosition); //else move to next waypoint
		yield return null;
		}
	}
	//- check if target (player) on attack range 
	//- linecast from enemy position to player position
	public bool  CanSeeTarget (){
		if (!targetp && FindClosestEnemy()) //if target not reset
				targetp = FindClosestEnemy().transform; //find near player
		if (!targetp) //no player left to see
			return false;
		
		if (Vector3.Distance(transform.position, targetp.position) <= attackRange) {
			RaycastHit hit;
			//Make linecast between enemy and player; the first thing it meets must be the target
			if (Physics.Linecast(new Vector3(transform.position.x,transform.position.y+3,transform.position.z),
									new Vector3(targetp.position.x,targetp.position.y+3,targetp.position.z), out hit))
				return hit.transform == targetp;
			return true;
		}
		return false;
	}	
	
	public IEnumerator Shoot (){ //shot start from this
		if (animation["ready"] != null){
			animation.CrossFade("ready");
			//spawn effect on ready to shot
			gamePool.StartCoroutine(gamePool.SpawnEffect(35, transform));
		}else
			animation.CrossFade("battle");
		
		yield return new WaitForSeconds(delayShootTime); //delay time for shot
		
		animation.CrossFade("attack", 0.2f); //play shot animation
		SendMessage("SyncAnimation", "attack", SendMessageOptions.DontRequireReceiver); //send aniamtion to other player
		
		// With the attack clip 3 s long and delayShootTime 2, Fire is broadcast 2.4 s into the
		// clip, and the coroutine waits 1 s more after that.
		yield return new WaitForSeconds(animation["attack"].length - 0.6f);
		BroadcastMessage("Fire"); // broadcast for shot function
		
		yield return new WaitForSeconds(animation["attack"].length - delayShootTime);
	}
	
	//-Attack Player when enemy can see player and start action for attacking it
	public IEnumerator AttackPlayer (){
		Vector3 lastVisiblePlayerPosition = targetp.position;
	
				
		while (true){
			
		
			if (CanSeeTarget()) { // if cat see
				if (targetp==null)	 // if no target
					yield break;
				
				float distance = Vector3.Distance(transform.position, targetp.position); //set a distance for some other action
		
		
				// The enemy gives up the attack when the target is more than three times
				// shootRange away, which is 45 with the defaults. Patrol then resumes.
				if (distance>shootRange*3)
					yield break;
		
				if (isground||staggered)	//if caught or on ground
					yield break;	//stop action
				
				if(yun){	// if stop for some thing
					animation["battle"].speed=0;
					animation["attack"].speed=0;
					animation["run"].speed=0;
					animation["walk"].speed=0;
					yield break;
				}else	 //if action enabled
				{	// set default speed
				animation["battle"].speed=1;
				animation["attack"].speed=1;
				animation["run"].speed=1;
				animation["walk"].speed=1;
				}


			lastVisiblePlayerPosition = targetp.position; //cache target position = when player go outside of visivle area will move to last visible place
			
			// The turn flag uses hysteresis. It is set below dontComeCloserRange (10), kept while
			// under that range plus 5 (15), and cleared beyond it. While it is set the enemy
			// circles and does not chase.
			if (distance > shootRange && !turn)  //if out of shot range and not turning, chase
			{	
				SendMessage("SetSpeed", speeds); // set speed to default
				speed = speeds;					// set speed for enemy
				
				MoveTowards(lastVisiblePlayerPosition);	//move to last visible place
			}
			
			//for smoth move synce take time to sync and ie. try to keep distance if too mach close or too long distance	
			//enemy will try to keep running a corcular direction arround the target
			if(distance<dontComeCloserRange) //if close
			{	
				jixu=true;		//keep moving
				turn=true;		//if out of range, come faster
				RotateTowards(lastVisiblePlayerPosition);	
			}else{			//if out of shot distance, and get only cat close
			
				if (distance < dontComeCloserRange+5 && turn)
				{					//if still near, and turn = true, keep turning
					jixu=true;
					RotateTowards(lastVisiblePlayerPosition);
				}else
				{
					turn=false;
				}
				
				// jixu is cleared whenever the target is at or beyond dontComeCloserRange, even
				// after the branch above set it.
				jixu=false;
				
			}
			
			Vector3 forward = transform.TransformDirection(Vector3.forward); //draw a line from enemy
			Vector3 targetDirection = lastVisiblePlayerPosition - transform.position; //get the target direction
			targetDirection.y = 0; // dont need y
			float angle = Vector3.Angle(targetDirection, forward); //find angle to last target
			
			
			distance = Vector3.Distance(transform.position, targetp.position); 
			
			// closeFrames counts frames spent within 4 units of the target. Every 101st such frame, the
			// enemy turns, a step each frame, until the target is within shootAngle.
			if (distance<4){			//if enough close
				closeFrames++;		//count 0-100
				if (closeFrames>100)	//time circle on 100
				{			
					closeFrames=0;
					while (angle > shootAngle) { //turn torward move place for the first
						Vector3 direction = lastVisiblePlayerPosition - transform.position;
						transform.rotation = Quaternion.Slerp(transform.rotation, 
												Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
	
						forward = transform.TransformDirection(Vector3.forward);
						targetDirection = lastVisiblePlayerPosition - transform.position;
						angle = Vector3.Angle(targetDirection, forward);
					
						jixu=false;
						yield return null;
					}
				}
			}
			if (distance<shootRange && angle<shootAngle){
	
			if (isground||staggered)	//if hit
					yield break;	
				
				if(yun){	// check yun
					animation["attack"].speed=0;
					animation["run"].speed=0;
					animation["walk"].speed=0;
					yield break;
				}else	 // cat current anime 
				{	
				animation["attack"].speed=1;
				animation["run"].speed=1;
				animation["walk"].speed=1;
				}
				yield return StartCoroutine("Shoot"); // attack break in here
			}
			
			// The enemy only turns toward the target while it is in shooting range and not
			// circling.
			if (distance<shootRange && angle>=shootAngle && turn ==false){ //if shot and still out of angle, will trun
				Vector3 direction = lastVisiblePlayerPosition - transform.position; //this wont trun if target move too mach
				transform.rotation = Quaternion.Slerp(transform.rotation, 		//so it will stay behind player ;)
										Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			}
		
			
		}else {
			
			// The enemy walks toward the last seen position for up to 3 seconds. If the target is
			// still not visible after that, the attack ends.
			yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
			
			if (!CanSeeTarget())
				yield break;
		}
	yield return null;
	}
}
	//search player	
	public IEnumerator SearchPlayer (Vector3 position){		
		float timeout = 3; //set a timeout for the eanemy to move bevore stop chaceing
		while (timeout > 0) {
			
			MoveTowards(position); //move to last vivisble place
		
			if (CanSeeTarget()) //never mind enemy can see, if in timeout still can see turn back
				yield break;
			
			timeout -= Time.deltaTime;
			
			yield return null;
	
		}
		
	}
	
	/*	 turn away from the position and move around it	*/
	public void RotateTowards (Vector3 position){
		
		
		if (isground||staggered)	//if hit
			return ;	
				
		if(yun){
			animation["battle"].speed=0;
			animation["attack"].speed=0;
			animation["run"].speed=0;
			animation["walk"].speed=0;
			return;
		}else
		{	
		animation["battle"].speed=1;
		animation["attack"].speed=1;
		animation["run"].speed=1;
		animation["walk"].speed=1;
			
		SendMessage("SetSpeed", speed); //set speed for all anime
		
		Vector3 direction = position - transform.position; //find direction to the target
		direction.y = 0;
		
		// Below 0.1 units the direction is close to zero, so the enemy does not turn toward it.
		if (direction.magnitude < 0.1)
			return;

		if(jixu){
			// The enemy faces away from the target (-direction) and then walks forward, so it
			// circles outward. The random factor of 0.01 to 1 varies the turn rate from frame to
			// frame, and jixu slows it further by 0.6.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-direction),
												rotationSpeed * Time.deltaTime*UnityEngine.Random.Range(0.01f,1f)*0.6f);
		}
		
		if(!jixu){
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-direction),
												rotationSpeed * Time.deltaTime*UnityEngine.Random.Range(0.01f,1f));
		}
	
		
		// Pitch and roll are cleared so forward stays horizontal for SimpleMove.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0); //rotate
		
		
		
		Vector3 forward = transform.TransformDirection(Vector3.forward); //forward
		float dot = Vector3.Dot(forward, direction.normalized); //check dot on move direction to normal direction
		

		if (jixu)
			direction = forward  * speed*0.75f;		//move slower
		else	
			direction = forward  * speed;		//move normal speed
		
		CharacterController controller = null;	
		controller = (CharacterController)GetComponent(typeof(CharacterController));
        controller.SimpleMove(direction);
		}
		
	}
	
	/*	 move towards the position	*/
	public void MoveTowards (Vector3 position){
		
		if (isground||staggered)	//if hit
			return ;	
				
		if(yun){
			animation["battle"].speed=0;
			animation["attack"].speed=0;
			animation["run"].speed=0;
			animation["walk"].speed=0;
			return;
		}else
			
		{			
		animation["battle"].speed=1;
		animation["attack"].speed=1;
		animation["run"].speed=1;
		animation["walk"].speed=1;
		
		Vector3 direction = position - transform.position;
		direction.y = 0;
		
		// Within 0.5 units the position counts as reached, and the animation is set to idle.
		if (direction.magnitude < 0.5)	{
			SendMessage("SetSpeed", (object)0f); //stop animation for sync (boxed, or a zero is taken as SendMessageOptions)
			return;
		}else	//if not stop, fix rotation
		{	
			if (turn==true)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-direction),
												rotationSpeed * Time.deltaTime*0.75f);
			
			if (turn==false)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction),
														rotationSpeed * Time.deltaTime);
				
				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0); //rotate
		}
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		float dot = Vector3.Dot(forward, direction.normalized); //check dot
		                                                                                                                        
		// A negative dot (target behind) is clamped to 0 so the enemy turns in place instead of
		// walking backwards. For example, speed 8 with dot 0.5 moves it at 4 units per second.
		dot = Mathf.Clamp01(dot);// fix a move nornal variable
		
		direction = forward  * speed * dot; //move
	
		CharacterController controller = null;
		controller = (CharacterController)GetComponent(typeof(CharacterController)); //get the controller
        controller.SimpleMove(direction); //set moving by simple move

		SendMessage("SetSpeed", speed * dot, SendMessageOptions.DontRequireReceiver); //SYNC
			
		}
			
	}
	
	//Pick the next waypoint -Hide & Seek
	public AutoWayPoint PickNextWaypoint (AutoWayPoint  currentWaypoint){
		Vector3 forward = transform.TransformDirection(Vector3.forward); //get the forward 
		
		AutoWayPoint nextWayPoint = currentWaypoint; //store the current
		// -10 is below the lowest possible dot of -1, so the first connected waypoint other than
		// the current one always wins the first comparison. If there is no other waypoint, the
		// current one is returned.
		float bestMatch = -10; //store fase value since first move
		
		foreach (AutoWayPoint wayPoint in currentWaypoint.connected) //find connect point
		{
			Vector3 direction = Vector3.Normalize(wayPoint.transform.position - transform.position); //set direction and normal
			float match = Vector3.Dot(direction, forward);//check direction

			
			if (match > bestMatch && wayPoint != currentWaypoint)
			{
				bestMatch = match;
				nextWayPoint = wayPoint;
			}

		}
		return nextWayPoint;
	}
	
	public void Update (){ //loop update for enemy
	
		/****  apply last target position for multiplayer *****/
		if (targetp!=null)
			target=targetp.position;
		
		if (yun){ // apply yun func
			// yuntime is whole seconds, so the stun ends anywhere from 2 to 3 seconds after it
			// starts. For example, a hit at Time.time 10.7 stores 10 and clears yun after 13.0,
			// about 2.3 s later.
			if (yuntime+3<Time.time){
				yun=false;//yun set to false
			}
		}
		
		//action for jixu
		if (jixu && targetp){ //if this script checked and the target is still there
		
			Transform player = targetp;
			//trun and stand by, player get away will turn back, and if out of range will come back
			float distance = Vector3.Distance(transform.position, targetp.position); //get distance beween enemy and player
			
			Vector3 position = player.position; //position of player 
			Vector3 waypointPosition = player.position; //position of player 

			if (distance > shootRange && turn==false)	//if out of range and turn not activate
				MoveTowards(waypointPosition);			//move to position

			if (distance < dontComeCloserRange) //set turn activate
			{
				turn=true;				//turn activate
				RotateTowards(position); //fast come torwards target
			}else
				if(distance < 15 && turn==true){ //if dis less then 15
					RotateTowards(position);		//Rotate to player
				}else{			//works
					turn=false;		//turn fix .. orny leave
				}
		
		
		
		
		}
		
	}
	
	public void setyun (){
		// RPCMode.All runs yunning on every peer, including this one.
		networkView.RPC("yunning", RPCMode.All);
	}


	public void ApplyD(float i){
		networkView.RPC("ApplyDA", RPCMode.All, i);
	}
	
	
	[RPC]
	public IEnumerator ApplyDA(float stime){
			
			// A hit arriving within 0.3 s of the last accepted one is ignored completely, so it
			// neither retargets nor restarts the underfire animation.
			if (Time.time>hitm+0.3f){//not apply too fast
				
			GameObject[] targets = GameObject.FindGameObjectsWithTag("Player");		
				for (int i = 0; i < targets.Length; i++) {
			
			PrivateStatus status= (PrivateStatus)targets[i].GetComponent(typeof(PrivateStatus));
			int xnumber;
			if (status!=null){
				xnumber= status.playerID;

				// The enemy retargets to the player or pet whose playerID matches the EnemyDamage
				// pnumber. If none match, targetp is left as it was.
				if(xnumber== ((EnemyDamage)GetComponent(typeof(EnemyDamage))).pnumber  ){
					targetp=targets[i].transform;
				}
			}
		
			PrivateStatusPet petStatus= (PrivateStatusPet)targets[i].GetComponent(typeof(PrivateStatusPet));
			if (petStatus!=null){
				xnumber= petStatus.playerID;

				if(xnumber== ((EnemyDamage)GetComponent(typeof(EnemyDamage))).pnumber  ){
					targetp=targets[i].transform;
				}
			}
		
		}
			
				staggered=true;
				hitm=Time.time;
				animation.CrossFade("underfire");	// play underfire
				SendMessage("SyncAnimation", "underfire", SendMessageOptions.DontRequireReceiver); //sync animation
			
				if (audio && hitSound && !audio.isPlaying)		//play sound
					audio.PlayOneShot(hitSound);
			
					// staggered stays true for stime minus 0.1 s. During that time MoveTowards,
					// RotateTowards and AttackPlayer all return early.
					yield return new WaitForSeconds(stime-0.1f); //time to under fire
			
					staggered=false;

			}//end hitm
	}
	
	//- Instantiate the projectile at the position and rotation of this transform
	public void Fire (){
		// lastShot starts at -10, so the first Fire is allowed at once. After that, Fire is
		// ignored until delayShootTime has passed.
		if (Time.time > delayShootTime + lastShot){
			Rigidbody instantiatedProjectile = null;
			instantiatedProjectile = (Rigidbody)Instantiate(projectile, 
											transform.position + transform.up*2 + transform.forward*2, 
											transform.rotation);
			
			instantiatedProjectile.velocity = transform.TransformDirection( new Vector3(0, 0, initialSpeed));
			
			if (audio && shootSound){
				audio.PlayOneShot(shootSound, 3);
			}
				

			lastShot = Time.time;
		}
	}	
			
	public void SetSpeed (float speed){ //set speed for defeend from anaother player
		
	/* 	* 0 = idle
		* 1 = walk
		* 2 = run
		* Blend between these 2 by walk/run speed
		* Otherwise we are standing on the run, give it some gas!*/
		
		
		if (speed > 3)  { //run
				animation.CrossFade("run", 0.3f);
				SendMessage("SyncAnimation", "run", SendMessageOptions.DontRequireReceiver);
				}
		if (speed < 3 && speed > 1)	{ //walk
				animation.CrossFade("walk", 0.5f);
				SendMessage("SyncAnimation", "walk", SendMessageOptions.DontRequireReceiver);
		}
		
			if (speed <= 1) {				//idle
				animation.CrossFade("idle");
				SendMessage("SyncAnimation", "idle", SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// Clearing canAtk keeps Patrol from starting AttackPlayer again.
	/// </summary>
	public void Back (Transform tp){			//knock back
		enemydamage.canAtk=false;
	}
		

	//stop moving for a few seconds (stun)
	[RPC]
	public void yunning (){
		
		gamePool.StartCoroutine(gamePool.SpawnEffect( 13, transform)); //spawn stun effect
				
		yuntime = (int)Time.time; //yun hit time to check
		yun=true; //yun set to true
		
	}

	public void setground (bool grounded){	//set if in the ground to other player
	 networkView.RPC("grounding", RPCMode.All, grounded);
	}
	
	[RPC]
	public void grounding(bool grounded){		//set if in the ground
		isground=grounded;
	}
	
		
	public void slow(int i){
	  networkView.RPC("Setslow", RPCMode.All, i);
	}
	
	[RPC]
	public IEnumerator Setslow (int i){ // set slow speed
		// i is a percentage of the current speeds. For example, slow(50) with speeds 8 gives 4.
		// After 5 seconds, speeds goes back to tempspeed, the value captured in Awake.
		speeds=speeds * i *0.01f;	//slow set for other player
		
		//spawn slow effect
		gamePool.StartCoroutine(gamePool.SpawnEffect( 24, transform));
		
			
		yield return new WaitForSeconds(5); 
		speeds=tempspeed; //return to origin speed
    }
	

	public void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info ){
		Vector3 position=Vector3.zero; //position to sync

		// The writer sends target and every reader overwrites its own copy. Update overwrites
		// target again from targetp on any peer where targetp is set.
		if (stream.isWriting){ //if apply
			position=target; 		//set position
			stream.Serialize(ref position);
		}else { //if getting apply
			stream.Serialize(ref position);
			target=position;	//downloaded and awrite curent position for all other player
		}
			
	}
	
	
	public GameObject FindClosestEnemy () {
   
	//Find all GameObject with tag Player
   GameObject[] gos = null;
   gos = GameObject.FindGameObjectsWithTag("Player"); 
   GameObject closest = null;
   // Squared distances are compared, which gives the same order without a square root. The result
   // is null when no object is tagged Player.
   float distance = Mathf.Infinity; //overbound target with closest
   Vector3 position = transform.position; //enemy position for the script
   
	foreach (GameObject go in gos) {
		Vector3 diff = (go.transform.position - position); // find difent distance between two
		float curDistance = diff.sqrMagnitude; //get that in a float
 			if (curDistance < distance) {
				closest = go;
				distance = curDistance;
			}
	}
   return closest;
 }

}

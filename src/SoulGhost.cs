/*
 * Flies a spawned pickup toward the nearest Player-tagged object and sends it AddSoul with soulnum
 * on contact. Motion starts 0.5 seconds after enabling. The object destroys itself after 10
 * seconds, or once its x drops below 210.
 */
using UnityEngine;
using System.Collections;

public class SoulGhost : MonoBehaviour
{

	public Transform target;
	public Transform from;
	private float startTime;
	private bool moving =false ;
	public int soulnum = 1 ;
	
	
	public float tt ;
	public float yt ;
	public float ytt ;
	

	public virtual void Start ()
	{
		target = FindClosestEnemy().transform ;
		// Random factor from -1 to 1 that scales a sideways start offset of up to 50 units along
		// transform.up.
		yt = Random.Range(-1f,1f) ;
		Destroy(this.gameObject,10) ;
	}
	

	public virtual void OnEnable ()
	{
		StartCoroutine(Timeout()) ;
	}
	

	public virtual IEnumerator  Timeout ()
	{
		// The half-second delay holds the pickup still before startTime is set and motion begins.
		yield return new WaitForSeconds (0.5f);
		startTime = Time.time ;
		moving = true ;
	}
	

	public virtual void Update ()
	{
		if( transform.position.x < 210 ){
			
			Destroy(this.gameObject) ;
			
		}

		if( moving == true ){
			
			// Lerp clamps t at 1, so with tt 2 the object reaches the target 0.5 s after starting.
			// The start point is rebuilt from `from` each frame, with z set 20 below the target's.
			transform.position = 
			Vector3.Lerp(new Vector3((from.position + transform.up * yt * 50).x,(from.position + transform.up * yt * 50).y,target.position.z -20),target.position, 
				(Time.time - startTime) * tt) ; 
			
		}
	}
	
	
	
	public virtual IEnumerator OnTriggerEnter(Collider col){
		
		
		if( col.tag == "Player" ){
			
			
			// AddSoul is sent on every Player trigger entry until moving is cleared 0.3 s later.
			col.SendMessage("AddSoul",soulnum) ;
			
			yield return new WaitForSeconds (0.3f);
			 
			// Stops the per-frame Lerp, leaving the object where it is.
			moving = false ;
			
		}
		
	}
	
	
	public virtual GameObject FindClosestEnemy ()
	{
		// Find all game objects tagged Player
		GameObject[] gos ;
		gos = GameObject.FindGameObjectsWithTag("Player"); 
		GameObject closest = null; 
		float distance = Mathf.Infinity; 
		Vector3 position = transform.position; 
		// Iterate through them and find the closest one
		foreach (GameObject go in gos) {
			Vector3 diff = (go.transform.position - position);
			float curDistance = diff.sqrMagnitude; 
			if (curDistance < distance) {
				closest = go; 
				distance = curDistance; 
			}
		}
		return closest; 
	} 
}

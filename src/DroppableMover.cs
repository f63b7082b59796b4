/*
 * Moves the object along a falling arc once Bounce sets its start point and velocity. It stops
 * when the next step's raycast hits collisionMask.
 */
using UnityEngine;
[System.Serializable]
public class DroppableMover : MonoBehaviour {
	
	public float gravity;
	public LayerMask collisionMask;
	
	private Vector3 velocity;
	private Vector3 position;
	
	public DroppableMover(){
		
		gravity = 10;
		
		velocity = Vector3.zero;
	}
	
	public virtual void Bounce ( Vector3 force  ){
		
		position = transform.position;
		
		velocity = force;
		
	}
	
	public virtual void Update (){
		
		
		velocity.y -= gravity * Time.deltaTime;		
		
		Vector3 step = velocity * Time.deltaTime;
		
		float stepLength = step.magnitude;
		
		// The full step is tested before moving, so the object halts short of the surface.
		// Disabling the component also stops further Update calls.
		if ( Physics.Raycast( position, step, stepLength, collisionMask) ) {
			
			enabled = false;
			
			return;
			
		}
		
		position += step;
		
		// The drawn position sits 0.75 above the simulated point.
		transform.position = new Vector3(position.x, position.y + 0.75f, position.z);
		
	}

	public virtual void Main () {}
}

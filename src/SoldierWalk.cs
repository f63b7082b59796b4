using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoldierWalk : MonoBehaviour
{
	public float speed = 4.0f;
	public float rotationSpeed = 5.0f;
	
	// When should we try to pick a new neighbour in advance if we are very close to the current
	public float pickNextWaypointDistance = 2.0f;
	public bool CanSee;
	
	public virtual void Start ()
	{
		// Fill in all nessecary animations
		animation.wrapMode = WrapMode.Loop;
		animation["talk"].wrapMode = WrapMode.Once;
		animation["talk"].layer = 2;
		StartCoroutine(Patrol());
	}
	
	/// <summary>
	/// Walks forever; while CanSee is set, each step waits for the TalktoPlayer coroutine to end
	/// before moving again.
	/// </summary>
	public virtual IEnumerator Patrol ()
	{
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position);

		while (true)
		{
			// Do we consider the waypoint reached
			Vector3 waypointPosition = curWayPoint.transform.position;
			
			// The target was read before switching, so this frame still heads for the old waypoint
			// and the new one takes over next loop.
			if (Vector3.Distance(waypointPosition, transform.position) < pickNextWaypointDistance)
				curWayPoint = PickNextWaypoint(curWayPoint);
			
			if (CanSee)
				yield return StartCoroutine("TalktoPlayer");
			
			MoveTowards(waypointPosition);
			
			yield return null;
		}
	}
	
	public virtual void MoveTowards (Vector3 position)
	{
		var direction = position - transform.position;
		direction.y = 0;
		if (direction.magnitude < 0.5f)
		{
			SendMessage ("SetSpeed", (object)0.0f);
			return;
		}

		// Rotate towards the target
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), rotationSpeed * Time.deltaTime);
		// Keep only the yaw so the soldier stays upright whatever Slerp produced.
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		
		// Modify speed so we slow down when we are not walking forwards
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		// The dot ranges from -1 to 1. Clamping stops the soldier when it faces away instead of
		// walking backwards: 90 degrees off gives 0, dead ahead gives the full 4.
		var speedModifier = Vector3.Dot (forward, direction.normalized);
		speedModifier = Mathf.Clamp01 (speedModifier);
				
		// Move the character
		direction = forward * speed * speedModifier;
		(GetComponent(typeof(CharacterController)) as CharacterController).SimpleMove (direction);
		
		SendMessage ("SetSpeed", speed * speedModifier, SendMessageOptions.DontRequireReceiver);
	}
	
	
	 public virtual AutoWayPoint PickNextWaypoint (AutoWayPoint currentWaypoint)
{
	Vector3 forward = transform.TransformDirection (Vector3.forward);
	
	// We want to pick the waypoint which is located most in the direction we are heading in
	AutoWayPoint bestWay = currentWaypoint;
	// Any dot is at least -1, so the first connected waypoint other than the current one always
	// wins. With none, the soldier stays on the current one.
	var bestDot = -10.0f;
	foreach (AutoWayPoint w in currentWaypoint.connected) {
	
		// Dont go back where we came from
		var direction = Vector3.Normalize (w.transform.position - transform.position);
		
		var dot = Vector3.Dot (direction, forward);
		if (dot > bestDot && w != currentWaypoint) {
			bestDot = dot;
			bestWay = w;
		}
	}
	
	return bestWay;
}
	
	public virtual void TalktoPlayer ()
	{
		
	}
	
	public virtual void SetSpeed (float speed)
	{
		// Any speed above 1 walks, so the 0 sent on arrival idles.
		if (speed > 1)
			animation.CrossFade ("walk", 0.5f);
		else
			animation.CrossFade ("idle");
	}
}

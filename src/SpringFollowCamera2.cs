using UnityEngine;

/// <summary>
/// The main camera: follows its target from distance behind (along the way the camera faced at
/// the start, so the sticks keep their sense) and height above, on a spring that lags and catches up, and looks at it. A heavy hit sets huantime
/// to the time it landed, and the camera shakes for a moment from then.
/// </summary>
[System.Serializable]
public class SpringFollowCamera2 : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float smoothLag = 0.3f;
	public float huantime = -1.0f;

	private Vector3 velocity = Vector3.zero;
	private Vector3 back;

	public void Start ()
	{
		back = -transform.forward;
		back.y = 0;
		back = back.normalized;
	}

	/// <summary>
	/// The network init scripts send it to the camera when the local hero is made.
	/// </summary>
	public void SetTarget (Transform t)
	{
		target = t;
	}

	public void LateUpdate ()
	{
		if (target == null) return;
		Vector3 goal = target.position + back * distance + Vector3.up * height;
		// A critically damped spring reaching the goal in about smoothLag.
		float omega = 2.0f / smoothLag;
		velocity += ((goal - transform.position) * omega * omega - velocity * 2.0f * omega) * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
		transform.LookAt(target);
		if (Time.time < huantime + 0.3f)
			transform.position += transform.up * Mathf.Sin(Time.time * 80) * 0.15f;
	}
}

using UnityEngine;

// PLACEHOLDER: to be written (patrol points).
[System.Serializable]
public class AutoWayPoint : MonoBehaviour
{
	public AutoWayPoint[] connected = new AutoWayPoint[0];
	public static AutoWayPoint FindClosest (Vector3 pos) { return null; }
}

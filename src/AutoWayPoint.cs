using UnityEngine;

/// <summary>
/// A patrol point of the level. connected holds the points a walker may go on to from here
/// (SoldierWalk and magicAI pick the one most ahead of them).
/// </summary>
[System.Serializable]
public class AutoWayPoint : MonoBehaviour
{
	public AutoWayPoint[] connected = new AutoWayPoint[0];

	// The active waypoint nearest to pos, or null when the level has none.
	public static AutoWayPoint FindClosest (Vector3 pos)
	{
		AutoWayPoint closest = null;
		float closestDistance = Mathf.Infinity;
		foreach (AutoWayPoint cur in FindObjectsOfType(typeof(AutoWayPoint)))
		{
			float distance = Vector3.Distance(cur.transform.position, pos);
			if (distance < closestDistance)
			{
				closestDistance = distance;
				closest = cur;
			}
		}
		return closest;
	}
}

/*
 * Finds the enemy in this trigger that lies closest to straight ahead and keeps a marker above it.
 * The chosen target and its angle are static, so all instances share one target. When there is no
 * target, the marker is parked far below the scene.
 */
using System;
using UnityEngine;
[System.Serializable]
public class qiuai : MonoBehaviour
{
	public Transform biao;
	[NonSerialized()]
	public static Transform objs;
	private Transform marker;
	[NonSerialized()]
	public static int oang = 180;
	public PrivateStatus Status;
	public virtual void Start()
	{
		marker = (Transform)UnityEngine.Object.Instantiate(biao, new Vector3(0, -1000, 0), Quaternion.identity);
	}
	public virtual void OnTriggerStay(Collider other)
	{
		if ((other.tag == "Enemy") && !(bool)other.attachedRigidbody)
		{
			Status.battlemod = true;
			Status.battletime = (int)Time.time;
			Vector3 pos = transform.InverseTransformPoint(other.transform.position);
			// This is the angle from local forward in degrees: an enemy at local (1, 0, 1) gives
			// 45.
			float angle = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
			if (!(Mathf.Abs(angle) >= oang))
			{
				objs = other.transform;
				oang = (int)Mathf.Abs(angle);
			}
		}
		if (objs == null)
		{
			oang = 180;
		}
	}
	public virtual void OnTriggerExit(Collider other)
	{
		// A target that walks out is let go, so the next enemy can take over.
		if (objs == other.transform)
		{
			objs = null;
			oang = 180;
		}
	}
	public virtual void Update()
	{
		if (objs != null)
		{
			marker.position = objs.position + objs.up * 0.2f;
		}
		else
		{
			marker.position = new Vector3(0, -1000, 0);
		}
	}
	public virtual void Main()
	{
	}
}

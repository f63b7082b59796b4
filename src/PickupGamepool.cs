using UnityEngine;
using System.Collections;

[System.Serializable]
public class PickupSS{
	public GameObjectPool pickupPool;
	public GameObject pickupprefab;
	public int cache;
}

/// <summary>
/// The pickups of a level, one pool per pickup id (a Pickup's xx is its id, the index in PickupP).
/// </summary>
[System.Serializable]
public class PickupGamepool : MonoBehaviour {
	public PickupSS[] PickupP;

	public void Awake ()
	{
		for(int i =0;i<PickupP.Length;i++)
		{
			PickupP[i].pickupPool = new GameObjectPool(PickupP[i].pickupprefab, PickupP[i].cache * 2, InitializeGameObject, true);
			PickupP[i].pickupPool.PrePopulate(PickupP[i].cache);
		}
	}

	public void InitializeGameObject (GameObject target)
	{
	}

	/// <summary>Puts a pickup of that id at the transform.</summary>
	public IEnumerator SpawnPickup (int id, Transform spawnP)
	{
		GameObject pick = PickupP[id].pickupPool.Spawn(spawnP.position, spawnP.rotation);
		if (pick != null)
		{
			Pickup p = (Pickup)pick.GetComponent(typeof(Pickup));
			if (p != null) p.xx = id;
		}
		yield return null;
	}

	public void UnspawnPickup (int id, GameObject obj)
	{
		PickupP[id].pickupPool.Unspawn(obj);
	}
}

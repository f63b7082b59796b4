/*
 * Spawns this client's character over the network at the spawner's position. The prefab is chosen
 * by the "SelectP" preference: 1 or 2 pick a prefab, and any other value leaves playerPrefab null.
 * The coroutine stamps the instance ID into PrivateStatus one frame after the spawn. When a player
 * disconnects, their RPCs in group 0 and their objects are removed.
 */
using System;
[System.Serializable]
public class SpawnPrefab1 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform playerPrefab1;
	public UnityEngine.Transform playerPrefab2;
	private UnityEngine.Transform player;
	private UnityEngine.Transform playerPrefab;
	public SpawnPrefab1()
	{
	}
	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("SelectP", 0) == 1)
		{
			this.playerPrefab = this.playerPrefab1;
		}
		if (UnityEngine.PlayerPrefs.GetInt("SelectP", 0) == 2)
		{
			this.playerPrefab = this.playerPrefab2;
		}
		StartCoroutine_Auto(this.OnNetworkLoadedLevel());
	}
	public virtual System.Collections.IEnumerator OnNetworkLoadedLevel()
	{
		this.player = (UnityEngine.Transform)UnityEngine.Network.Instantiate(this.playerPrefab, this.transform.position, this.transform.rotation, 0);
		// Waits one frame before reaching into the new instance's PrivateStatus component.
		yield return null;
		((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID = this.player.GetInstanceID();
		this.player = null;
	}
	public virtual void OnPlayerDisconnected(UnityEngine.NetworkPlayer player)
	{
		UnityEngine.Debug.Log("Server destroying player");
		UnityEngine.Network.RemoveRPCs(player, 0);
		UnityEngine.Network.DestroyPlayerObjects(player);
	}
	public virtual void Main()
	{
	}
}

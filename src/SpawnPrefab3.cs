/*
 * Spawns this client's character over the network at the spawner's position. The prefab is chosen
 * from "SelectP" values 1 or 2, and any other value leaves playerPrefab null. It waits two frames
 * before writing the instance ID into PrivateStatus and then prints that ID. On a player
 * disconnect, that player's group 0 RPCs and objects are removed.
 */
using System;
[System.Serializable]
public class SpawnPrefab3 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform playerPrefab1;
	public UnityEngine.Transform playerPrefab2;
	private UnityEngine.Transform player;
	private UnityEngine.Transform playerPrefab;
	public SpawnPrefab3()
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
		yield return null;
		// A second frame passes before PrivateStatus is read, one more than SpawnPrefab1 waits.
		yield return null;
		((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID = this.player.GetInstanceID();
		UnityEngine.MonoBehaviour.print(((PrivateStatus)this.player.GetComponent(typeof(PrivateStatus))).playerID);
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

using UnityEngine;

/// <summary>
/// Loads a level on every peer: GoLan sends a buffered RPC, so a peer that joins later loads it too.
/// It stays across the loads it starts.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(NetworkView))]
public class NetworkLevelLoad : MonoBehaviour
{
	public void Awake ()
	{
		DontDestroyOnLoad(this);
		networkView.group = 1;
	}

	public void GoLan (string level, int prefix)
	{
		Network.RemoveRPCsInGroup(0);
		Network.RemoveRPCsInGroup(1);
		networkView.RPC("LoadLevel", RPCMode.AllBuffered, level, prefix);
	}

	[RPC]
	public void LoadLevel (string level, int prefix)
	{
		Network.SetLevelPrefix(prefix);
		Application.LoadLevel(level);
	}
}

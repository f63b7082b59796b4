using UnityEngine;

/// <summary>
/// Receives SyncAnimation(clip) from the scripts that animate this object and plays that clip on
/// the other peers' copies of it.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(NetworkView))]
public class NetworkSyncAnimation : MonoBehaviour
{
	public void SyncAnimation (string clip)
	{
		if (networkView.isMine)
			networkView.RPC("PlayAnimation", RPCMode.Others, clip);
	}

	[RPC]
	public void PlayAnimation (string clip)
	{
		if (animation != null)
			animation.CrossFade(clip);
	}
}

/*
 * On wake, leaves any session in level 4, sets the master server endpoint and starts a
 * 32-connection server.
 */
using UnityEngine;

[System.Serializable]
public class BuildServer : MonoBehaviour
{
	public int serverPort = 25003;
	private bool useNat;
	
	public virtual void Awake ()
	{
		if ( Application.loadedLevel == 4 )
			Network.Disconnect();
		
		MasterServer.ipAddress = "203.0.113.10";
		MasterServer.port = 23568;
		Network.InitializeServer(32, serverPort, useNat);
		
		networkView.group = 1;
	}
}

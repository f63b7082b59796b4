/*
 * Shows the back object when this client disconnects from the server, and disables itself outside
 * scenes 18 and 19.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class DisServer : MonoBehaviour
{
	public GameObject back;
	
	public DisServer ()
	{
	}
	
	public virtual void Start ()
	{
		if (Application.loadedLevel != 18 && Application.loadedLevel != 19)
			enabled = false;
		
		if (this.back != null)
			this.back.SetActiveRecursively (false);
	}
	
	public virtual IEnumerator OnDisconnectedFromServer (NetworkDisconnection info)
	{
		// The server side does nothing. Clients reveal back and set moveshow.show to false and
		// nshow to true, first waiting one second when the connection was lost.
		if (Network.isServer) {
		} else {
			if (info == NetworkDisconnection.LostConnection) {
				yield return new WaitForSeconds (1);
				this.back.SetActiveRecursively (true);
				moveshow.show = false;
				moveshow.nshow = true;
			} else {
				this.back.SetActiveRecursively (true);
				moveshow.show = false;
				moveshow.nshow = true;
			}
		}
	}
	
	public virtual void Main ()
	{
	}
	}

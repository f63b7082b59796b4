/*
 * Sets up a network-instantiated character based on whether this peer owns it. The local copy
 * becomes the camera target and is driven by its own scripts, tagged "Player". A remote copy has
 * its control scripts turned off, is moved by NetworkInterpolatedTransform instead, and is tagged
 * "Enemy".
 */
using System;
[System.Serializable]
public class PersonNetworkInitVS : UnityEngine.MonoBehaviour
{
	public PersonNetworkInitVS()
	{
	}
	public virtual void OnNetworkInstantiate(UnityEngine.NetworkMessageInfo msg)
	{
		// The owner drives the transform directly, so interpolation of received state is switched
		// off here.
		if (this.networkView.isMine)
		{
			UnityEngine.Camera.main.SendMessage("SetTarget", this.transform);
			NetworkInterpolatedTransform nit = (NetworkInterpolatedTransform)this.GetComponent("NetworkInterpolatedTransform");
			nit.enabled = false;
			((tuifan1)this.GetComponent(typeof(tuifan1))).enabled = true;
			((playai)this.GetComponent(typeof(playai))).enabled = true;
			this.transform.tag = "Player";
		}
		else
		{
			// A remote copy gets the "Remote" suffix, and its local input, animation and status
			// scripts are disabled so that only network updates move it.
			this.name = this.name + "Remote";
			((ThirdPersonController)this.GetComponent(typeof(ThirdPersonController))).enabled = false;
			((ThirdPersonPlayerAnimation)this.GetComponent(typeof(ThirdPersonPlayerAnimation))).enabled = false;
			((ThirdPersonStatus)this.GetComponent(typeof(ThirdPersonStatus))).enabled = false;
			((tuifan1)this.GetComponent(typeof(tuifan1))).enabled = false;
			((playai)this.GetComponent(typeof(playai))).enabled = false;
			NetworkInterpolatedTransform nit = (NetworkInterpolatedTransform)this.GetComponent("NetworkInterpolatedTransform");
			nit.enabled = true;
			this.transform.tag = "Enemy";
		}
	}
	public virtual void Main()
	{
	}
}

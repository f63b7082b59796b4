/*
 * Splits a network-instantiated character into a local copy and a remote copy. The owner's copy
 * becomes the camera target, keeps its own control scripts and turns off network interpolation.
 * Other copies are renamed with "Remote", their control scripts are disabled, and interpolation is
 * enabled. Unlike PersonNetworkInitVS, no tag is set.
 */
using System;
[System.Serializable]
public class ThirdPersonNetworkInit : UnityEngine.MonoBehaviour
{
	public ThirdPersonNetworkInit()
	{
	}
	public virtual void OnNetworkInstantiate(UnityEngine.NetworkMessageInfo msg)
	{
		if (this.networkView.isMine)
		{
			UnityEngine.Camera.main.SendMessage("SetTarget", this.transform);
			NetworkInterpolatedTransform nit = (NetworkInterpolatedTransform)this.GetComponent("NetworkInterpolatedTransform");
			nit.enabled = false;
			((tuifan1)this.GetComponent(typeof(tuifan1))).enabled = true;
			((playai)this.GetComponent(typeof(playai))).enabled = true;
		}
		else
		{
			// Disabling input and status here leaves network interpolation as the only thing
			// moving the remote copy.
			this.name = this.name + "Remote";
			((ThirdPersonController)this.GetComponent(typeof(ThirdPersonController))).enabled = false;
			((ThirdPersonPlayerAnimation)this.GetComponent(typeof(ThirdPersonPlayerAnimation))).enabled = false;
			((ThirdPersonStatus)this.GetComponent(typeof(ThirdPersonStatus))).enabled = false;
			((tuifan1)this.GetComponent(typeof(tuifan1))).enabled = false;
			((playai)this.GetComponent(typeof(playai))).enabled = false;
			NetworkInterpolatedTransform nit = (NetworkInterpolatedTransform)this.GetComponent("NetworkInterpolatedTransform");
			nit.enabled = true;
		}
	}
	public virtual void Main()
	{
	}
}

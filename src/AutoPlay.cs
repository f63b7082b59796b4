using System;
using UnityEngine;
/// <summary>
/// Makes sure the idle animation plays once the object starts.
/// </summary>
[System.Serializable]
public class AutoPlay : MonoBehaviour
{
	public virtual void Start()
	{
		if (!((Component)this).animation.IsPlaying("idle"))
		{
			((Component)this).animation.Play("idle");
		}
	}
	public virtual void Main()
	{
	}
}

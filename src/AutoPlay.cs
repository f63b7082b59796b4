/*
 * Plays the idle animation on start unless idle is already playing.
 */
using System;
using UnityEngine;
[System.Serializable]
public class AutoPlay : MonoBehaviour
{
	public virtual void Start()
	{
		if (!animation.IsPlaying("idle"))
		{
			animation.Play("idle");
		}
	}
	public virtual void Main()
	{
	}
}

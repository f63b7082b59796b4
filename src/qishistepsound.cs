/*
 * Plays mounted footstep and horse sounds from two endless coroutines started in Awake. Both poll
 * the object's animation state: steps follow the run animations and speed, while horse sounds play
 * every 2 seconds during runattack or idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class qishistepsound : MonoBehaviour
{
	
	public AudioClip[] walkSounds;
	
	public AudioClip[] horseSounds;
	
	public float audioStepLength;
	
	private AudioClip horseattack;
	
	#region Awake/Start/Update
	public qishistepsound()
	{
		audioStepLength = 0.12f;
	}
	
	public virtual void Awake()
	{
		StartCoroutine_Auto(PlayStepSounds());
		StartCoroutine_Auto(PlayhorseSounds());
	}
	
	public virtual void Update()
	{
	}
	
	#endregion
	
	#region PlayStepSounds
	
	public virtual IEnumerator PlayStepSounds()
	{
		CharacterController characterController = ((CharacterController)(gameObject.GetComponent(typeof(CharacterController))));
		while (true)
		{
			if ((gameObject.animation.IsPlaying("run") || gameObject.animation.IsPlaying("runattack")))
			{
				gameObject.audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
				gameObject.audio.Play();
				// Above 5 units per second, steps repeat every 0.12 seconds; slower movement
				// doubles the gap to 0.24.
				if (characterController.velocity.magnitude > 5)
				{
					yield return new WaitForSeconds(audioStepLength);
				}
				else
				{
					yield return new WaitForSeconds(audioStepLength*2);
				}
			}
			else
			{
				// Waiting one frame keeps the endless loop from blocking while no run animation
				// plays.
				yield return null;
			}
		}
	}
	
	#endregion
	
	#region PlayhorseSounds
	
	public virtual IEnumerator PlayhorseSounds()
	{
		while (true)
		{
			if ((gameObject.animation.IsPlaying("runattack") || gameObject.animation.IsPlaying("idle")))
			{
				horseattack = horseSounds[UnityEngine.Random.Range(0, horseSounds.Length)];
				// The scale divides by the source volume to offset it: a volume of 0.5 gives a
				// scale of 2.
				gameObject.audio.PlayOneShot(horseattack, 1F / gameObject.audio.volume);
				yield return new WaitForSeconds(2);
			}
			else
			{
				yield return null;
			}
		}
	}
	
	#endregion
}

/*
 * Plays this character's footstep, attack and hit sounds, and spawns effects through a scene
 * EffectGamepool. A coroutine started in Awake polls the walk and run animations and plays a
 * random step clip. Playsounds and Effect send RPCs to every peer, including the caller, and each
 * peer then plays the clip or spawns the effect locally.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class playersound : MonoBehaviour
{
	public AudioClip[] walkSounds;
	public float audioStepLength = 0.6f;
	public AudioClip[] attacksounds;
	private AudioClip attacksound;
	public AudioClip[] punchSounds;
	private EffectGamepool gamePool;
	public virtual void Awake()
	{
		// The step coroutine picks walkSounds entries at random, so it is only started when the
		// array has clips.
		if (walkSounds.Length > 0)
		{
			StartCoroutine_Auto(PlayStepSounds());
		}
	}
	public virtual void Start()
	{
		gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
	}
	public virtual System.Collections.IEnumerator PlayStepSounds()
	{
		CharacterController character = (CharacterController)GetComponent(typeof(CharacterController));
		while (true)
		{
			if (animation.IsPlaying("walk") || animation.IsPlaying("walk2"))
			{
				audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
				audio.Play();
				yield return new WaitForSeconds(audioStepLength);
			}
			else if (animation.IsPlaying("run"))
			{
				audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
				audio.Play();
				// Running steps come faster: with the default 0.6 the wait is 0.6 / 1.2 = 0.5
				// seconds.
				yield return new WaitForSeconds(audioStepLength / 1.2f);
			}
			else
			{
				yield return null;
			}
		}
	}
	public virtual void Playsounds(int i)
	{
		networkView.RPC("PlayAttacksound", RPCMode.All, new System.Object[]{i});
	}
	[RPC()]
	public virtual void PlayAttacksound(int i)
	{
		// 0 plays a random attack clip, 1 to 5 play punchSounds[0] to punchSounds[4], and any
		// other value plays nothing.
		if (i == 0)
		{
			attacksound = attacksounds[UnityEngine.Random.Range(0, attacksounds.Length)];
			if ((bool)attacksound)
			{
				// The volume scale is the inverse of the source volume, so at a volume of 0.5 the
				// scale is 2.
				audio.PlayOneShot(attacksound, 1 / audio.volume);
			}
		}
		if (i == 1)
		{
			audio.PlayOneShot(punchSounds[0], 1 / audio.volume);
		}
		if (i == 2)
		{
			audio.PlayOneShot(punchSounds[1], 1 / audio.volume);
		}
		if (i == 3)
		{
			audio.PlayOneShot(punchSounds[2], 1 / audio.volume);
		}
		if (i == 4)
		{
			audio.PlayOneShot(punchSounds[3], 1 / audio.volume);
		}
		if (i == 5)
		{
			audio.PlayOneShot(punchSounds[4], 1 / audio.volume);
		}
	}
	public virtual void Effect(int i)
	{
		networkView.RPC("PlayEffect", RPCMode.All, new System.Object[]{i});
	}
	[RPC()]
	public virtual void PlayEffect(int i)
	{
		// If Start found no pool, this looks for one again; if there is still none, the effect is
		// skipped.
		if (gamePool == null)
		{
			gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		}
		if (gamePool != null)
		{
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(i, transform));
		}
	}
	public virtual void Main()
	{
	}
}

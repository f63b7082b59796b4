/*
 * Damages the Player on first contact, plays an impact effect from the shared EffectGamepool, and
 * destroys itself on any collision or after 2 seconds.
 */
using System;
using UnityEngine;


[Serializable]
public class magicdamage : MonoBehaviour
{
	
	public int hitPoints;
	public bool bing;

	private EffectGamepool gamePool;
	
	#region Awake/Start/Update
	public magicdamage()
	{
		hitPoints = 30;
	}
	
	public virtual void Start()
	{
		UnityEngine.Object.Destroy(gameObject, 2);
	}
	
	public virtual void Awake()
	{
		// Damage grows by 10 per level above 1: level 3 gives 30 + 20 = 50.
		hitPoints += 10 * (LevelStatus.leve - 1);
		gamePool = ((EffectGamepool)(UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool))));
	}
	
	#endregion
	
	#region Special damage/action handling
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "Player")
		{
			collision.collider.SendMessage("ApplyDamage", (new int[]{0, hitPoints, 6}), SendMessageOptions.DontRequireReceiver);
			// When bing is set, the hit also sends slow with 50 and uses effect 47 instead of 34.
			if (bing)
			{
   				collision.collider.SendMessage("slow", 50, SendMessageOptions.DontRequireReceiver);
				gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(47, transform));
			}
			else
			{
				gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(34, transform));
			}
		}
		// Runs for every collision, so non-player contacts also remove the projectile.
		UnityEngine.Object.Destroy(gameObject);
	}
	
	#endregion
}

/*
 * A clickable container: the first mouse press runs ApplyDamage. After 0.3 s, it plays idle,
 * spawns effect 28, disables its collider and may spawn a pickup. It destroys itself 5 s later.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Pick : MonoBehaviour {
	
Transform dropped;

	
EffectGamepool gp;
/// <summary>
/// ready blocks repeated clicks until the object is destroyed.
/// </summary>
bool ready;
	
PickupGamepool	PickPool;

public Pick(){ready=true;}


public virtual void Start () {
	
	gp=FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
	PickPool=FindObjectOfType(typeof(PickupGamepool)) as PickupGamepool;
	
// ClampForever holds the last frame once the clip finishes.
animation["idle"].wrapMode=WrapMode.ClampForever;
animation.Stop();
	}
	
public virtual void OnMouseDown () {
	StartCoroutine(ApplyDamage());
}

public virtual IEnumerator ApplyDamage(){
	
	if(ready)
	{	
	ready=false;
	
	yield return new WaitForSeconds(0.3f);
	
	animation.Play("idle");
	
	gp.StartCoroutine(gp.SpawnEffect(28,transform));
	
	if(collider)
	collider.enabled=false;

	// Rolls 0–39 and 71–99 spawn a drop; 40–70 spawn nothing.
	int roll=Random.Range(0,100);
	// Integer Random.Range excludes the maximum, so the ids are 1–2 or 4–5. With leve 12, second
	// rolls from 13 to 69 pick 1–2, so a higher leve makes 4–5 likelier.
	if(roll<40)
	if(Random.Range(0,70)>LevelStatus.leve)
	PickPool.StartCoroutine(PickPool.SpawnPickup(Random.Range(1,3),
	transform));
	else
	PickPool.StartCoroutine(PickPool.SpawnPickup(Random.Range(4,6),
	transform));
	
// The top band gives id 4, or ids 6–8 when the 0–69 roll does not exceed leve.
if(roll>70)
	if(Random.Range(0,70)>LevelStatus.leve)
	PickPool.StartCoroutine(PickPool.SpawnPickup(4,
	transform));
	else
	PickPool.StartCoroutine(PickPool.SpawnPickup(Random.Range(6,9),
	transform));
	
	transform.tag=null;
	
	yield return new WaitForSeconds(5);
		ready=true;
	Destroy(gameObject);
	}
	}
	public virtual void Main () {}
}

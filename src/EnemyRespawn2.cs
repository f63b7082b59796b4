/*
 * Spawns one randomly chosen prefab with a random yaw when a player without an attached rigidbody
 * enters this trigger, and destroys it when the last such player leaves. A count of players
 * inside, the wasOutside flag and the Cooldown coroutine together decide when a respawn can
 * happen, and reloadtime is in seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


[Serializable]
public class EnemyRespawn2 : MonoBehaviour {
	public int reloadtime = 300;
	public string gizmoName;
	public GameObject[] ObjectPrefab;
	private Transform player;
	private GameObject currentEnemy;
	private bool wasOutside = true;
	private bool ready = true;
	private int playersInside;
	public virtual void OnTriggerEnter(Collider other) {
		int i = UnityEngine.Random.Range(0, ObjectPrefab.Length);
		if (other.tag == "Player" && !(bool)other.attachedRigidbody) {
			playersInside++;
			// wasOutside turns true on any player exit, so a new entry can spawn again while
			// others are still inside, provided the enemy is gone and the cooldown is over.
			if (!(bool)currentEnemy && wasOutside && ready) {
				currentEnemy = (GameObject)UnityEngine.Object.Instantiate(ObjectPrefab[i], transform.position, transform.rotation);
				currentEnemy.transform.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f);
				StartCoroutine_Auto(Cooldown());
			}
			wasOutside = false;
		}
	}
	public virtual void OnTriggerExit(Collider other) {
		if (other.tag == "Player" && !(bool)other.attachedRigidbody) {
			playersInside--;
			// The enemy is removed only when the last player leaves. This also clears the
			// cooldown, stopping it, so the next entry spawns at once and starts a full one.
			if ((bool)currentEnemy && !wasOutside && playersInside == 0) {
				UnityEngine.Object.Destroy(currentEnemy);
				StopAllCoroutines();
				ready = true;
			}
			wasOutside = true;
		}
	}
	public virtual IEnumerator Cooldown() {
		ready = false;
		yield return new UnityEngine.WaitForSeconds(reloadtime);
		ready = true;
	}
	public virtual void OnDrawGizmos() {
		Gizmos.color = new Color(1f, 1f, 1f, 0.5f);
		Gizmos.DrawIcon(transform.position, gizmoName + ".psd");
	}
}

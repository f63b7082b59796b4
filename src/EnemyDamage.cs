/*
 * Gives a networked enemy its level-scaled stats, takes hits and drives its death on every peer.
 * Awake rolls the level from LevelStatus.leve and the enemy type, then derives damage, hit points
 * and experience and asks the effect pool for a health bar. ApplyDamage handles a hit on the
 * calling peer. It broadcasts the new hit points through setHPE and, on a killing hit, one random
 * roll through Die, before del destroys the object across the network. Die, BloodE and setHPE are
 * RPCs, so their effects run on each peer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


[Serializable]
public class EnemyDamage : MonoBehaviour {
	public EnemyType enemyType = EnemyType.Xiaobing;
	public int monsterType;
	public int playerID = 10;
	public int MonsterLevel = 1;
	public int damage = 1;
	public int hitPoints = 10;
	public bool canAtk;
	private int getExp;
	public Transform deadModelPrefab;
	public Transform PaModelPrefab;
	private bool dead;
	private GameObject[] targets;
	private Transform targetp;
	private hitsss hitsn;
	private EffectGamepool gamePool;
	private EffectFontpool FontPool;
	private EffectXuetiaopool xuetiaoPool;
	private int MaxHP;
	private Vector3 relativePlayerPosition = new Vector3(0f, 0f, 0f);
	public int pnumber;
	private float shengao;
	public int defense;
	public int tempdefense;
	public AudioClip defSound;
	private int Selid;
	private string MonsterAtt;
	public EZxuetiao EZxt;
	private float hitm;
	public classHP hpObj;
	public virtual void Awake() {
		// levelBonus is the level offset above the stage and statScale the stat multiplier. Both stay 0 and 1
		// for any type not listed.
		int levelBonus = 0;
		int statScale = 1;
		switch (enemyType) {
		case EnemyType.Xiaobing:
			levelBonus = 0;
			statScale = 1;
			break;
		case EnemyType.Pet:
			levelBonus = 0;
			statScale = 1;
			break;
		case EnemyType.Boss:
			if (LevelStatus.leve < 10) {
				levelBonus = 3;
				statScale = 4;
			} else {
				levelBonus = 4;
				statScale = 5;
			}
			break;
		case EnemyType.BigBoss:
			if (LevelStatus.leve < 10) {
				levelBonus = 5;
				statScale = 5;
			} else {
				levelBonus = 9;
				statScale = 9;
			}
			break;
		}
		Selid = PlayerPrefs.GetInt("SelectP");
		int expBonus = PlayerPrefs.GetInt(Selid + "beidong" + 2, 0);
		// Integer Random.Range excludes its top value, so up to stage 10 the level drops by 0 to 2
		// (floored at 1). Up to stage 40 it rises by 0 to 2, and beyond that by 3 to 6.
		if (LevelStatus.leve <= 10) {
			MonsterLevel = LevelStatus.leve + levelBonus - UnityEngine.Random.Range(0, 3);
			if (MonsterLevel < 1) {
				MonsterLevel = 1;
			}
		} else if (LevelStatus.leve > 10 && LevelStatus.leve <= 40) {
			MonsterLevel = LevelStatus.leve + levelBonus + UnityEngine.Random.Range(0, 3);
		} else {
			MonsterLevel = LevelStatus.leve + levelBonus + UnityEngine.Random.Range(3, 7);
		}
		// Worked example, a Boss on stage 5 (levelBonus 3, statScale 4) rolling level 8: damage 1 + 32 + 64 +
		// (0..3)*3 = 97..106, hitPoints 10*4*8*5 = 1600, getExp 4*12*8 = 384 before the saved
		// bonus of 3% per point.
		damage = damage + statScale * MonsterLevel + 8 * MonsterLevel + UnityEngine.Random.Range(0, statScale) * 3;
		hitPoints = hitPoints * statScale * MonsterLevel * 5;
		getExp = (int)(statScale * 12f * MonsterLevel * (1f + expBonus * 0.03f));
		// MaxHP keeps the full value for the health bar, while hitPoints is what hits reduce.
		MaxHP = hitPoints;
		// Pads monsterType to two digits before statScale, so type 3 with statScale 1 gives "031".
		if (monsterType < 10) {
			MonsterAtt = "0" + monsterType.ToString() + statScale.ToString();
		} else {
			MonsterAtt = monsterType.ToString() + statScale.ToString();
		}
		tempdefense = defense;
		// The cast result is used directly, so this throws if the object has no
		// CharacterController.
		shengao = ((CharacterController)GetComponent(typeof(CharacterController))).height * transform.localScale.y;
		gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		FontPool = UnityEngine.Object.FindObjectOfType(typeof(EffectFontpool)) as EffectFontpool;
		xuetiaoPool = (EffectXuetiaopool)UnityEngine.Object.FindObjectOfType(typeof(EffectXuetiaopool));
		if (enemyType == EnemyType.Xiaobing || enemyType == EnemyType.Pet) {
			xuetiaoPool.StartCoroutine_Auto(xuetiaoPool.SpawnEffect(0, transform, hitPoints, MaxHP, shengao, MonsterLevel, this));
		} else {
			xuetiaoPool.StartCoroutine_Auto(xuetiaoPool.SpawnEffect(2, transform, hitPoints, MaxHP, shengao, MonsterLevel, this));
		}
		if (EZxt != null) {
			// The bar stays hidden until the first setHPE call shows it.
			EZxt.gameObject.SetActiveRecursively(false);
		}
	}
	public virtual IEnumerator Start() {
		// Overwrites any Inspector value with this instance's ID.
		playerID = GetInstanceID();
		hitsn = (hitsss)UnityEngine.Object.FindObjectOfType(typeof(hitsss));
		if (enemyType == EnemyType.Pet) {
			// A pet dies on its own after 30 seconds unless it was already killed, taking the same
			// Die and del path as a killing hit.
			yield return new UnityEngine.WaitForSeconds(30f);
			if (!dead) {
				int roll = UnityEngine.Random.Range(0, 100);
				networkView.RPC("Die", RPCMode.All, new object[]
				{
					roll
				});
				del();
				dead = true;
			}
		}
	}
	public virtual void setMaxHP(int i) {
		MaxHP = i;
	}
	/// <summary>
	/// info holds the attacker's player ID, the raw damage and a stun count in 0.05 s steps, so a
	/// count of 10 becomes 0.5 s for ApplyD.
	/// </summary>
	public virtual void ApplyDamage(int[] info) {
		pnumber = info[0];
		int rawDamage = info[1];
		float stunTime = info[2] * 0.05f;
		targets = GameObject.FindGameObjectsWithTag("Player");
		int i = 0;
		int count = targets.Length;
		// Finds the attacker among Player-tagged objects by its PrivateStatus or PrivateStatusPet
		// ID. The last match wins, and with no match targetp keeps the transform from an earlier
		// hit.
		while (i < count) {
			PrivateStatus privateStatus = (PrivateStatus)targets[i].GetComponent(typeof(PrivateStatus));
			if (privateStatus != null) {
				if (pnumber == privateStatus.playerID) {
					targetp = targets[i].transform;
				}
			}
			PrivateStatusPet privateStatusPet = (PrivateStatusPet)targets[i].GetComponent(typeof(PrivateStatusPet));
			if (privateStatusPet != null) {
				if (pnumber == privateStatusPet.playerID) {
					targetp = targets[i].transform;
				}
			}
			i++;
		}
		// Hits within 0.3 s of the last surviving hit are dropped whole, with no damage, no RPCs
		// and no stun.
		if (hitm + 0.3f < Time.time) {
			if (hitsn != null) {
				hitsn.hitt = Time.time;
				hitsn.hitn++;
				hitsn.beng = true;
				hitsn.cx = 0;
				hitsn.cy = 0;
				if (hitsn.hitn == 1) {
					hitsn.obj = transform;
				}
			}
			if ((bool)targetp) {
				relativePlayerPosition = transform.InverseTransformPoint(targetp.transform.position);
			}
			// A negative local z puts the attacker behind, and defense then falls to a tenth, so
			// 50 becomes 5 until it is restored below.
			if (relativePlayerPosition.z < 0) {
				defense = (int)(defense * 0.1f);
			}
			// With raw damage 200 and defense 50 this deals 100, and a defense of 100 deals
			// nothing.
			int dealt = (int)((float)rawDamage * (100 - defense) * 0.01f);
			hitPoints -= dealt;
			// The RPC is sent to all peers, including this one, so every copy and health bar share
			// the value.
			networkView.RPC("setHPE", RPCMode.All, new object[]
			{
				hitPoints,
				pnumber
			});
			SendMessage("ApplyD", stunTime);
			canAtk = true;
			// This test uses the possibly reduced defense, so a hit from behind on a high-defense
			// enemy still bleeds.
			if (defense < 80) {
				networkView.RPC("BloodE", RPCMode.All, new object[0]);
			} else if ((bool)audio && (bool)defSound && !audio.isPlaying) {
				audio.PlayOneShot(defSound);
			}
			FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(1, transform, dealt.ToString()));
			// dead keeps a later call from granting experience and running the death a second
			// time.
			if (!dead && hitPoints <= 0) {
				if ((bool)targetp) {
					targetp.SendMessage("AddExp", getExp, SendMessageOptions.DontRequireReceiver);
					targetp.SendMessage("kills", MonsterAtt, SendMessageOptions.DontRequireReceiver);
				}
				int roll = UnityEngine.Random.Range(0, 100);
				networkView.RPC("Die", RPCMode.All, new object[]
				{
					roll
				});
				del();
				dead = true;
			} else {
				// Defense is restored and the throttle time is set only when the enemy survives.
				defense = tempdefense;
				hitm = Time.time;
			}
		}
	}
	[RPC]
	public virtual void Die(int rtt) {
		gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(17, transform));
		// rtt is rolled once by the sender and passed to every peer, so all peers take the same
		// branch, and each peer makes its own model here. For types 1 and 2, a roll of 40 to 70
		// falls through to the corpse.
		if ((monsterType == 1 || monsterType == 2) && rtt > 70) {
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(33, transform));
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(15, transform));
		} else if ((monsterType == 1 || monsterType == 2) && rtt < 40) {
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(33, transform));
			Transform paModel = (Transform)UnityEngine.Object.Instantiate(PaModelPrefab, this.transform.position, this.transform.rotation);
			CopyTransformsRecurse(this.transform, paModel);
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(15, this.transform));
		} else if ((monsterType == 3 || monsterType == 4) && rtt > 60) {
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(37, transform));
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(15, transform));
		} else {
			Transform corpse = (Transform)UnityEngine.Object.Instantiate(deadModelPrefab, this.transform.position, this.transform.rotation);
			CopyTransformsRecurse(this.transform, corpse);
			Rigidbody rigidbody = corpse.rigidbody;
			// relativePlayerPosition is this peer's own value and is set only in ApplyDamage, so
			// while it is still zero the corpse is pushed forward.
			if (relativePlayerPosition.z > 0) {
				if (rigidbody != null) {
					rigidbody.AddForce(-this.transform.forward * 12f + this.transform.up * 6f, ForceMode.Impulse);
				}
			} else if (rigidbody != null) {
				rigidbody.AddForce(this.transform.forward * 12f + this.transform.up * 6f, ForceMode.Impulse);
			}
		}
		if (EZxt != null) {
			EZxt.shanchu();
		}
	}
	public virtual void del() {
		// Buffered RPCs for this view are removed first so that players who join later don't
		// replay them, and the destroy then reaches every peer.
		UnityEngine.Network.RemoveRPCs(((NetworkView)GetComponent(typeof(NetworkView))).viewID);
		UnityEngine.Network.Destroy(((NetworkView)GetComponent(typeof(NetworkView))).viewID);
	}
	/// <summary>
	/// Matches the copy's children to the source by name, recursively. Only the child that Find
	/// returns is used, and copy children with no match keep their pose.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst) {
		dst.position = src.position;
		dst.rotation = src.rotation;
		dst.localScale = src.localScale;
		foreach (Transform child in dst) {
			Transform srcChild = src.Find(child.name);
			if ((bool)srcChild) {
				CopyTransformsRecurse(srcChild, child);
			}
		}
		// Each source renderer's material is applied to every copy renderer in turn, so all of
		// them end with the last source material. With sources A then B, every copy renderer gets
		// B.
		Component[] srcRenderers = src.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		int i = 0;
		int srcCount = srcRenderers.Length;
		while (i < srcCount) {
			Component[] dstRenderers = dst.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			int j = 0;
			int dstCount = dstRenderers.Length;
			while (j < dstCount) {
				dstRenderers[j].renderer.material = srcRenderers[i].renderer.material;
				j++;
			}
			i++;
		}
	}
	[RPC]
	public virtual void BloodE() {
		// Each peer rolls separately, so the extra effects can differ between peers: the second
		// shows for 69 of the 100 values and the third for 19.
		gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(12, transform));
		if (UnityEngine.Random.Range(0, 100) > 30) {
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(7, transform));
		}
		if (UnityEngine.Random.Range(0, 100) > 80) {
			gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(17, transform));
		}
	}
	[RPC]
	public virtual void setHPE(int newHP, int newnum) {
		// The first update shows the bar that Awake hid.
		if (EZxt != null && !EZxt.active) {
			EZxt.gameObject.SetActiveRecursively(true);
		}
		hitPoints = newHP;
		pnumber = newnum;
		hpObj.mi = hitPoints;
		hpObj.ma = MaxHP;
		hpObj.gao = shengao;
		hpObj.lv = MonsterLevel;
		if (enemyType == EnemyType.Xiaobing || enemyType == EnemyType.Pet) {
			if (EZxt != null) {
				EZxt.StartCoroutine_Auto(EZxt.setx(hpObj));
			}
		} else if (EZxt != null) {
			EZxt.StartCoroutine_Auto(EZxt.setx(hpObj));
		}
	}
}

/*
 * Ground pickups that players collect by touching them: health, money, potions, blood stones and
 * town-portal scrolls are credited at once, while an equit pickup opens a loot panel instead.
 * Awake caches scene singletons and keeps the inspector amount in tempamount, and OnEnable
 * rescales amount from it each time the pooled object is reused. OnTriggerEnter credits the owning
 * local player through ApplyPickup, shows text and effects, then returns the object to
 * PickupGamepool. For equit, Equit rolls contents through Loot, and the coroutine TestDistance
 * keeps the panel open while the player stays near. The shared flags are LootableObject.cantGet
 * and the static lootWindowOpen.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Boundarys {
	public Vector2 min;
	public Vector2 max;
	public Boundarys() {
		min = Vector2.zero;
		max = Vector2.zero;
	}
}

[Serializable]
public class Pickup : MonoBehaviour {
	public PickupType pickupType = PickupType.Health;
	public int amount = 1;
	public AudioClip sound;
	public int xx;
	private EffectGamepool gp;
	private EffectFontpool FontPool;
	private PickupGamepool PickPool;
	private PotionManage Potion;
	public virtual void Awake() {
		PickPool = (PickupGamepool)FindObjectOfType(typeof(PickupGamepool));
		Potion = (PotionManage)FindObjectOfType(typeof(PotionManage));
		gp = (EffectGamepool)FindObjectOfType(typeof(EffectGamepool));
		FontPool = (EffectFontpool)FindObjectOfType(typeof(EffectFontpool));
		// tempamount holds the base amount so OnEnable can recompute from it rather than
		// compounding on an earlier scaled value.
		tempamount = amount;
		int hero = PlayerPrefs.GetInt("SelectP");
		// For a selected hero of 2 the key is "2beidong3", and a missing key gives stp 0.
		string key = hero + "beidong" + 3;
		stp = PlayerPrefs.GetInt(key, 0);
	}
	
	private int stp;

	private int tempamount;
	private LootTable lootTable;
	[NonSerialized]
	public static bool cantGet = false;
	private SelectInventory si;
	public bool can;
	private UIControlLoader UICont;
	public UIPanelManager UIPM;
	[NonSerialized]
	public static bool lootWindowOpen = false;
	private bool only;
	private bool clicked = false;
	public InventoryItem[] contentArray;
	private GameObject mc;
	private Transform playerTransform;
	private Transform thisTransform;
	private Pickup thisLootableItem;
	public string PanaelName;
	public GameObject mmobj;
	public virtual void Start() {
		if (Application.loadedLevel == 29) HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
		mmobj = GameObject.Find(PanaelName);
		if (mmobj != null) UIPM = (UIPanelManager)mmobj.GetComponent(typeof(UIPanelManager));
		thisTransform = transform;
		only = true;
		thisLootableItem = this;
		clicked = false;
		UICont = (UIControlLoader)FindObjectOfType(typeof(UIControlLoader));
		LootableObject.cantGet = false;
		si = (SelectInventory)FindObjectOfType(typeof(SelectInventory));
	}
	
	public int num;
	public bool help;
	public helpscreencontrol HSC;
	public bool JoyBool;
	public float distanceToPlayer;
	public GameObject[] players;
	public GameObject useplayer;
	public virtual void OnEnable() {
		amount = tempamount; clicked = false;
		// With leve 3 and a base of 1: 3*30 + 1*3*2 = 96.
		if (pickupType == PickupType.Health) amount = LevelStatus.leve * 30 + amount * LevelStatus.leve * 2;
		// The integer Range returns 0 to leve+2. With leve 2, base 1 and stp 4, a roll of 3 gives
		// (3 + 2) * 1.2 = 6.
		if (pickupType == PickupType.Money) amount = (int)((UnityEngine.Random.Range(0, LevelStatus.leve + 3) + amount * LevelStatus.leve) * (1 + stp * 0.05f));
		if (sound) AudioSource.PlayClipAtPoint(sound, transform.position, 1);
	}
	
	public virtual void OnDisable() {
		// Closes any loot panel this object opened when it is pooled away.
		guanbi();
	}
	
	/// <summary>
	/// The base version returns true for every type. equit hands amount to Equit as a loot id
	/// instead of crediting a value.
	/// </summary>
	public virtual bool ApplyPickup(PrivateStatus playerStatus) {
		switch (pickupType) {
			case PickupType.Health:
				playerStatus.AddHealth(amount);
				break;
			case PickupType.Money:
				playerStatus.AddMoney(amount);
				break;
			case PickupType.MinorHealthPotion:
				Potion.AddMHPotion(amount);
				break;
			case PickupType.HealthPotion:
				Potion.AddHPotion(amount);
				break;
			case PickupType.RagePotion:
				Potion.AddRPotion(amount);
				break;
			case PickupType.BloodStone:
				playerStatus.AddBloodStone(amount);
				break;
			case PickupType.TransferRoll:
				Potion.AddTRoll(amount);
				break;
			case PickupType.equit:
				Equit(amount);
				break;
		}
		return true;
	}
	
	public virtual void OnTriggerEnter(Collider col) {
		PrivateStatus status = (PrivateStatus)col.GetComponent(typeof(PrivateStatus));
		// Only the player object owned on this client collects, so remote copies never credit
		// twice.
		if (status == null || !col.networkView.isMine) return;
		mmobj = GameObject.Find(PanaelName);
		if (mmobj != null) UIPM = (UIPanelManager)mmobj.GetComponent(typeof(UIPanelManager));
		if (!ApplyPickup(status)) return;
		int effect = 26;
		if (pickupType == PickupType.Health) {
			FontPool.StartCoroutine(FontPool.SpawnEffect(2, transform, "+" + amount.ToString() + "Health"));
			effect = 26;
		}
		if (pickupType == PickupType.Money) effect = 29;
		if (pickupType == PickupType.MinorHealthPotion) {
			FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "+" + amount.ToString() + "Minor Health Potion"));
			effect = 29;
		}
		if (pickupType == PickupType.HealthPotion) {
			FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "+" + amount.ToString() + "Health Potion"));
			effect = 29;
		}
		if (pickupType == PickupType.RagePotion) {
			FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "+" + amount.ToString() + "Rage Potion"));
			effect = 29;
		}
		// Money and BloodStone show no floating text, only the effect.
		if (pickupType == PickupType.BloodStone) effect = 29;
		else if (pickupType == PickupType.TransferRoll) {
			FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "+" + amount.ToString() + "Scroll of Town Portal"));
			effect = 29;
		}
		if (sound) AudioSource.PlayClipAtPoint(sound, transform.position, 1);
		if (gp == null) gp = (EffectGamepool)FindObjectOfType(typeof(EffectGamepool));
		// An equit pickup stays in the world so its loot panel can be used; every other type is
		// spawned as an effect and returned to the pool.
		if (pickupType != PickupType.equit) {
			gp.StartCoroutine(gp.SpawnEffect(effect, transform));
			PickPool.UnspawnPickup(xx, gameObject);
		}
	}
	
	public virtual void Equit(int id) {
		// While any loot panel is open, cantGet blocks other equit pickups until guanbi or
		// TestDistance clears it.
		if (!LootableObject.cantGet) {
			lootTable = (LootTable)FindObjectOfType(typeof(LootTable));
			if (!lootTable) Debug.Log("InventoryLootableItem.Start(): No link to LootTable");
			else {
				Loot(id);
				// can is already set by the time Loot returns. StartCoroutine runs TestDistance up
				// to its first yield, so a player within 5 units makes can true.
				if (can) {
					if (si == null) si = (SelectInventory)FindObjectOfType(typeof(SelectInventory));
					si.PU = this; si.lootpick = null;
					UICont.LTabel = this;
					UIPM.BringIn(0, UIPanelManager.MENU_DIRECTION.Forwards);
					if (HSC != null && help == false) {
						help = true;
						print(gameObject);
						HSC.StartCoroutine(HSC.help(num, JoyBool));
					}
					SendMessage("GetInv", SendMessageOptions.DontRequireReceiver);
					// Set last, after the panel and inventory are wired to this pickup.
					LootableObject.cantGet = true;
				}
			}
		}
		if (sound) AudioSource.PlayClipAtPoint(sound, transform.position, 1);
	}
	
	public virtual void Des() {
		if (PickPool == null) PickPool = (PickupGamepool)FindObjectOfType(typeof(PickupGamepool));
		// The object is handed back to the pool along with xx.
		PickPool.UnspawnPickup(xx, gameObject);
	}
	
	public virtual void guanbi() {
		// Only the pickup whose panel is open acts, so disabling other pickups leaves the panel
		// alone.
		if (can) {
			lootWindowOpen = false;
			UIPM.MoveBack();
			can = false;
			only = true;
			LootableObject.cantGet = false;
			lootWindowOpen = false;
		}
	}
	
	public virtual void Loot(int id) {
		// Contents are rolled once per spawn: clicked is cleared in Start and OnEnable.
		if (!clicked) {
			clicked = true;
			if (Application.loadedLevel != 29) {
				switch (id) {
					case 580:
					case 581:
					case 582:
					case 583:
					case 584:
					case 585:
					case 586:
					case 587:
					case 588:
						// Ids 580 to 588 use a separate content table.
						contentArray = lootTable.NewPickContentShuiJing(id);
						break;
					default:
						contentArray = lootTable.NewPickContent(id);
						break;
				}
			}
			else contentArray = lootTable.NewPickContentHelp(id);
		}
		// Contents go to MoveControl once until the panel closes (guanbi or TestDistance) and
		// resets only. If MoveControl is absent, the next Loot tries again.
		if (only) {
			mc = GameObject.Find("MoveControl");
			if (mc != null) {
				mc.SendMessage("GetPick", contentArray, SendMessageOptions.DontRequireReceiver);
				only = false;
			}
		}
		LootableObject.lootWindowOpen = false;
		// The static flag keeps TestDistance looping, while LootableObject's flag is cleared.
		lootWindowOpen = true;
		StartCoroutine(TestDistance());
	}
	
	public virtual void UpdateContentArray(InventoryItem[] newContentArray) {
		contentArray = newContentArray;
	}
	
	public virtual void LootWindowClosed() {
		lootWindowOpen = false;
	}
	
	public virtual IEnumerator TestDistance() {
		players = GameObject.FindGameObjectsWithTag("Player");
		int i = 0;
		GameObject[] found = players;
		int count = found.Length;
		while (i < count) {
			// If several players are local, the last one found is used.
			if (found[i].networkView.isMine) playerTransform = found[i].transform;
			i++;
		}
		if (playerTransform != null) {
			// Polled once a second. Inside 5 units the panel counts as usable, and leaving after
			// that closes it and resets only and cantGet. Leaving before can was ever set does
			// nothing.
			while (lootWindowOpen == true) {
				distanceToPlayer = Vector3.Distance(playerTransform.position, thisTransform.position);
				if (distanceToPlayer <= 5f) can = true;
				else {
					if (can) {
						Debug.Log("Player has left the building!");
						lootWindowOpen = false;
						can = false;
						only = true;
						UIPM.MoveBack();
						LootableObject.cantGet = false;
					}
				}
				yield return new WaitForSeconds(1);
			}
		}
		// If no local player is found the coroutine ends at once and can stays false.
		yield break;
	}
	
}

/*
 * Turns the four equipped inventory slots into stat bonuses and visible models on the character.
 * ApplyEquip reads one slot and derives bonuses from the item's level, quality and amount,
 * according to its slot type and weapon kind. It swaps the matching model through the Show
 * methods, pushes a seven-value bonus array to sibling components and updates the totals on
 * PrivateStatus. BattleWeapons moves the weapon models between hand and back anchors; Update calls
 * it when PrivateStatus.battlemod flips, and ApplyEquip calls it after every equip change. Start's
 * equip pass relies on Status and InvMake, which Awake sets.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectWeapon : MonoBehaviour
{
	/// <summary>
	/// Current weapon kind code: 0 with no weapon, and 1 to 4 for jiandun, shuangdao, dajian and
	/// hammer as set in ApplyEquip. It picks the trail style and the back anchor for the left-hand
	/// model.
	/// </summary>
	public int weaponType;

	private int menType;

	/// <summary>
	/// Weapon1 sits in the right hand or on the main back anchor, and Weapon2 in the left hand or
	/// on a secondary back anchor. Each weapon change destroys both and replaces them.
	/// </summary>
	private GameObject Weapon1;

	private GameObject Weapon2;

	private GameObject Armor1;

	private GameObject Armor2;

	private GameObject Wrist1;

	private GameObject Wrist2;

	private GameObject Helmet;

	public Transform LeftWeapon;

	public Transform RightWeapon;

	public Transform BackWeapon;

	public Transform Backdao;

	public Transform Backdun;

	public Transform LeftJianjia;

	public Transform RightJianjia;

	public Transform LeftWrist;

	public Transform RightWrist;

	public Transform Head;

	public GameObject Hair;

	/// <summary>
	/// BattleWeapons toggles these trail objects' active state, while ShowTrail sets their
	/// renderers, positions and widths.
	/// </summary>
	public GameObject leftTrail;

	public GameObject rightTrail;

	private bool getUserInput;

	private PrivateStatus Status;

	/// <summary>
	/// An empty slot is cleared by its index: 0 helmet, 1 wrist, 2 weapon, 3 chest. A filled slot
	/// is handled by its own slotType, whatever index holds it.
	/// </summary>
	public InventoryItem[] equipped;

	private GameObject InvenObjectH;

	private Inventorymaker InvMake;

	public int Adddamage;

	public int Adddefense;

	/// <summary>
	/// Per-slot defense parts (weapon, chest, wrist, helmet) are summed into Adddefense, so one
	/// slot can change without recounting the others.
	/// </summary>
	private int Adddefense1;

	private int Adddefense2;

	private int Adddefense3;

	private int Adddefense4;

	public int Rhpt;

	public int Addstime;

	public int Addfury;

	public int Addmaxhp;

	public int Staminaps;

	/// <summary>
	/// False until Start finishes, so the first equip pass uses the equipped array as set on this
	/// component instead of copying it from MoveControl.
	/// </summary>
	private bool can;

	private bool onBack;

	public SelectWeapon()
	{
		getUserInput = true;
		// Starting true means the first frame with battlemod set moves the weapons into the hands.
		onBack = true;
	}

	public virtual void Awake()
	{
		// Update and ApplyEquip both read Status, so a PrivateStatus must sit on the same
		// GameObject.
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		menType = Status.SelectID;
		InvMake = (Inventorymaker)FindObjectOfType(typeof(Inventorymaker));
	}

	public virtual void Start()
	{
		// Each call re-sums and re-sends the bonuses, so the totals are complete only after the
		// fourth slot.
		for (int i = 0; i < 4; i++)
		{
			ApplyEquip(i);
		}
		can = true;
	}

	public virtual void Update()
	{
		// `onBack` records whether the weapons are currently on the back. BattleWeapons runs only when
		// battle mode changes, not every frame.
		if (Status.battlemod && onBack == true)
		{
			// ApplyEquip also calls BattleWeapons directly without touching onBack, so a gear
			// change mid-battle puts the new models in the hands while this flag stays in step.
			BattleWeapons(true);
			onBack = false;
		}
		if (!Status.battlemod && onBack == false)
		{
			BattleWeapons(false);
			onBack = true;
		}
	}

	public virtual void ApplyEquip(int i)
	{
		InvenObjectH = GameObject.Find("MoveControl");
		// Unity object truthiness: when MoveControl is absent, the last equipped array is kept.
		if (InvenObjectH && can)
		{
			equipped = ((SelectInventory)InvenObjectH.GetComponent(typeof(SelectInventory))).equipped;
		}
		InventoryItem item = equipped[i];
		if (item != null)
		{
			if (item.slotType == SlotType.Hand)
			{
				// A hand item of any other kind keeps the previous bonuses and weaponType, but its
				// model is still shown.
				WeaponType kind = item.weaponType;
				if (kind == WeaponType.jiandun)
				{
					// Level 10, amount 3, quality 2 gives 50 + 15 + 10 = 75 damage, and the shield
					// adds 3 defense. The cast truncates any fraction.
					Adddamage = (int)(item.itemLevel * 5 + item.itemAmmont * 5 + item.itemQuality * item.itemLevel * 0.5f);
					Adddefense1 = item.itemAmmont;
					Rhpt = 0;
					Addstime = 0;
					this.weaponType = 1;
				}
				else if (kind == WeaponType.shuangdao)
				{
					Adddamage = (int)(item.itemLevel * 6 + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = item.itemAmmont + item.itemQuality;
					Addstime = 0;
					this.weaponType = 2;
				}
				else if (kind == WeaponType.dajian)
				{
					Adddamage = (int)(item.itemLevel * 7 + item.itemAmmont + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					Addstime = 0;
					this.weaponType = 3;
				}
				else if (kind == WeaponType.hammer)
				{
					Adddamage = (int)(item.itemLevel * 7 + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					// Amount 3 and quality 3 give 3 + 1.5 = 4.5, truncated to 4.
					Addstime = (int)(item.itemAmmont + item.itemQuality * 0.5f);
					this.weaponType = 4;
				}
				// ShowWeapons only swaps models; the BattleWeapons call at the end of this method
				// places them on hand or back anchors.
				ShowWeapons(item.itemID);
			}
			if (item.slotType == SlotType.Chest)
			{
				// Level 10 and quality 2 give 4 + 2 = 6 defense; the item amount becomes extra max
				// HP.
				Adddefense2 = (int)(item.itemLevel * 0.4f + item.itemQuality);
				Addmaxhp = item.itemAmmont;
				ShowArmor(item.itemID);
			}
			if (item.slotType == SlotType.Wrist)
			{
				// Level 10 and quality 2 give 2 + 1.2, truncated to 3 defense.
				Adddefense3 = (int)(item.itemLevel * 0.2f + item.itemQuality * 0.6f);
				Staminaps = item.itemAmmont;
				ShowWrist(item.itemID);
			}
			if (item.slotType == SlotType.Helmet)
			{
				// Level 10 and quality 2 give 3 + 1.6, truncated to 4 defense.
				Adddefense4 = (int)(item.itemLevel * 0.3f + item.itemQuality * 0.8f);
				Addfury = item.itemAmmont;
				ShowHelmet(item.itemID);
			}
		}
		else
		{
			// An empty slot zeroes that slot's bonuses and removes its models.
			if (i == 2)
			{
				weaponType = 0;
				Adddamage = 0;
				Adddefense1 = 0;
				Rhpt = 0;
				Addstime = 0;
				ShowWeapons(0);
			}
			if (i == 3)
			{
				Adddefense2 = 0;
				Addmaxhp = 0;
				ShowArmor(0);
			}
			if (i == 1)
			{
				Adddefense3 = 0;
				Staminaps = 0;
				ShowWrist(0);
			}
			if (i == 0)
			{
				Adddefense4 = 0;
				Addfury = 0;
				ShowHelmet(0);
			}
		}
		Adddefense = Adddefense1 + Adddefense2 + Adddefense3 + Adddefense4;
		// Receivers of updateStatus get the values by position in this order, so the order must
		// stay fixed.
		int[] value = new int[7]
		{
			Adddamage,
			Adddefense,
			Rhpt,
			Addstime,
			Addfury,
			Addmaxhp,
			Staminaps
		};
		// SendMessage reaches every component on this GameObject with an updateStatus method. With
		// the default options it logs an error if none exists.
		SendMessage("updateStatus", value);
		ShowTrail(weaponType);
		// This call must come after ShowWeapons so that freshly made models get parented. It also
		// re-applies the trails' active state.
		BattleWeapons(Status.battlemod);
		// Totals are rebuilt from the base values, so repeated calls do not stack bonuses.
		Status.Alldamage = Status.Basedamage + Adddamage;
		Status.Alldefense = Status.defense + Adddefense;
	}

	public virtual void BattleWeapons(bool battlemod)
	{
		if (battlemod)
		{
			// The trail objects are active only in battle; ShowTrail decides which renderers
			// actually draw.
			leftTrail.active = true;
			rightTrail.active = true;
			Hand();
		}
		if (!battlemod)
		{
			leftTrail.active = false;
			rightTrail.active = false;
			Back(weaponType);
		}
	}

	/// <summary>
	/// m is an item id, and 0 removes both weapon models.
	/// </summary>
	public virtual void ShowWeapons(int m)
	{
		if (m == 0)
		{
			if (Weapon1 != null)
			{
				Destroy(Weapon1);
			}
			Weapon1 = null;
			if (Weapon2 != null)
			{
				Destroy(Weapon2);
			}
			Weapon2 = null;
			return;
		}
		InventoryItem item = null;
		// MakeItem builds an item from the id, and its itemmodle1 and itemmodle2 become the
		// displayed models. Both must exist, because each is activated below.
		item = InvMake.MakeItem(m, item);
		if (Weapon1 != null)
		{
			Destroy(Weapon1);
		}
		Weapon1 = item.itemmodle1;
		// The model is not positioned here; Hand or Back does that.
		Weapon1.SetActiveRecursively(true);
		if (Weapon2 != null)
		{
			Destroy(Weapon2);
		}
		Weapon2 = item.itemmodle2;
		Weapon2.SetActiveRecursively(true);
	}

	public virtual void ShowArmor(int m)
	{
		if (m == 0)
		{
			if (Armor1 != null)
			{
				Destroy(Armor1);
			}
			Armor1 = null;
			if (Armor2 != null)
			{
				Destroy(Armor2);
			}
			Armor2 = null;
			return;
		}
		InventoryItem item = null;
		item = InvMake.MakeItem(m, item);
		if (Armor1 != null)
		{
			Destroy(Armor1);
		}
		Armor1 = item.itemmodle1;
		Armor1.transform.position = LeftJianjia.transform.position;
		Armor1.transform.rotation = LeftJianjia.transform.rotation;
		Armor1.transform.parent = LeftJianjia.transform;
		// Assigning a parent keeps the world scale, so localScale is reset to 1 to take on the
		// anchor's scale. The same holds for every attachment below.
		Armor1.transform.localScale = new Vector3(1f, 1f, 1f);
		Armor1.SetActiveRecursively(true);
		if (Armor2 != null)
		{
			Destroy(Armor2);
		}
		Armor2 = item.itemmodle2;
		Armor2.transform.position = RightJianjia.transform.position;
		Armor2.transform.rotation = RightJianjia.transform.rotation;
		Armor2.transform.parent = RightJianjia.transform;
		Armor2.transform.localScale = new Vector3(1f, 1f, 1f);
		Armor2.SetActiveRecursively(true);
	}

	public virtual void ShowWrist(int m)
	{
		if (m == 0)
		{
			if (Wrist1 != null)
			{
				Destroy(Wrist1);
			}
			Wrist1 = null;
			if (Wrist2 != null)
			{
				Destroy(Wrist2);
			}
			Wrist2 = null;
			return;
		}
		InventoryItem item = null;
		item = InvMake.MakeItem(m, item);
		if (Wrist1 != null)
		{
			Destroy(Wrist1);
		}
		Wrist1 = item.itemmodle1;
		Wrist1.transform.position = LeftWrist.transform.position;
		Wrist1.transform.rotation = LeftWrist.transform.rotation;
		Wrist1.transform.parent = LeftWrist.transform;
		Wrist1.transform.localScale = new Vector3(1f, 1f, 1f);
		Wrist1.SetActiveRecursively(true);
		if (Wrist2 != null)
		{
			Destroy(Wrist2);
		}
		Wrist2 = item.itemmodle2;
		Wrist2.transform.position = RightWrist.transform.position;
		Wrist2.transform.rotation = RightWrist.transform.rotation;
		Wrist2.transform.parent = RightWrist.transform;
		Wrist2.transform.localScale = new Vector3(1f, 1f, 1f);
		Wrist2.SetActiveRecursively(true);
	}

	public virtual void ShowHelmet(int m)
	{
		if (m == 0)
		{
			if (Helmet != null)
			{
				Destroy(Helmet);
			}
			Helmet = null;
			// Hair is hidden while a helmet is worn and shown again when the helmet slot is
			// emptied.
			Hair.active = true;
			return;
		}
		InventoryItem item = null;
		item = InvMake.MakeItem(m, item);
		if (Helmet != null)
		{
			Destroy(Helmet);
		}
		Helmet = item.itemmodle1;
		Helmet.transform.position = Head.transform.position;
		Helmet.transform.rotation = Head.transform.rotation;
		Helmet.transform.parent = Head.transform;
		Helmet.transform.localScale = new Vector3(1f, 1f, 1f);
		Helmet.SetActiveRecursively(true);
		Hair.active = false;
	}

	public virtual void ShowTrail(int weaponType)
	{
		// Each kind sets trail offsets along local z and the trail widths. Kinds 3 and 4 draw only
		// the right trail and leave the left trail's position and widths as they were. Codes above
		// 4 change nothing.
		if (weaponType == 0)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0f);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
		}
		else if (weaponType == 1)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0f);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0.7f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
		}
		else if (weaponType == 2)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0.7f);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 0.7f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
		}
		else if (weaponType == 3)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 1f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 3f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 1f;
		}
		else if (weaponType == 4)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0f, 0f, 1.1f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
		}
	}

	/// <summary>
	/// Weapon2 goes to the left-hand anchor and Weapon1 to the right; a missing model is skipped.
	/// </summary>
	public virtual void Hand()
	{
		if (Weapon2 != null)
		{
			Weapon2.transform.position = LeftWeapon.transform.position;
			Weapon2.transform.rotation = LeftWeapon.transform.rotation;
			Weapon2.transform.parent = LeftWeapon.transform;
			Weapon2.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (Weapon1 != null)
		{
			Weapon1.transform.position = RightWeapon.transform.position;
			Weapon1.transform.rotation = RightWeapon.transform.rotation;
			Weapon1.transform.parent = RightWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public virtual void Back(int type)
	{
		if (Weapon2 != null)
		{
			// Kind 1 puts the left-hand model on the Backdun anchor, and every other kind puts it
			// on Backdao.
			if (type == 1)
			{
				Weapon2.transform.position = Backdun.transform.position;
				Weapon2.transform.rotation = Backdun.transform.rotation;
				Weapon2.transform.parent = Backdun.transform;
			}
			else
			{
				Weapon2.transform.position = Backdao.transform.position;
				Weapon2.transform.rotation = Backdao.transform.rotation;
				Weapon2.transform.parent = Backdao.transform;
			}
			Weapon2.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (Weapon1 != null)
		{
			Weapon1.transform.position = BackWeapon.transform.position;
			Weapon1.transform.rotation = BackWeapon.transform.rotation;
			Weapon1.transform.parent = BackWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public virtual void Main()
	{
	}
}

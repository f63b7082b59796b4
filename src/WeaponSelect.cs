/*
 * Equips a character from four inventory slots. For each slot it derives stat bonuses from the
 * item's level, quality and amount, swaps in the item's models on body attach points, enables the
 * one attack component that matches the weapon kind, and tunes two trail effects. Start waits
 * briefly, then applies slots 0 to 3. After that, each call reads the live equipped array from the
 * SelectInventory on the "MoveControl" object. Bonuses are cached per slot, so applying any one
 * slot re-sends totals that include all the others. Update keeps the weapon models on the hands or
 * the back to match the follower's battle mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaponSelect : MonoBehaviour
{
	private int menType;
	/// <summary>
	/// 0 when the hand slot is empty, 1 to 4 for each weapon kind; ApplyWeapon, ShowTrail and Back
	/// all branch on it.
	/// </summary>
	private int weaponType;
	private GameObject Weapon1;
	private GameObject Weapon2;
	private GameObject Armor1;
	private GameObject Armor2;
	private GameObject Wrist1;
	private GameObject Wrist2;
	private GameObject Helmet;
	private Attack_Box1 fistAttack;
	private Attack_Jiandun1 swordShieldAttack;
	private Attack_Shuangdao1 dualBladeAttack;
	private Attack_Dajian1 greatswordAttack;
	private Attack_Hammer1 hammerAttack;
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
	public GameObject leftTrail;
	public GameObject rightTrail;
	private bool getUserInput = true;
	private PrivateStatus Status;
	private FollowerAI follower;
	public InventoryItem[] equipped;
	private GameObject InvenObjectH;
	private Inventorymaker InvMake;
	private int Adddamage;
	private int Adddefense;
	/// <summary>
	/// The four Adddefense parts come one from each slot kind (hand, chest, wrist, helmet) and are
	/// summed into Adddefense, so re-applying one slot leaves the other three parts intact.
	/// </summary>
	private int Adddefense1;
	private int Adddefense2;
	private int Adddefense3;
	private int Adddefense4;
	private int Rhpt;
	private int Addstime;
	private int Addfury;
	private int Addmaxhp;
	private int Staminaps;
	/// <summary>
	/// Stays false until Start's first pass ends, so that pass uses the equipped array already on
	/// this component rather than the one on "MoveControl".
	/// </summary>
	private bool can;
	/// <summary>
	/// Starts true so the first frame in battle mode moves the weapons to the hands.
	/// </summary>
	private bool onBack = true;

	/// <summary>
	/// Every GetComponent lookup is on this same object, and Status must be present because
	/// SelectID is read from it right away.
	/// </summary>
	public virtual void Awake()
	{
		fistAttack = (Attack_Box1)GetComponent(typeof(Attack_Box1));
		swordShieldAttack = (Attack_Jiandun1)GetComponent(typeof(Attack_Jiandun1));
		dualBladeAttack = (Attack_Shuangdao1)GetComponent(typeof(Attack_Shuangdao1));
		greatswordAttack = (Attack_Dajian1)GetComponent(typeof(Attack_Dajian1));
		hammerAttack = (Attack_Hammer1)GetComponent(typeof(Attack_Hammer1));
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		menType = Status.SelectID;
		follower = (FollowerAI)GetComponent(typeof(FollowerAI));
		InvMake = (Inventorymaker)FindObjectOfType(typeof(Inventorymaker));
	}

	/// <summary>
	/// The 0.1 second wait runs before the first ApplyEquip pass.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 4; i++)
			ApplyEquip(i);
		can = true;
	}

	public virtual void Update()
	{
		// onBack records whether the weapons were last sent to the back, so each change of battle mode
		// moves them only once instead of every frame.
		if (follower.battlemod && onBack)
		{
			BattleWeapons(true);
			onBack = false;
		}
		if (!follower.battlemod && !onBack)
		{
			BattleWeapons(false);
			onBack = true;
		}
	}

	/// <summary>
	/// i indexes equipped and must be within its length. A filled slot is handled by its item's
	/// slotType, whatever i is; an empty slot is cleared by index, where 2 is hand, 3 chest, 1
	/// wrist and 0 helmet.
	/// </summary>
	public virtual void ApplyEquip(int i)
	{
		// The lookup runs on every call; when the object is missing or can is still false, the
		// current equipped array is kept.
		InvenObjectH = GameObject.Find("MoveControl");
		if (InvenObjectH && can)
			equipped = ((SelectInventory)InvenObjectH.GetComponent(typeof(SelectInventory))).equipped;
		InventoryItem item = equipped[i];
		WeaponType kind;
		if (item != null)
		{
			if (item.slotType == SlotType.Hand)
			{
				kind = item.weaponType;
				if (kind == WeaponType.jiandun)
				{
					// The (int) cast truncates. For example, level 10, amount 4, quality 3 gives
					// 50 + 20 + 15 = 85 damage, and 4 is added to defense.
					Adddamage = (int)(item.itemLevel * 5 + item.itemAmmont * 5 + item.itemQuality * item.itemLevel * 0.5f);
					Adddefense1 = item.itemAmmont;
					Rhpt = 0;
					Addstime = 0;
					weaponType = 1;
				}
				else if (kind == WeaponType.shuangdao)
				{
					// With dual blades the amount and quality feed Rhpt instead of damage. For
					// example, level 10, quality 3 gives 60 + 18 = 78, and amount 4 gives Rhpt 4 +
					// 3 = 7.
					Adddamage = (int)(item.itemLevel * 6 + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = item.itemAmmont + item.itemQuality;
					Addstime = 0;
					weaponType = 2;
				}
				else if (kind == WeaponType.dajian)
				{
					Adddamage = (int)(item.itemLevel * 7 + item.itemAmmont + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					Addstime = 0;
					weaponType = 3;
				}
				else if (kind == WeaponType.hammer)
				{
					Adddamage = (int)(item.itemLevel * 7 + item.itemQuality * item.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					// The hammer puts its amount into Addstime. For example, amount 4, quality 3
					// gives (int)(4 + 1.5) = 5.
					Addstime = (int)(item.itemAmmont + item.itemQuality * 0.5f);
					weaponType = 4;
				}
				ShowWeapons(item.itemID);
			}
			if (item.slotType == SlotType.Chest)
			{
				// For example, level 7, quality 2 gives (int)(2.8 + 2) = 4.
				Adddefense2 = (int)(item.itemLevel * 0.4f + item.itemQuality);
				Addmaxhp = item.itemAmmont;
				ShowArmor(item.itemID);
			}
			if (item.slotType == SlotType.Wrist)
			{
				// For example, level 5, quality 2 gives (int)(1.0 + 1.2) = 2.
				Adddefense3 = (int)(item.itemLevel * 0.2f + item.itemQuality * 0.6f);
				Staminaps = item.itemAmmont;
				ShowWrist(item.itemID);
			}
			if (item.slotType == SlotType.Helmet)
			{
				// For example, level 5, quality 2 gives (int)(1.5 + 1.6) = 3.
				Adddefense4 = (int)(item.itemLevel * 0.3f + item.itemQuality * 0.8f);
				Addfury = item.itemAmmont;
				ShowHelmet(item.itemID);
			}
		}
		else
		{
			if (i == 2)
			{
				// An emptied hand slot resets to weaponType 0, so ApplyWeapon turns on the fist
				// attack.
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
		// The order of entries is fixed: damage, defense, Rhpt, Addstime, Addfury, Addmaxhp,
		// Staminaps. Any "updateStatus" receiver on this object reads them by position.
		int[] bonuses = new int[7];
		bonuses[0] = Adddamage;
		bonuses[1] = Adddefense;
		bonuses[2] = Rhpt;
		bonuses[3] = Addstime;
		bonuses[4] = Addfury;
		bonuses[5] = Addmaxhp;
		bonuses[6] = Staminaps;
		SendMessage("updateStatus", bonuses);
		ApplyWeapon();
		ShowTrail(weaponType);
		// ShowWeapons only activates the new models, so this call parents them to the hands or the
		// back according to the current mode.
		BattleWeapons(follower.battlemod);
		// Totals are rebuilt from the base values on each call rather than added to, so repeated
		// calls do not stack the bonuses.
		Status.Alldamage = Status.Basedamage + Adddamage;
		Status.Alldefense = Status.defense + Adddefense;
	}

	/// <summary>
	/// Each branch disables the other four attack components before enabling its own, which leaves
	/// exactly one active. For a weaponType outside 0 to 4, nothing changes.
	/// </summary>
	public virtual void ApplyWeapon()
	{
		if (weaponType == 0)
		{
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			fistAttack.enabled = true;
		}
		else if (weaponType == 1)
		{
			fistAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			swordShieldAttack.enabled = true;
		}
		else if (weaponType == 2)
		{
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			dualBladeAttack.enabled = true;
		}
		else if (weaponType == 3)
		{
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			hammerAttack.enabled = false;
			greatswordAttack.enabled = true;
		}
		else if (weaponType == 4)
		{
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = true;
		}
	}

	/// <summary>
	/// Besides moving the weapons, this turns both trail objects on in battle mode and off outside
	/// it.
	/// </summary>
	public virtual void BattleWeapons(bool battlemod)
	{
		if (battlemod)
		{
			leftTrail.active = true;
			rightTrail.active = true;
			Hand();
		}
		else
		{
			leftTrail.active = false;
			rightTrail.active = false;
			Back(weaponType);
		}
	}

	/// <summary>
	/// m is an item ID, and 0 means the slot is empty. MakeItem builds a fresh item whose two
	/// models replace the old ones, which are destroyed. Placement is left to Hand or Back.
	/// </summary>
	public virtual void ShowWeapons(int m)
	{
		if (m == 0)
		{
			if (Weapon1 != null)
				Destroy(Weapon1);
			Weapon1 = null;
			if (Weapon2 != null)
				Destroy(Weapon2);
			Weapon2 = null;
		}
		else
		{
			InventoryItem item = null;
			item = InvMake.MakeItem(m, item);
			if (Weapon1 != null)
				Destroy(Weapon1);
			Weapon1 = item.itemmodle1;
			Weapon1.SetActiveRecursively(true);
			if (Weapon2 != null)
				Destroy(Weapon2);
			Weapon2 = item.itemmodle2;
			Weapon2.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// The shoulder models are parented to the LeftJianjia and RightJianjia anchors. Because
	/// parenting keeps the world transform, localScale is then reset to 1 so each model takes its
	/// anchor's scale.
	/// </summary>
	public virtual void ShowArmor(int m)
	{
		if (m == 0)
		{
			if (Armor1 != null)
				Destroy(Armor1);
			Armor1 = null;
			if (Armor2 != null)
				Destroy(Armor2);
			Armor2 = null;
		}
		else
		{
			InventoryItem item = null;
			item = InvMake.MakeItem(m, item);
			if (Armor1 != null)
				Destroy(Armor1);
			Armor1 = item.itemmodle1;
			Armor1.transform.position = LeftJianjia.transform.position;
			Armor1.transform.rotation = LeftJianjia.transform.rotation;
			Armor1.transform.parent = LeftJianjia.transform;
			Armor1.transform.localScale = new Vector3(1, 1f, 1f);
			Armor1.SetActiveRecursively(true);
			if (Armor2 != null)
				Destroy(Armor2);
			Armor2 = item.itemmodle2;
			Armor2.transform.position = RightJianjia.transform.position;
			Armor2.transform.rotation = RightJianjia.transform.rotation;
			Armor2.transform.parent = RightJianjia.transform;
			Armor2.transform.localScale = new Vector3(1, 1f, 1f);
			Armor2.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Follows the same pattern as ShowArmor, using the LeftWrist and RightWrist anchors.
	/// </summary>
	public virtual void ShowWrist(int m)
	{
		if (m == 0)
		{
			if (Wrist1 != null)
				Destroy(Wrist1);
			Wrist1 = null;
			if (Wrist2 != null)
				Destroy(Wrist2);
			Wrist2 = null;
		}
		else
		{
			InventoryItem item = null;
			item = InvMake.MakeItem(m, item);
			if (Wrist1 != null)
				Destroy(Wrist1);
			Wrist1 = item.itemmodle1;
			Wrist1.transform.position = LeftWrist.transform.position;
			Wrist1.transform.rotation = LeftWrist.transform.rotation;
			Wrist1.transform.parent = LeftWrist.transform;
			Wrist1.transform.localScale = new Vector3(1, 1f, 1f);
			Wrist1.SetActiveRecursively(true);
			if (Wrist2 != null)
				Destroy(Wrist2);
			Wrist2 = item.itemmodle2;
			Wrist2.transform.position = RightWrist.transform.position;
			Wrist2.transform.rotation = RightWrist.transform.rotation;
			Wrist2.transform.parent = RightWrist.transform;
			Wrist2.transform.localScale = new Vector3(1, 1f, 1f);
			Wrist2.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Hair is hidden while a helmet is shown and restored when the slot is emptied.
	/// </summary>
	public virtual void ShowHelmet(int m)
	{
		if (m == 0)
		{
			if (Helmet != null)
				Destroy(Helmet);
			Helmet = null;
			Hair.active = true;
		}
		else
		{
			InventoryItem item = null;
			item = InvMake.MakeItem(m, item);
			if (Helmet != null)
				Destroy(Helmet);
			Helmet = item.itemmodle1;
			Helmet.transform.position = Head.transform.position;
			Helmet.transform.rotation = Head.transform.rotation;
			Helmet.transform.parent = Head.transform;
			Helmet.transform.localScale = new Vector3(1, 1f, 1f);
			Helmet.SetActiveRecursively(true);
			Hair.active = false;
		}
	}

	/// <summary>
	/// The parameter hides the field of the same name. Types 3 and 4 disable the left trail's
	/// renderer and leave its position and widths as they were; other values change nothing.
	/// </summary>
	public virtual void ShowTrail(int weaponType)
	{
		if (weaponType == 0)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
		}
		else if (weaponType == 1)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0.7f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
		}
		else if (weaponType == 2)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0.7f);
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 0.7f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
		}
		else if (weaponType == 3)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 1);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 3;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 1;
		}
		else if (weaponType == 4)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 1.1f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
		}
	}

	/// <summary>
	/// Weapon2 goes to the left hand and Weapon1 to the right. A null model is skipped, so fists
	/// (both null) do nothing.
	/// </summary>
	public virtual void Hand()
	{
		if (Weapon2 != null)
		{
			Weapon2.transform.position = LeftWeapon.transform.position;
			Weapon2.transform.rotation = LeftWeapon.transform.rotation;
			Weapon2.transform.parent = LeftWeapon.transform;
			Weapon2.transform.localScale = new Vector3(1, 1f, 1f);
		}
		if (Weapon1 != null)
		{
			Weapon1.transform.position = RightWeapon.transform.position;
			Weapon1.transform.rotation = RightWeapon.transform.rotation;
			Weapon1.transform.parent = RightWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1, 1f, 1f);
		}
	}

	/// <summary>
	/// With type 1, Weapon2 goes on Backdun; with any other type it goes on Backdao. Weapon1 always
	/// goes on BackWeapon.
	/// </summary>
	public virtual void Back(int type)
	{
		if (Weapon2 != null)
		{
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
			Weapon2.transform.localScale = new Vector3(1, 1f, 1f);
		}
		if (Weapon1 != null)
		{
			Weapon1.transform.position = BackWeapon.transform.position;
			Weapon1.transform.rotation = BackWeapon.transform.rotation;
			Weapon1.transform.parent = BackWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1, 1f, 1f);
		}
	}

	public virtual void Main()
	{
	}
}

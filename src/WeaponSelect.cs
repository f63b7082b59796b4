using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class WeaponSelect : MonoBehaviour
{
	private int menType;
	private int weaponType;
	private GameObject Weapon1;
	private GameObject Weapon2;
	private GameObject Armor1;
	private GameObject Armor2;
	private GameObject Wrist1;
	private GameObject Wrist2;
	private GameObject Helmet;
	private Attack_Box1 a0;
	private Attack_Jiandun1 a1;
	private Attack_Shuangdao1 a2;
	private Attack_Dajian1 a3;
	private Attack_Hammer1 a4;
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
	private FollowerAI Status2;
	public InventoryItem[] equipped;
	private GameObject InvenObjectH;
	private Inventorymaker InvMake;
	private int Adddamage;
	private int Adddefense;
	private int Adddefense1;
	private int Adddefense2;
	private int Adddefense3;
	private int Adddefense4;
	private int Rhpt;
	private int Addstime;
	private int Addfury;
	private int Addmaxhp;
	private int Staminaps;
	private bool can;
	private bool aa = true;

	public virtual void Awake()
	{
		a0 = (Attack_Box1)GetComponent(typeof(Attack_Box1));
		a1 = (Attack_Jiandun1)GetComponent(typeof(Attack_Jiandun1));
		a2 = (Attack_Shuangdao1)GetComponent(typeof(Attack_Shuangdao1));
		a3 = (Attack_Dajian1)GetComponent(typeof(Attack_Dajian1));
		a4 = (Attack_Hammer1)GetComponent(typeof(Attack_Hammer1));
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		menType = Status.SelectID;
		Status2 = (FollowerAI)GetComponent(typeof(FollowerAI));
		InvMake = (Inventorymaker)FindObjectOfType(typeof(Inventorymaker));
	}

	public virtual IEnumerator Start()
	{
		int Selid = PlayerPrefs.GetInt("SelectP");
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 4; i++)
			ApplyEquip(i);
		can = true;
	}

	public virtual void Update()
	{
		bool a = true;
		// aa records whether the weapons were last sent to the back, so each change of battle mode
		// moves them only once instead of every frame.
		if (Status2.battlemod == a && aa)
		{
			BattleWeapons(true);
			aa = false;
		}
		if (!Status2.battlemod && !aa)
		{
			BattleWeapons(false);
			aa = true;
		}
	}

	public virtual void ApplyEquip(int i)
	{
		int h = 0;
		int a = PlayerPrefs.GetInt("SelectP");
		InvenObjectH = GameObject.Find("MoveControl");
		if ((bool)InvenObjectH && can)
			equipped = ((SelectInventory)InvenObjectH.GetComponent(typeof(SelectInventory))).equipped;
		InventoryItem b = null;
		b = equipped[i];
		WeaponType c;
		if (!RuntimeServices.EqualityOperator(b, null))
		{
			if (b.slotType == SlotType.Hand)
			{
				c = b.weaponType;
				if (c == WeaponType.jiandun)
				{
					// Example for level 10, amount 4, quality 2: 50 + 20 + 10 = 80 damage, and the
					// amount 4 also becomes shield defence. The float sum is truncated toward zero
					// by the int cast.
					Adddamage = (int)(b.itemLevel * 5 + b.itemAmmont * 5 + b.itemQuality * b.itemLevel * 0.5f);
					Adddefense1 = b.itemAmmont;
					Rhpt = 0;
					Addstime = (int)h;
					weaponType = 1;
				}
				else if (c == WeaponType.shuangdao)
				{
					// Dual blades add no defence; amount plus quality becomes health regeneration
					// instead.
					Adddamage = (int)(b.itemLevel * 6 + b.itemQuality * b.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = b.itemAmmont + b.itemQuality;
					Addstime = (int)h;
					weaponType = 2;
				}
				else if (c == WeaponType.dajian)
				{
					Adddamage = (int)(b.itemLevel * 7 + b.itemAmmont + b.itemQuality * b.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					Addstime = (int)h;
					weaponType = 3;
				}
				else if (c == WeaponType.hammer)
				{
					Adddamage = (int)(b.itemLevel * 7 + b.itemQuality * b.itemLevel * 0.6f);
					Adddefense1 = 0;
					Rhpt = 0;
					// Only the hammer gives stun time. Example: amount 3, quality 5 gives 3 + 2.5,
					// truncated to 5.
					Addstime = (int)(b.itemAmmont + b.itemQuality * 0.5f);
					weaponType = 4;
				}
				// Models are rebuilt even for weapon kinds matched by none of the branches above;
				// in that case the earlier stat and weaponType values stay.
				ShowWeapons(b.itemID);
			}
			if (b.slotType == SlotType.Chest)
			{
				Adddefense2 = (int)(b.itemLevel * 0.4f + b.itemQuality);
				Addmaxhp = b.itemAmmont;
				ShowArmor(b.itemID);
			}
			if (b.slotType == SlotType.Wrist)
			{
				Adddefense3 = (int)(b.itemLevel * 0.2f + b.itemQuality * 0.6f);
				Staminaps = b.itemAmmont;
				ShowWrist(b.itemID);
			}
			if (b.slotType == SlotType.Helmet)
			{
				Adddefense4 = (int)(b.itemLevel * 0.3f + b.itemQuality * 0.8f);
				Addfury = b.itemAmmont;
				ShowHelmet(b.itemID);
			}
		}
		else
		{
			// Empty slots are cleared by index: 2 is the weapon, 3 the chest, 1 the wrists and 0
			// the helmet. This mapping has to match the order of the equipped array.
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
		// Total defence is rebuilt from the four per-slot parts on every call, so refreshing one
		// slot never drops the bonus of another. Example: shield amount 3, chest level 10 quality
		// 2 gives 4 + 2 = 6, so the total is 9 before wrist and helmet.
		Adddefense = Adddefense1 + Adddefense2 + Adddefense3 + Adddefense4;
		int[] f = new int[7];
		f[0] = Adddamage;
		f[1] = Adddefense;
		f[2] = Rhpt;
		f[3] = Addstime;
		f[4] = Addfury;
		f[5] = Addmaxhp;
		f[6] = Staminaps;
		// Receivers of updateStatus read the bonuses by position: damage, defence, regeneration,
		// stun, fury, max health, stamina. Reordering this array breaks them.
		SendMessage("updateStatus", f);
		// The attack style, trail shape and weapon placement all depend on weaponType, so they run
		// after it is set here.
		ApplyWeapon();
		ShowTrail(weaponType);
		// Newly created weapon models are placed in the hands or on the back right away, matching
		// the current combat state.
		BattleWeapons(Status2.battlemod);
		Status.Alldamage = Status.Basedamage + Adddamage;
		Status.Alldefense = Status.defense + Adddefense;
	}

	/// <summary>
	/// Exactly one attack component stays enabled, chosen by weaponType: 0 unarmed, 1 sword and
	/// shield, 2 dual blades, 3 great sword, 4 hammer. Other values leave the current state
	/// unchanged.
	/// </summary>
	public virtual void ApplyWeapon()
	{
		int a = weaponType;
		if (a == 0)
		{
			a1.enabled = false;
			a2.enabled = false;
			a3.enabled = false;
			a4.enabled = false;
			a0.enabled = true;
		}
		else if (a == 1)
		{
			a0.enabled = false;
			a2.enabled = false;
			a3.enabled = false;
			a4.enabled = false;
			a1.enabled = true;
		}
		else if (a == 2)
		{
			a0.enabled = false;
			a1.enabled = false;
			a3.enabled = false;
			a4.enabled = false;
			a2.enabled = true;
		}
		else if (a == 3)
		{
			a0.enabled = false;
			a1.enabled = false;
			a2.enabled = false;
			a4.enabled = false;
			a3.enabled = true;
		}
		else if (a == 4)
		{
			a0.enabled = false;
			a1.enabled = false;
			a2.enabled = false;
			a3.enabled = false;
			a4.enabled = true;
		}
	}

	public virtual void BattleWeapons(bool battlemod)
	{
		bool a = true;
		if (battlemod == a)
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
	/// An id of 0 only removes the models. Any other id asks Inventorymaker for a new item and
	/// takes its two models, replacing the old ones.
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
			InventoryItem a = null;
			a = InvMake.MakeItem(m, a);
			if (Weapon1 != null)
				Destroy(Weapon1);
			// The weapon models are not parented here; Hand or Back does that, through the
			// BattleWeapons call at the end of ApplyEquip.
			Weapon1 = a.itemmodle1;
			Weapon1.SetActiveRecursively(true);
			if (Weapon2 != null)
				Destroy(Weapon2);
			Weapon2 = a.itemmodle2;
			Weapon2.SetActiveRecursively(true);
		}
	}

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
			InventoryItem a = null;
			a = InvMake.MakeItem(m, a);
			if (Armor1 != null)
				Destroy(Armor1);
			Armor1 = a.itemmodle1;
			// Each model copies the mount's world pose before being parented, so it lies on the
			// attachment point; the local scale is then reset to 1 after parenting.
			Armor1.transform.position = LeftJianjia.transform.position;
			Armor1.transform.rotation = LeftJianjia.transform.rotation;
			Armor1.transform.parent = LeftJianjia.transform;
			Armor1.transform.localScale = new Vector3(1, 1f, 1f);
			Armor1.SetActiveRecursively(true);
			if (Armor2 != null)
				Destroy(Armor2);
			Armor2 = a.itemmodle2;
			Armor2.transform.position = RightJianjia.transform.position;
			Armor2.transform.rotation = RightJianjia.transform.rotation;
			Armor2.transform.parent = RightJianjia.transform;
			Armor2.transform.localScale = new Vector3(1, 1f, 1f);
			Armor2.SetActiveRecursively(true);
		}
	}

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
			InventoryItem a = null;
			a = InvMake.MakeItem(m, a);
			if (Wrist1 != null)
				Destroy(Wrist1);
			Wrist1 = a.itemmodle1;
			Wrist1.transform.position = LeftWrist.transform.position;
			Wrist1.transform.rotation = LeftWrist.transform.rotation;
			Wrist1.transform.parent = LeftWrist.transform;
			Wrist1.transform.localScale = new Vector3(1, 1f, 1f);
			Wrist1.SetActiveRecursively(true);
			if (Wrist2 != null)
				Destroy(Wrist2);
			Wrist2 = a.itemmodle2;
			Wrist2.transform.position = RightWrist.transform.position;
			Wrist2.transform.rotation = RightWrist.transform.rotation;
			Wrist2.transform.parent = RightWrist.transform;
			Wrist2.transform.localScale = new Vector3(1, 1f, 1f);
			Wrist2.SetActiveRecursively(true);
		}
	}

	public virtual void ShowHelmet(int m)
	{
		if (m == 0)
		{
			if (Helmet != null)
				Destroy(Helmet);
			Helmet = null;
			// Hair is hidden only while a helmet model is shown, and turns back on when the slot
			// is empty.
			Hair.active = true;
		}
		else
		{
			InventoryItem a = null;
			a = InvMake.MakeItem(m, a);
			if (Helmet != null)
				Destroy(Helmet);
			Helmet = a.itemmodle1;
			Helmet.transform.position = Head.transform.position;
			Helmet.transform.rotation = Head.transform.rotation;
			Helmet.transform.parent = Head.transform;
			Helmet.transform.localScale = new Vector3(1, 1f, 1f);
			Helmet.SetActiveRecursively(true);
			Hair.active = false;
		}
	}

	/// <summary>
	/// Trail offsets and widths are set per weapon kind. Great sword and hammer hide the left trail
	/// and move only the right one, since those weapons are held in one hand.
	/// </summary>
	public virtual void ShowTrail(int weaponType)
	{
		int a = weaponType;
		if (a == 0)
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
		else if (a == 1)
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
		else if (a == 2)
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
		else if (a == 3)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 1);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 3;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 1;
		}
		else if (a == 4)
		{
			((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;
			((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition = new Vector3(0, 0, 1.1f);
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2;
			((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
		}
	}

	/// <summary>
	/// Weapon2 is the off-hand model and goes to the left hand; Weapon1 goes to the right.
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
	/// Shield-type off-hand items (type 1) go to the shield mount on the back; every other off-hand
	/// model goes to the blade mount.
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

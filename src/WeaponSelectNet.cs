/*
 * Equips a networked character from its inventory and mirrors the result on every client. On the
 * owning client, Start takes the equipped array from the MoveControl object's SelectInventory and
 * runs ApplyEquip for slots 0 to 3. Each call turns the item into stat bonuses, enables one attack
 * script through ApplyWeapon, sends seven bonuses to updateStatus and broadcasts buffered RPCs.
 * Those RPCs build item models through Inventorymaker and parent them to body sockets on each
 * copy. Update watches the battle flag and moves the weapon models between hand and back sockets
 * through Hand and Back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponSelectNet : MonoBehaviour
{
	private int menType;
	/// <summary>
	/// 0 means fists. 1 to 4 follow the hand cases in ApplyEquip and pick both the attack script in
	/// ApplyWeapon and the trail shape in ShowTrail, while Back treats 1 as the type whose second
	/// model hangs on Backdun.
	/// </summary>
	private int weaponType;
	/// <summary>
	/// The two models of the current hand item. ShowWeapons replaces them, and Hand or Back decides
	/// where they hang.
	/// </summary>
	private GameObject Weapon1;
	private GameObject Weapon2;
	/// <summary>
	/// Left and right shoulder models, kept so the next ShowArmor can destroy them.
	/// </summary>
	private GameObject Armor1;
	private GameObject Armor2;
	private GameObject Wrist1;
	private GameObject Wrist2;
	private GameObject Helmet;
	private Attack_Box fistAttack;
	private Attack_Jiandun swordShieldAttack;
	private Attack_Shuangdao dualBladeAttack;
	private Attack_Dajian greatswordAttack;
	private Attack_Hammer hammerAttack;
	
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

	public InventoryItem[] equipped;
	private Inventorymaker InvMake;

	/// <summary>
	/// Per-slot bonuses persist between ApplyEquip calls, and each call rewrites only its own
	/// slot's fields. The totals sent to updateStatus therefore combine the last values applied to
	/// all four slots. Adddefense1 to Adddefense4 belong to hand, chest, wrist and helmet.
	/// </summary>
	private int Adddamage;
	private float Adddefense;
	private float Adddefense1;
	private float Adddefense2;
	private float Adddefense3;
	private float Adddefense4;
	private int Rhpt;
	private int Addstime;
	private int Addfury;
	private int Addmaxhp;
	private int Staminaps;
	public int SelectID;
	
	void Awake ()
	{
		// ApplyWeapon sets enabled on all five attack scripts, so each must be on this object.
		fistAttack = (Attack_Box)GetComponent(typeof(Attack_Box));
		swordShieldAttack = (Attack_Jiandun)GetComponent(typeof(Attack_Jiandun));
		dualBladeAttack = (Attack_Shuangdao)GetComponent(typeof(Attack_Shuangdao));
		greatswordAttack = (Attack_Dajian)GetComponent(typeof(Attack_Dajian));
		hammerAttack = (Attack_Hammer)GetComponent(typeof(Attack_Hammer));
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		menType = Status.SelectID;
		// The scene's Inventorymaker rebuilds models from item IDs for the Show RPCs. Without one,
		// those RPCs return before touching any model for a nonzero ID.
		InvMake = (Inventorymaker)FindObjectOfType(typeof(Inventorymaker));
	}

	// Use this for initialization
	IEnumerator Start ()
	{
		// Only the owner reads the local inventory and sends the equip RPCs. Other copies get the
		// models from the buffered RPCs it sends.
		if (networkView.isMine)
		{
			GameObject InvenObjectH = GameObject.Find("MoveControl");
			// The array is shared, not copied. Without MoveControl, the inspector value of
			// equipped is used as is.
			if (InvenObjectH)
				equipped = ((SelectInventory)InvenObjectH.GetComponent(typeof(SelectInventory))).equipped;
			
			yield return new WaitForSeconds (0.1f);
		
			// In the empty-slot branch of ApplyEquip, indices 0 to 3 stand for helmet, wrist, hand
			// and chest, so equipped needs at least four entries.
			for ( int inveql = 0; inveql < 4; inveql ++)
			{
				ApplyEquip(inveql);
			}	
		}

	}
	

	/// <summary>
	/// Records whether weapons were last sent to the back. Update then sends BattleWeapons only
	/// when Status.battlemod changes, not every frame.
	/// </summary>
	bool onBack = true;
	// Update is called once per frame
	public  void Update ()
	{
	
		if(Status.battlemod && onBack)
		{
			// RPCMode.All is not buffered. A late joiner instead gets the pose carried by the
			// buffered BattleWeapons calls from ApplyEquip.
			networkView.RPC("BattleWeapons",RPCMode.All,true);
			onBack = false;
		}
		if(!Status.battlemod && !onBack)
		{
			networkView.RPC("BattleWeapons",RPCMode.All,false);
			onBack = true;
		}	
	}

	public void ApplyEquip(int inveql)
	{
		// A present item's own slotType decides which bonuses it sets. The index inveql matters
		// only when the slot is empty.
		InventoryItem item = equipped[inveql];
		//equip item
		if(item!=null)
		{
			if(item.slotType==SlotType.Hand)
			{		
							// Example, jiandun with itemLevel 10, itemAmmont 3 and itemQuality 2:
							// damage is 50 + 15 + 10 = 75 and Adddefense1 is 3. An unmatched
							// weapon type keeps the previous hand values but still sends
							// ShowWeapons.
							switch(item.weaponType)
							{
								case WeaponType.jiandun:
									Adddamage = (int)(item.itemLevel*5+ item.itemAmmont*5 + item.itemQuality*item.itemLevel*0.5f);
									Adddefense1 =item.itemAmmont;
									Rhpt = 0;
									Addstime = 0;
									weaponType = 1;
								break;
								case WeaponType.shuangdao:
									Adddamage = (int)(item.itemLevel*6 + item.itemQuality*item.itemLevel*0.6f);
									Adddefense1 =0;
									Rhpt =item.itemAmmont+ item.itemQuality;
									Addstime = 0;
									weaponType = 2;
								break;
								case WeaponType.dajian:
									Adddamage = (int)(item.itemLevel*7 + item.itemAmmont + item.itemQuality*item.itemLevel*0.6f);
									Adddefense1 =0;
									Rhpt = 0;
									Addstime = 0;
									weaponType = 3;
								break;
								case WeaponType.hammer:
									Adddamage = (int)(item.itemLevel*7 + item.itemQuality*item.itemLevel*0.6f);
									Adddefense1 =0;
									Rhpt = 0;
									// The cast truncates. itemAmmont 4 and itemQuality 3 give 4 +
									// 1.5 = 5.5, so Addstime is 5.
									Addstime =(int)( item.itemAmmont+ item.itemQuality*0.5f);
									weaponType = 4;
								break;
								default :
								break;
							}
				// Only the item ID travels, and each client rebuilds the models itself through
				// MakeItem.
				networkView.RPC("ShowWeapons",RPCMode.AllBuffered,(item.itemID));
			}			
			if(item.slotType==SlotType.Chest)
			{			
				// Example: itemLevel 5 and itemQuality 1 give 2 + 1 = 3 defense. itemAmmont
				// becomes the extra max HP.
				Adddefense2 =item.itemLevel*0.4f +item.itemQuality;
				Addmaxhp = item.itemAmmont;
				networkView.RPC("ShowArmor",RPCMode.AllBuffered,(item.itemID));
			}	
			if(item.slotType==SlotType.Wrist)
			{			
				Adddefense3 =item.itemLevel*0.2f+ item.itemQuality*0.6f;
				Staminaps =item.itemAmmont;
				networkView.RPC("ShowWrist",RPCMode.AllBuffered,(item.itemID));
			}	
			if(item.slotType==SlotType.Helmet)
			{			
				Adddefense4 =item.itemLevel*0.3f+ item.itemQuality*0.8f;
				Addfury =item.itemAmmont;
				networkView.RPC("ShowHelmet",RPCMode.AllBuffered,(item.itemID));
			}
		}
		//unequip item

		else
		{
			// Empty slots are matched by index. 2 clears the weapon and falls back to fists (type
			// 0), 3 clears chest, 1 wrist and 0 helmet. ID 0 tells the Show RPCs to destroy the
			// models.
			if(inveql==2)
			{
				weaponType = 0;
				Adddamage = 0;
				Adddefense1 =0;
				Rhpt = 0;
				Addstime = 0;
				networkView.RPC("ShowWeapons",RPCMode.AllBuffered,0);
			}
			
			if(inveql==3)
			{			
				Adddefense2 =0;
				Addmaxhp = 0;
				networkView.RPC("ShowArmor",RPCMode.AllBuffered,0);
			}	
			if(inveql==1)
			{			
				Adddefense3 =0;
				Staminaps = 0;
				networkView.RPC("ShowWrist",RPCMode.AllBuffered,0);
			}	
			if(inveql==0)
			{			
				Adddefense4 =0;
				Addfury = 0;
				networkView.RPC("ShowHelmet",RPCMode.AllBuffered,0);
			}
		}


		Adddefense = Adddefense1+Adddefense2+Adddefense3+Adddefense4;
		ApplyWeapon();

		int[] addSTA = new int[7];
		addSTA[0] = Adddamage ;
		// Defense is sent as an int in tenths: a total of 2.5 becomes 25, and any finer fraction
		// is truncated.
		addSTA[1] = (int)(Adddefense * 10);
		addSTA[2] = Rhpt;
		addSTA[3] = Addstime;
		addSTA[4] = Addfury;
		addSTA[5] = Addmaxhp;
		addSTA[6] = Staminaps;
		
		// Only the owner applies stats through updateStatus, while the visual RPCs below go out on
		// every call.
		if(networkView.isMine)
		SendMessage("updateStatus", addSTA);
		
		
		// Both are buffered like ShowWeapons, so a player who joins later also gets the weapon
		// type and the models mounted.
		networkView.RPC("ShowTrail",RPCMode.AllBuffered,weaponType);
		// This is queued after ShowWeapons, so the new models exist before Hand or Back moves
		// them. ShowWeapons itself does not place them.
		networkView.RPC("BattleWeapons",RPCMode.AllBuffered,Status.battlemod);
		
	}

	public  void ApplyWeapon (){
		
		// Each case from 0 to 4 disables four attack scripts and enables one. Any other value
		// leaves all five as they were.
		switch (weaponType){
		
		case 0:
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			fistAttack.enabled = true;
			break;
			
		case 1:
			fistAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			swordShieldAttack.enabled = true;
			break;
			
		case 2:
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = false;
			dualBladeAttack.enabled = true;
			break;
			
		case 3:
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			hammerAttack.enabled = false;
			greatswordAttack.enabled = true;
			break;
			
		case 4:
			fistAttack.enabled = false;
			swordShieldAttack.enabled = false;
			dualBladeAttack.enabled = false;
			greatswordAttack.enabled = false;
			hammerAttack.enabled = true;
			break;
		
		default:
			break; }
	}
	

	
	[RPC]
	public  void BattleWeapons (bool battlemod)
	{
		if(battlemod)
		{
			// These toggle the trail objects, separate from the renderer flags ShowTrail sets, so
			// a trail shows only when both allow it.
			leftTrail.active = true;
			rightTrail.active = true;
			Hand();
		}
		else
		{
			leftTrail.active = false;
			rightTrail.active = false;
			// Back reads this copy's weaponType, which ShowTrail keeps current on remote copies.
			Back(weaponType);
		}
	}

	[RPC]
	public  void ShowWeapons (int m)
	{	
		// ID 0 clears both models, and any other ID replaces them with the pair MakeItem builds.
		if(m == 0)
		{
			if(Weapon1!=null)
				Object.Destroy(Weapon1);
			Weapon1 = null;
			
			if(Weapon2!=null)
			Object.Destroy(Weapon2);			
			Weapon2 = null;
		}
		else
		{
			InventoryItem item= null;
			if(InvMake==null)
				return;
			// MakeItem gets a null item and its return value is used. Both itemmodle1 and
			// itemmodle2 are activated below, so the item must provide both.
			item = InvMake.MakeItem(m,item);
			
			if(Weapon1!=null)
			Object.Destroy(Weapon1);
			Weapon1 = item.itemmodle1;
			// Activation comes before placement. The models reach a socket only when BattleWeapons
			// calls Hand or Back.
			Weapon1.SetActiveRecursively(true);
			if(Weapon2!=null)
			Object.Destroy(Weapon2);			
			Weapon2 = item.itemmodle2;
			Weapon2.SetActiveRecursively(true);
		}
	}

	[RPC]
	public  void ShowArmor (int m)
	{
		if(m == 0)
		{
			if(Armor1!=null)
				Object.Destroy(Armor1);
			Armor1 = null;
			
			if(Armor2!=null)
			Object.Destroy(Armor2);			
			Armor2 = null;
		}
		else
		{
			InventoryItem item= null;
			if(InvMake==null)
				return;
			item = InvMake.MakeItem(m,item);
			
			if(Armor1!=null)
			Object.Destroy(Armor1);
			Armor1 = item.itemmodle1;
			
			// Position and rotation are copied before parenting, and scale is reset to 1
			// afterwards, so the model sits on the socket at its own size. The wrist and helmet
			// models below follow the same steps.
			Armor1.transform.position = LeftJianjia.transform.position;
			Armor1.transform.rotation = LeftJianjia.transform.rotation;
			Armor1.transform.parent = LeftJianjia.transform;
			Armor1.transform.localScale = new Vector3(1,1,1);
			
			Armor1.SetActiveRecursively(true);
			
			if(Armor2!=null)
			Object.Destroy(Armor2);			
			Armor2 = item.itemmodle2;
			
			Armor2.transform.position = RightJianjia.transform.position;
			Armor2.transform.rotation = RightJianjia.transform.rotation;
			Armor2.transform.parent = RightJianjia.transform;
			Armor2.transform.localScale = new Vector3(1,1,1);
			
			Armor2.SetActiveRecursively(true);
		}
	}

	[RPC]
	public  void ShowWrist (int m)
	{
		if(m == 0)
		{
			if(Wrist1!=null)
				Object.Destroy(Wrist1);
			Wrist1 = null;
			
			if(Wrist2!=null)
			Object.Destroy(Wrist2);			
			Wrist2 = null;
		}
		else
		{
			InventoryItem item= null;
			if(InvMake==null)
				return;
			item = InvMake.MakeItem(m,item);
			
			if(Wrist1!=null)
			Object.Destroy(Wrist1);
			Wrist1 = item.itemmodle1;
			
			Wrist1.transform.position = LeftWrist.transform.position;
			Wrist1.transform.rotation = LeftWrist.transform.rotation;
			Wrist1.transform.parent = LeftWrist.transform;
			Wrist1.transform.localScale = new Vector3(1,1,1);
			Wrist1.SetActiveRecursively(true);
			
			
			if(Wrist2!=null)
			Object.Destroy(Wrist2);			
			Wrist2 = item.itemmodle2;
			Wrist2.transform.position = RightWrist.transform.position;
			Wrist2.transform.rotation = RightWrist.transform.rotation;
			Wrist2.transform.parent = RightWrist.transform;
			Wrist2.transform.localScale = new Vector3(1,1,1);
			Wrist2.SetActiveRecursively(true);
		}
	}

	[RPC]
	public  void ShowHelmet (int m)
	{
		if(m == 0)
		{
			if(Helmet!=null)
				Object.Destroy(Helmet);
			Helmet = null;
			// Hair comes back when the helmet is removed.
			Hair.active = true;
		}
		else
		{
			InventoryItem item= null;
			if(InvMake==null)
				return;
			item = InvMake.MakeItem(m,item);
			
			if(Helmet!=null)
			Object.Destroy(Helmet);
			Helmet = item.itemmodle1;
			
			Helmet.transform.position = Head.transform.position;
			Helmet.transform.rotation = Head.transform.rotation;
			Helmet.transform.parent = Head.transform;
			Helmet.transform.localScale = new Vector3(1,1,1);
			Helmet.SetActiveRecursively(true);
			// Hair is hidden while a helmet is worn.
			Hair.active = false;
		}
	}

	[RPC]
	public  void ShowTrail (int weaponType)
	{
		// Each weapon type sets the trail width and offset along the blade. The type is kept for
		// Back on every copy, as only the owner's ApplyEquip sets it otherwise.
		this.weaponType = weaponType;
		int ssss = weaponType;
		switch(ssss){
			case 0:
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0f);
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
				((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0f);
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 0.7f;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
			break;
			case 1:
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0f);
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
				((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0.7f);
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			break;
			case 2:
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((Transform)leftTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0.7f);
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
				((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,0.7f);
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 1.7f;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.5f;
			break;
			// Types 3 and 4 hide the left renderer and use only the right trail. The left trail's
			// position is left untouched, so it keeps its last offset.
			case 3:
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,1f);
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 3f;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 1f;
			break;
			case 4:
				((TrailRenderer)leftTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = false;;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).renderer.enabled = true;;
				((Transform)rightTrail.GetComponent(typeof(Transform))).localPosition= new Vector3(0,0,1.1f);
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).startWidth = 2f;
				((TrailRenderer)rightTrail.GetComponent(typeof(TrailRenderer))).endWidth = 0.2f;
			break;
			// Other values still store weaponType above but leave both trails unchanged.
			default:
			break;
		}
	}

	public void Hand()
	{
		// Weapon2 goes to the left hand and Weapon1 to the right. Each is skipped while null, as
		// after ShowWeapons(0).
		if(Weapon2!=null)
		{
			Weapon2.transform.position = LeftWeapon.transform.position;
			Weapon2.transform.rotation = LeftWeapon.transform.rotation;			
			Weapon2.transform.parent = LeftWeapon.transform;
			Weapon2.transform.localScale = new Vector3(1,1,1);
		}
		if(Weapon1!=null)
		{
			Weapon1.transform.position = RightWeapon.transform.position;
			Weapon1.transform.rotation = RightWeapon.transform.rotation;			
			Weapon1.transform.parent = RightWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	public void Back(int type)
	{
		if(Weapon2!=null)
		{
			// Type 1 hangs the second model on Backdun. Every other type, fists included, uses
			// Backdao.
			if(type == 1)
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
				Weapon2.transform.localScale = new Vector3(1,1,1);
		}
		if(Weapon1!=null)
		{
			// The first model always hangs on BackWeapon, whatever the type.
			Weapon1.transform.position = BackWeapon.transform.position;
			Weapon1.transform.rotation = BackWeapon.transform.rotation;			
			Weapon1.transform.parent = BackWeapon.transform;
			Weapon1.transform.localScale = new Vector3(1,1,1);
		}
	}
}

/*
 * Drives a three-tab shop panel, active only in loaded level 5, whose tabs GetInv draws: a
 * nine-item stock rolled from a LootTable once in Start, the nine-slot Sellinventory of items
 * moved in, and a shelf of potion and pet icons. Each tab destroys and re-creates one icon per
 * slot under InviconPos and points its button at srans, so clicks return to GetItem or
 * Type0–Type5. Those methods share state through YStype, YSnum, InvpreID and @using. Gold values
 * come from per-type formulas kept both in Information, which builds tooltip text, and in
 * ItemProperties, which returns the number. AddSelled credits a quarter of an item's value through
 * PS and DesInved charges the full value back, while YSgoumai spends gold on potions or 200
 * bloodstone on a pet that SetPet spawns over the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class SellInventory : UnityEngine.MonoBehaviour
{
	public string t;

	/// <summary>
	/// Items behind the icons currently drawn. Tab 1 allocates it fresh at inventoryLength, tab 2
	/// overwrites only its first 9 slots, and DesInved nulls the slot at InvpreID.
	/// </summary>
	public InventoryItem[] inventory;

	/// <summary>
	/// Nine-slot list filled by AddSelled at the first null slot. Awake allocates it at
	/// inventoryLength, so inventoryLength must be at least 9 or the 9-slot loops index past its
	/// end.
	/// </summary>
	public InventoryItem[] Sellinventory;

	public InventoryItem[] equipped;

	public EquipmentSlot[] equippedSlot;

	private Pause Paus;

	public UnityEngine.GameObject[] Invicon;

	/// <summary>
	/// Parent transforms, one per slot; each tab places its icon at local position (0, 0, -1) under
	/// the slot's transform.
	/// </summary>
	public UnityEngine.Transform[] InviconPos;

	public SelectInventory trans;

	public CangKuInventory crans;

	/// <summary>
	/// Target of every icon button this class wires, so clicks come back to GetItem or TypeN on
	/// this object.
	/// </summary>
	public SellInventory srans;

	/// <summary>
	/// Icon instances per slot. Each tab destroys the old instance before creating a new one, so an
	/// index holds at most one live icon.
	/// </summary>
	public UnityEngine.GameObject[] Invpre;

	/// <summary>
	/// Slot index acted on by GetItem and DesInved; no method in this class assigns InvpreID,
	/// InvpreNUM or InvpreNAME.
	/// </summary>
	public int InvpreID;

	/// <summary>
	/// Item ID that GetProperty and GetItem resolve through InvMake.FindItem.
	/// </summary>
	public int InvpreNUM;

	/// <summary>
	/// Selects GetItem's branch: "sel" picks up an icon from this panel, and "inv" moves an item
	/// into Sellinventory.
	/// </summary>
	public string InvpreNAME;

	public int InvprebagID;

	public UIButton UIbutton;

	public iconfollow invOn;

	public UnityEngine.GUITexture[] iconbag;

	public UIControlLoader UIL;

	public int inventoryLength;

	public bool IsInvicon;

	public int SelectP;

	public UnityEngine.GameObject pl;

	public WeaponSelectNet ws;

	public SpriteText EZmoney;

	public SpriteText EZProperty;

	public SpriteText EZcangkuxinxi;

	private int a;

	private bool isSelled;

	private int slotIndex;

	/// <summary>
	/// Tab last drawn by GetInv: "wuqi", "maichu" or "yaoshui". GetItem and DesInved branch on
	/// "maichu".
	/// </summary>
	private string @using;

	public bool isProperty;

	public UnityEngine.GUITexture[] lan;

	public UnityEngine.Vector3 pos;

	/// <summary>
	/// When true, Information shows a quarter of the gold value and the smaller bloodstone figure.
	/// Clicking inside lan[0] sets it and clicking inside lan[1] clears it.
	/// </summary>
	public bool chu2;

	public DebugText deb;

	public PrivateStatus PS;

	public UnityEngine.GUITexture mairu;

	/// <summary>
	/// Prefabs for the tab-3 shelf, one per slot. GetPet and SetPet swap entries 4 and 5 between
	/// the baotou and langtou prefabs.
	/// </summary>
	public UnityEngine.GameObject[] yaoshuiPre;

	/// <summary>
	/// Stock rolled by NewLootContent in Start. Tab 1 copies it into inventory, and DesInved nulls
	/// the taken slot whenever tab 2 is not showing.
	/// </summary>
	private InventoryItem[] contentArray;

	public LootTable lootArray;

	private Inventorymaker InvMake;

	/// <summary>
	/// Shelf entry chosen by Type0–Type5. Entries 0–3 are bought with gold in YSgoumai, and entries
	/// 4 and 5 cost 200 bloodstone.
	/// </summary>
	public int YStype;

	/// <summary>
	/// Quantity to buy, from 1 to 100. It resets to 1 on every type change and after a successful
	/// gold purchase.
	/// </summary>
	public int YSnum;

	public UnityEngine.GameObject YSui;

	public SpriteText YStext;

	public SpriteText YSxinxi;

	public PotionManage PPotionM;

	public UnityEngine.GameObject wuqizu;

	public UnityEngine.Color colan;

	public UnityEngine.Color cozi;

	public UnityEngine.Color colv;

	public UnityEngine.Color cobai;

	public UnityEngine.Color cocheng;

	public UnityEngine.GameObject bagxinxiobj;

	/// <summary>
	/// Item IDs that GetItem refuses to move into Sellinventory.
	/// </summary>
	public int[] TaskObjID;

	/// <summary>
	/// Replaces the tooltip for items whose first ID digit is 5 or 6. The index is the first and
	/// third ID digits read as a two-digit number, so only entries 50 to 69 are reachable.
	/// </summary>
	public string[] MainTaskText;

	/// <summary>
	/// Four objects toggled in pairs: 0 and 1 follow the PetCat flag and PetSelect 1, while 2 and 3
	/// follow the PetWolf flag and PetSelect 2.
	/// </summary>
	public UnityEngine.GameObject[] PetObj;

	public UnityEngine.GameObject[] PetPre;

	public UnityEngine.Transform Pet;

	public UnityEngine.GameObject[] baotou;

	public UnityEngine.GameObject[] langtou;

	private int qian;

	public SpriteText Bagxinxi;

	public string Name;

	public string Species;

	public string Location;

	public string Attack;

	public string Defense;

	public string Special;

	/// <summary>
	/// Last computed gold value, written by Information and ItemProperties and returned by
	/// ItemProperties.
	/// </summary>
	public int rem;

	public int num;

	public UnityEngine.Color namecolor;

	public SellInventory()
	{
	}

	public virtual void Awake()
	{
		// Sized by inventoryLength, but AddSelled and GetInv(2) only touch indices 0–8.
		this.Sellinventory = new InventoryItem[this.inventoryLength];
		this.InvMake = (Inventorymaker)UnityEngine.Object.FindObjectOfType(typeof(Inventorymaker));
		this.YSnum = 1;
		if (this.YStext != null)
		{
			this.YStext.Text = this.YSnum.ToString();
		}
	}

	public virtual void Start()
	{
		// Pet objects are only set up in loaded level 5, the same level GetInv requires.
		if (UnityEngine.Application.loadedLevel == 5)
		{
			this.GetPet();
		}
		// The stock is rolled once per Start, and later tab-1 draws reuse it rather than rolling
		// again.
		this.contentArray = this.NewLootContent();
		if (this.bagxinxiobj != null)
		{
			this.bagxinxiobj.SetActiveRecursively(false);
		}
		this.PPotionM = (PotionManage)UnityEngine.Object.FindObjectOfType(typeof(PotionManage));
	}

	public virtual void GetPet()
	{
		// A PetWolf flag of 0 uses icon langtou[0] and enables PetObj[3]. Once the flag is set,
		// langtou[1] is used and PetObj[2] is enabled unless the wolf is the current PetSelect;
		// the cat block below mirrors this.
		if (UnityEngine.PlayerPrefs.GetInt("PetWolf", 0) == 0)
		{
			this.yaoshuiPre[5] = this.langtou[0];
			this.PetObj[3].SetActiveRecursively(true);
			this.PetObj[2].SetActiveRecursively(false);
		}
		else
		{
			this.yaoshuiPre[5] = this.langtou[1];
			if (SpawnPrefab2.PetSelect != 2)
			{
				this.PetObj[2].SetActiveRecursively(true);
			}
			this.PetObj[3].SetActiveRecursively(false);
		}
		if (UnityEngine.PlayerPrefs.GetInt("PetCat", 0) == 0)
		{
			this.yaoshuiPre[4] = this.baotou[0];
			this.PetObj[1].SetActiveRecursively(true);
			this.PetObj[0].SetActiveRecursively(false);
		}
		else
		{
			this.yaoshuiPre[4] = this.baotou[1];
			if (SpawnPrefab2.PetSelect != 1)
			{
				this.PetObj[0].SetActiveRecursively(true);
			}
			this.PetObj[1].SetActiveRecursively(false);
		}
		// With SpawnPrefab2.cooper set, both pet icons use index 1 whatever the flags say.
		if (SpawnPrefab2.cooper)
		{
			this.yaoshuiPre[4] = this.baotou[1];
			this.yaoshuiPre[5] = this.langtou[1];
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Rebuilds the panel for tab i (1, 2 or 3) and does nothing outside level 5 or for other
	/// values. Branches 1 and 3 loop over inventory.Length, so Invpre, InviconPos and yaoshuiPre
	/// need at least that many entries.
	/// </summary>
	public virtual void GetInv(int i)
	{
		if (UnityEngine.Application.loadedLevel == 5)
		{
			this.trans.liangUp();
			if (i == 1)
			{
				if (this.wuqizu != null && !this.wuqizu.active)
				{
					this.wuqizu.SetActiveRecursively(true);
				}
				this.lootArray = (LootTable)UnityEngine.Object.FindObjectOfType(typeof(LootTable));
				// Rebuilt from contentArray each time, which is why DesInved also nulls the
				// contentArray slot when tab 2 is not showing.
				this.inventory = new InventoryItem[this.inventoryLength];
				if (this.EZProperty != null)
				{
					this.EZProperty.Text = string.Empty;
				}
				this.@using = "wuqi";
				// contentArray has 9 entries, so this needs inventoryLength of at least 9. A null
				// stock entry leaves its slot empty.
				for (int I = 0; I < this.contentArray.Length; I += 1)
				{
					if (this.contentArray[I] != null)
					{
						this.inventory[I] = this.contentArray[I];
					}
				}
				this.slotIndex = 0;
				while (this.slotIndex < this.inventory.Length)
				{
					if (this.Invpre[this.slotIndex] != null)
					{
						Destroy(this.Invpre[this.slotIndex]);
					}
					if (this.inventory[this.slotIndex] != null)
					{
						// Clicking the icon calls GetItem on srans. The icon's iconfollow receives
						// its slot ID, the item ID, references to the three panels and mairu.
						this.Invpre[this.slotIndex] = (UnityEngine.GameObject)Instantiate(this.inventory[this.slotIndex].EZicon);
						this.Invpre[this.slotIndex].transform.parent = this.InviconPos[this.slotIndex];
						this.Invpre[this.slotIndex].transform.localPosition = new UnityEngine.Vector3(0, 0, -1);
						this.UIbutton = (UIButton)this.Invpre[this.slotIndex].GetComponent(typeof(UIButton));
						this.UIbutton.scriptWithMethodToInvoke = this.srans;
						this.UIbutton.methodToInvoke = "GetItem";
						this.invOn = (iconfollow)this.Invpre[this.slotIndex].GetComponent(typeof(iconfollow));
						this.invOn.cangkupre = this.crans;
						this.invOn.Selectpre = this.trans;
						this.invOn.salepre = this.srans;
						this.invOn.mairu = this.mairu;
						this.invOn.ID = this.slotIndex;
						this.invOn.myname = "sel";
						this.invOn.Belong = "sale";
						this.invOn.num = this.inventory[this.slotIndex].itemID;
					}
					this.slotIndex += 1;
				}
				if (this.YSui != null && this.YSui.active)
				{
					this.YSui.SetActiveRecursively(false);
				}
			}
			if (i == 2)
			{
				if (!this.wuqizu.active)
				{
					this.wuqizu.SetActiveRecursively(true);
				}
				this.EZProperty.Text = string.Empty;
				this.@using = "maichu";
				this.slotIndex = 0;
				// Copies the first 9 Sellinventory entries into inventory, which must already be
				// allocated; tab 1 allocates it.
				while (this.slotIndex < 9)
				{
					if (this.Invpre[this.slotIndex] != null)
					{
						Destroy(this.Invpre[this.slotIndex]);
					}
					this.inventory[this.slotIndex] = this.Sellinventory[this.slotIndex];
					if (this.inventory[this.slotIndex] != null)
					{
						this.Invpre[this.slotIndex] = (UnityEngine.GameObject)Instantiate(this.inventory[this.slotIndex].EZicon);
						this.Invpre[this.slotIndex].transform.parent = this.InviconPos[this.slotIndex];
						this.Invpre[this.slotIndex].transform.localPosition = new UnityEngine.Vector3(0, 0, -1);
						this.UIbutton = (UIButton)this.Invpre[this.slotIndex].GetComponent(typeof(UIButton));
						this.UIbutton.scriptWithMethodToInvoke = this.srans;
						this.UIbutton.methodToInvoke = "GetItem";
						this.invOn = (iconfollow)this.Invpre[this.slotIndex].GetComponent(typeof(iconfollow));
						this.invOn.cangkupre = this.crans;
						this.invOn.Selectpre = this.trans;
						this.invOn.salepre = this.srans;
						this.invOn.mairu = this.mairu;
						this.invOn.ID = this.slotIndex;
						this.invOn.myname = "sel";
						this.invOn.Belong = "sale";
						this.invOn.num = this.inventory[this.slotIndex].itemID;
					}
					this.slotIndex += 1;
				}
				if (this.YSui.active)
				{
					this.YSui.SetActiveRecursively(false);
				}
			}
			if (i == 3)
			{
				if (this.wuqizu.active)
				{
					this.wuqizu.SetActiveRecursively(false);
				}
				this.@using = "yaoshui";
				this.YSnum = 1;
				this.YStext.Text = this.YSnum.ToString();
				// Re-shows the description for the YStype still selected, so reopening the tab
				// keeps the last choice while YSnum drops back to 1.
				if (this.YStype == 0)
				{
					this.YSxinxi.Text = "微型治疗药水 : \n回复500点生命值 .\n金币 : 50";
				}
				if (this.YStype == 1)
				{
					this.YSxinxi.Text = "治疗药水 : \n回复2000点生命值。 \n金币 : 200";
				}
				if (this.YStype == 2)
				{
					this.YSxinxi.Text = "怒气药水 : \n增加100点怒气值。\n金币 : 100";
				}
				if (this.YStype == 3)
				{
					this.YSxinxi.Text = "传送卷轴:\n制造一个传送门，通过传送门能使你快速回到营地，你也可以通过营地的传送门回到初始地点。\n金币 : 200";
				}
				this.slotIndex = 0;
				while (this.slotIndex < this.inventory.Length)
				{
					if (this.Invpre[this.slotIndex] != null)
					{
						Destroy(this.Invpre[this.slotIndex]);
					}
					if (this.yaoshuiPre[this.slotIndex] != null)
					{
						this.Invpre[this.slotIndex] = (UnityEngine.GameObject)Instantiate(this.yaoshuiPre[this.slotIndex]);
						this.Invpre[this.slotIndex].transform.parent = this.InviconPos[this.slotIndex];
						this.Invpre[this.slotIndex].transform.localPosition = new UnityEngine.Vector3(0, 0, -1);
						this.UIbutton = (UIButton)this.Invpre[this.slotIndex].GetComponent(typeof(UIButton));
						this.UIbutton.scriptWithMethodToInvoke = this.srans;
						// Slot n calls Typen on srans, so shelf slots 0–5 map to Type0–Type5 and
						// YStype follows the slot index.
						this.UIbutton.methodToInvoke = "Type" + this.slotIndex;
					}
					this.slotIndex += 1;
				}
				if (!this.YSui.active)
				{
					this.YSui.SetActiveRecursively(true);
				}
				this.trans.liangDown("sel", this.YStype);
			}
		}
	}

	/// <summary>
	/// Buys YSnum of the selected shelf entry. Gold entries cost YSnum times 50, 200, 100 or 200
	/// for types 0–3; for example, YSnum 3 of type 1 costs 600, and 600 is withdrawn before
	/// AddHPotion(3) is called.
	/// </summary>
	public virtual void YSgoumai()
	{
		if (this.YStype == 0)
		{
			this.qian = this.YSnum * 50;
			if (this.PS.money >= this.qian)
			{
				// AddMoney takes a signed amount, so the cost is negated to withdraw it.
				this.qian *= -1;
				this.PS.AddMoney(this.qian);
				this.PPotionM.AddMHPotion(this.YSnum);
				this.YSnum = 1;
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的金币."));
			}
		}
		if (this.YStype == 1)
		{
			this.qian = this.YSnum * 200;
			if (this.PS.money >= this.qian)
			{
				this.qian *= -1;
				this.PS.AddMoney(this.qian);
				this.PPotionM.AddHPotion(this.YSnum);
				this.YSnum = 1;
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的金币."));
			}
		}
		if (this.YStype == 2)
		{
			this.qian = this.YSnum * 100;
			if (this.PS.money >= this.qian)
			{
				this.qian *= -1;
				this.PS.AddMoney(this.qian);
				this.PPotionM.AddRPotion(this.YSnum);
				this.YSnum = 1;
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的金币."));
			}
		}
		if (this.YStype == 3)
		{
			this.qian = this.YSnum * 200;
			if (this.PS.money >= this.qian)
			{
				this.qian *= -1;
				this.PS.AddMoney(this.qian);
				this.PPotionM.AddTRoll(this.YSnum);
				this.YSnum = 1;
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的金币."));
			}
		}
		if (this.YStype == 5)
		{
			// A wolf can be bought once: the PetWolf flag blocks a second purchase, and cooper
			// blocks buying at all.
			if (UnityEngine.PlayerPrefs.GetInt("PetWolf", 0) == 0 && !SpawnPrefab2.cooper)
			{
				if (this.PS.bloodstone >= 200)
				{
					this.PS.AddBloodStone(-200);
					// SetPet runs as a coroutine, so the flag below is written before the pet's
					// playerID is assigned a frame later.
					this.StartCoroutine_Auto(this.SetPet(2));
					UnityEngine.PlayerPrefs.SetInt("PetWolf", 1);
					UnityEngine.MonoBehaviour.print("fu zhi lan");
				}
				else
				{
					this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的血石!"));
				}
			}
			else if (SpawnPrefab2.cooper)
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("你不能这么做."));
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("你拥有了一只狼"));
			}
		}
		if (this.YStype == 4)
		{
			if (UnityEngine.PlayerPrefs.GetInt("PetCat", 0) == 0 && !SpawnPrefab2.cooper)
			{
				if (this.PS.bloodstone >= 200)
				{
					this.PS.AddBloodStone(-200);
					this.StartCoroutine_Auto(this.SetPet(1));
					UnityEngine.PlayerPrefs.SetInt("PetCat", 1);
					UnityEngine.MonoBehaviour.print("fu zhi bao");
				}
				else
				{
					this.deb.StartCoroutine_Auto(this.deb.Deb("没有足够的血石!"));
				}
			}
			else if (SpawnPrefab2.cooper)
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("你不能这么做."));
			}
			else
			{
				this.deb.StartCoroutine_Auto(this.deb.Deb("你拥有了一只黑豹"));
			}
		}
		// Runs after every branch, purchase or not, and shows YSnum, which is back to 1 after a
		// successful gold purchase.
		this.UIL.StartCoroutine_Auto(this.UIL.GetSelectXP());
		this.YStext.Text = this.YSnum.ToString();
	}

	/// <summary>
	/// Replaces the current pet with pet i (1 or 2), spawned through Network.Instantiate two units
	/// along -x from PS's position. The PetObj of the previously selected pet is re-enabled first,
	/// then the new pet's shelf icon switches to its index-1 prefab and tab 3 is redrawn.
	/// </summary>
	public virtual IEnumerator SetPet(int i)
	{
		SpawnPrefab2 SP;
		SP = (SpawnPrefab2)UnityEngine.Object.FindObjectOfType(typeof(SpawnPrefab2));
		if (this.Pet != null)
		{
			Destroy(this.Pet.gameObject);
		}
		SP.DesPet();
		if (SpawnPrefab2.PetSelect == 1)
		{
			this.PetObj[0].SetActiveRecursively(true);
		}
		else
		{
			if (SpawnPrefab2.PetSelect == 2)
			{
				this.PetObj[2].SetActiveRecursively(true);
			}
		}
		if (i == 1)
		{
			this.Pet = ((UnityEngine.GameObject)UnityEngine.Network.Instantiate(this.PetPre[0], this.PS.gameObject.transform.position - UnityEngine.Vector3.right * 2, this.transform.rotation, 0)).transform;
			this.yaoshuiPre[4] = this.baotou[1];
			this.GetInv(3);
			// playerID on the PrivateStatusPet is set on the next frame, from the spawned pet's
			// instance ID.
			yield return null;
			((PrivateStatusPet)this.Pet.GetComponent(typeof(PrivateStatusPet))).playerID = this.Pet.GetInstanceID();
			SpawnPrefab2.PetSelect = 1;
			this.PetObj[1].SetActiveRecursively(false);
		}
		if (i == 2)
		{
			this.Pet = ((UnityEngine.GameObject)UnityEngine.Network.Instantiate(this.PetPre[1], this.PS.gameObject.transform.position - UnityEngine.Vector3.right * 2, this.transform.rotation, 0)).transform;
			this.yaoshuiPre[5] = this.langtou[1];
			this.GetInv(3);
			yield return null;
			((PrivateStatusPet)this.Pet.GetComponent(typeof(PrivateStatusPet))).playerID = this.Pet.GetInstanceID();
			SpawnPrefab2.PetSelect = 2;
			this.PetObj[3].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Performs the same swap as SetPet without changing icons or flags. It calls Paus.PetGensui
	/// first, then disables PetObj[0] or PetObj[2] for the chosen index, which the swap step just
	/// re-enabled when the same pet is picked again.
	/// </summary>
	public virtual IEnumerator SelectPet(int i)
	{
		// Pause is looked up on first use and cached.
		if (this.Paus == null)
		{
			this.Paus = (Pause)UnityEngine.Object.FindObjectOfType(typeof(Pause));
		}
		SpawnPrefab2 SP;
		SP = (SpawnPrefab2)UnityEngine.Object.FindObjectOfType(typeof(SpawnPrefab2));
		if (this.Pet != null)
		{
			Destroy(this.Pet.gameObject);
		}
		SP.DesPet();
		if (SpawnPrefab2.PetSelect == 1)
		{
			this.PetObj[0].SetActiveRecursively(true);
		}
		else
		{
			if (SpawnPrefab2.PetSelect == 2)
			{
				this.PetObj[2].SetActiveRecursively(true);
			}
		}
		if (i == 1)
		{
			this.Paus.PetGensui();
			this.Pet = ((UnityEngine.GameObject)UnityEngine.Network.Instantiate(this.PetPre[0], this.PS.gameObject.transform.position - UnityEngine.Vector3.right * 2, this.transform.rotation, 0)).transform;
			yield return null;
			((PrivateStatusPet)this.Pet.GetComponent(typeof(PrivateStatusPet))).playerID = this.Pet.GetInstanceID();
			SpawnPrefab2.PetSelect = 1;
			this.PetObj[0].SetActiveRecursively(false);
		}
		if (i == 2)
		{
			this.Paus.PetGensui();
			this.Pet = ((UnityEngine.GameObject)UnityEngine.Network.Instantiate(this.PetPre[1], this.PS.gameObject.transform.position - UnityEngine.Vector3.right * 2, this.transform.rotation, 0)).transform;
			yield return null;
			((PrivateStatusPet)this.Pet.GetComponent(typeof(PrivateStatusPet))).playerID = this.Pet.GetInstanceID();
			SpawnPrefab2.PetSelect = 2;
			this.PetObj[2].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Type0–Type5 are the shelf buttons wired in GetInv(3). Each sets YStype, resets YSnum to 1
	/// and shows that entry's description.
	/// </summary>
	public virtual void Type0()
	{
		this.YStype = 0;
		this.YSnum = 1;
		this.trans.liangDown("sel", 0);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "微型治疗药水 : \n回复500点生命值 .\n金币 : 50";
	}

	public virtual void Type1()
	{
		this.YStype = 1;
		this.YSnum = 1;
		this.trans.liangDown("sel", 1);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "治疗药水 : \n回复2000点生命值。 \n金币 : 200";
	}

	public virtual void Type2()
	{
		this.YStype = 2;
		this.YSnum = 1;
		this.trans.liangDown("sel", 2);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "怒气药水 : \n增加100点怒气值。\n金币 : 100";
	}

	public virtual void Type3()
	{
		this.YStype = 3;
		this.YSnum = 1;
		this.trans.liangDown("sel", 3);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "传送卷轴:\n制造一个传送门，通过传送门能使你快速回到营地，你也可以通过营地的传送门回到初始地点。\n金币 : 200";
	}

	public virtual void Type4()
	{
		this.YStype = 4;
		this.YSnum = 1;
		this.trans.liangDown("sel", 4);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "购买一只黑豹作为你的宠物帮助你战斗，\n花费200血石。";
	}

	public virtual void Type5()
	{
		this.YStype = 5;
		this.YSnum = 1;
		this.trans.liangDown("sel", 5);
		this.YStext.Text = this.YSnum.ToString();
		this.YSxinxi.Text = "购买一只灰狼作为你的宠物帮助你战斗，\n花费200血石。";
	}

	public virtual void YSjia()
	{
		// Quantity stops at 100 and stays at 1 for pets (types 4 and 5).
		if (this.YSnum < 100 && this.YStype < 4)
		{
			this.YSnum += 1;
		}
		this.YStext.Text = this.YSnum.ToString();
	}

	public virtual void YSjian()
	{
		if (this.YSnum > 1)
		{
			this.YSnum -= 1;
		}
		this.YStext.Text = this.YSnum.ToString();
	}

	/// <summary>
	/// For "ON", shows the tooltip of item InvpreNUM in every assigned panel; for "OFF", clears the
	/// panels and sets their color to cobai. Any other string changes only the grade read. FindItem
	/// must return an item whose ID has at least six digits.
	/// </summary>
	public virtual void GetProperty(string str)
	{
		InventoryItem item;
		item = null;
		item = this.InvMake.FindItem(this.InvpreNUM, item);
		int grade;
		grade = UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(4, 1)) + UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(5, 1));
		if (str == "ON")
		{
			if (this.EZProperty != null)
			{
				this.EZProperty.Text = this.Information(item);
			}
			if (this.EZcangkuxinxi != null)
			{
				this.EZcangkuxinxi.Text = this.Information(item);
			}
			if (this.Bagxinxi != null)
			{
				this.Bagxinxi.Text = this.Information(item);
			}
		}
		if (str == "OFF")
		{
			if (this.EZProperty != null)
			{
				this.EZProperty.Text = string.Empty;
				this.EZProperty.Color = this.cobai;
			}
			if (this.EZcangkuxinxi != null)
			{
				this.EZcangkuxinxi.Text = string.Empty;
				this.EZcangkuxinxi.Color = this.cobai;
			}
			if (this.Bagxinxi != null)
			{
				this.Bagxinxi.Text = string.Empty;
				this.Bagxinxi.Color = this.cobai;
			}
		}
	}

	/// <summary>
	/// Builds the tooltip for item, or returns null for a null item. Each call samples the mouse,
	/// so a click inside lan[0] or lan[1] in the same frame flips chu2 before any price is written.
	/// </summary>
	public virtual string Information(InventoryItem item)
	{
		this.pos = UnityEngine.Input.mousePosition;
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			if (this.lan[0] != null)
			{
				if (this.lan[0].GetScreenRect().Contains(this.pos))
				{
					this.chu2 = true;
				}
			}
			if (this.lan[1] != null)
			{
				if (this.lan[1].GetScreenRect().Contains(this.pos))
				{
					this.chu2 = false;
				}
			}
		}
		string infor;
		infor = null;
		int grade;
		if (item != null)
		{
			this.Location = Convert.ToString(item.slotType);
			this.Name = item.itemName;
			// Grade is the sum of ID digits 4 and 5 (0-based). For example, ID 100089 gives 8 + 9
			// = 17 and is colored cozi; 18 is cocheng, 11–15 colan, 6–10 colv, and anything else
			// cobai.
			grade = UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(4, 1)) + UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(5, 1));
			if (grade == 16 || grade == 17)
			{
				this.namecolor = this.cozi;
			}
			else if (grade == 18)
			{
				this.namecolor = this.cocheng;
			}
			else if (grade > 10 && grade <= 15)
			{
				this.namecolor = this.colan;
			}
			else if (grade > 5 && grade <= 10)
			{
				this.namecolor = this.colv;
			}
			else
			{
				this.namecolor = this.cobai;
			}
			// Empty-slot items are described as weapons. An unmatched weapon or slot type leaves
			// infor null.
			if (item.slotType == SlotType.Hand || item.slotType == SlotType.Empty)
			{
				WeaponType weapon = item.weaponType;
				if (weapon == WeaponType.jiandun)
				{
					// Example with level 10, quality 2 and itemAmmont 3: value 500 + 200 = 700
					// (175 with chu2), and damage 50 + 15 + 10 = 75 after the cast truncates.
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)(item.itemLevel * 5 + item.itemAmmont * 5 + item.itemQuality * item.itemLevel * 0.5f);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					// The colors enter the string through their ToString text, placed before the
					// name and before the body.
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 :  剑盾组合" + "\n需要等级 : " + item.itemLevel + "\n伤害 : " + this.Attack + "\n特殊能力 : 增加 " + this.Special + " 点防御值" + "\n金币 : " + this.rem;
				}
				else if (weapon == WeaponType.shuangdao)
				{
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)(item.itemLevel * 6 + item.itemQuality * item.itemLevel * 0.6f);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont + item.itemQuality;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 双剑" + "\n需要等级 : " + item.itemLevel + "\n伤害 : " + this.Attack + "\n特殊能力 : 在击中的时候恢复 " + this.Special + " 点生命." + "\n金币 : " + this.rem;
				}
				else if (weapon == WeaponType.dajian)
				{
					this.rem = item.itemLevel * 60 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)(item.itemLevel * 7 + item.itemAmmont + item.itemQuality * item.itemLevel * 0.6f);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 长剑" + "\n需要等级 : " + item.itemLevel + "\n伤害 : " + this.Attack + "\n特殊能力 : 增加 " + this.Special + " 点额外伤害." + "\n金币 : " + this.rem;
				}
				else if (weapon == WeaponType.hammer)
				{
					this.rem = item.itemLevel * 60 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)(item.itemLevel * 7 + item.itemQuality * item.itemLevel * 0.6f);
					this.Attack = Convert.ToString(this.num);
					this.num = (int)(item.itemAmmont + item.itemQuality * 0.5f);
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 战锤" + "\n需要等级 : " + item.itemLevel + "\n伤害 : " + this.Attack + "\n特殊能力 : 在击中的时候增加 " + this.Special + " 秒硬直时间。" + "\n金币 : " + this.rem;
				}
			}
			else
			{
				SlotType slot = item.slotType;
				if (slot == SlotType.Helmet)
				{
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
					// Float math is truncated by the cast: level 10 and quality 2 give (3 + 1.6) ×
					// 10 = 46.
					this.num = (int)((item.itemLevel * 0.3f + item.itemQuality * 0.8f) * 10);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 头盔" + "\n需要等级 : " + item.itemLevel + "\n防御 : " + this.Attack + "\n特殊能力 : 增加最大怒气值 " + this.Special + " 点" + "\n金币 : " + this.rem;
				}
				else if (slot == SlotType.Chest)
				{
					this.rem = item.itemLevel * 70 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)((item.itemLevel * 0.4f + item.itemQuality) * 10);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 护肩" + "\n需要等级 : " + item.itemLevel + "\n防御 : " + this.Attack + "\n特殊能力 :  增加最大生命值 " + this.Special + " 点" + "\n金币 : " + this.rem;
				}
				else if (slot == SlotType.Wrist)
				{
					this.rem = item.itemLevel * 40 + item.itemQuality * item.itemLevel * 10;
					this.num = (int)((item.itemLevel * 0.2f + item.itemQuality * 0.6f) * 10);
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num);
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : 护手" + "\n需要等级 : " + item.itemLevel + "\n防御 : " + this.Attack + "\n特殊能力 : 增加 " + this.Special + " 点生命恢复能力。" + "\n金币 : " + this.rem;
				}
				else if (slot == SlotType.Expendable)
				{
					// Expendables are priced at level × 120 with no quality term.
					this.rem = item.itemLevel * 120;
					this.num = item.itemLevel * 18;
					this.Attack = Convert.ToString(this.num);
					this.num = item.itemAmmont;
					this.Special = Convert.ToString(this.num) + " HP";
					if (this.chu2)
					{
						this.rem /= 4;
					}
					infor = this.namecolor + this.Name + UnityEngine.Color.white + "\n种类 : Expendable" + "\n需要等级 : " + item.itemLevel + "\n特殊能力 : +" + this.Special + " stamina recovery" + "\n金币 : " + this.rem;
				}
			}
			// A first ID digit other than 1 or 3 prefixes the tooltip with a fixed marker string.
			if (UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1)) != 1 && UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1)) != 3)
			{
				infor = " 损坏的 " + infor;
			}
			int stoneGrade;
			// The bloodstone amount depends on grade: 14–15 gives level/4+1, 16–17 gives level/2+1
			// and 18 gives level+1, and each divisor doubles with chu2. For example, grade 16 at
			// level 10 shows 6, or 3 with chu2.
			stoneGrade = UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(4, 1)) + UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(5, 1));
			if (stoneGrade == 14 || stoneGrade == 15)
			{
				if (!this.chu2)
				{
					infor = infor + "血石 : " + (item.itemLevel / 4 + 1);
				}
				else
				{
					infor = infor + "血石 : " + (item.itemLevel / 8 + 1);
				}
			}
			if (stoneGrade == 16 || stoneGrade == 17)
			{
				if (!this.chu2)
				{
					infor = infor + "血石 : " + (item.itemLevel / 2 + 1);
				}
				else
				{
					infor = infor + "血石 : " + (item.itemLevel / 4 + 1);
				}
			}
			if (stoneGrade == 18)
			{
				if (!this.chu2)
				{
					infor = infor + "血石 : " + (item.itemLevel + 1);
				}
				else
				{
					infor = infor + "血石 : " + (item.itemLevel / 2 + 1);
				}
			}
			// First digits 5 and 6 replace the whole text with a MainTaskText entry; for example,
			// ID 502xxx reads "5" + "2" as index 52. Digit 9 replaces it with a fixed line. Both
			// run after pricing, so they override it.
			if (UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1)) == 5 || UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1)) == 6)
			{
				infor = this.MainTaskText[UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1) + Convert.ToString(item.itemID).Substring(2, 1))];
			}
			if (UnityBuiltins.parseInt(Convert.ToString(item.itemID).Substring(0, 1)) == 9)
			{
				infor = "强力炸弹能炸开挡在路上的石头让你到达其他地图";
			}
		}
		return infor;
	}

	/// <summary>
	/// Returns the full gold value of an item and caches it in rem, priced as Information prices
	/// it (Empty-slot items as weapons). A null item returns whatever rem held from the previous
	/// call; an item of no priced slot or weapon type is worth 0.
	/// </summary>
	public virtual int ItemProperties(InventoryItem item)
	{
		if (item != null)
		{
			this.rem = 0;
			if (item.slotType == SlotType.Hand || item.slotType == SlotType.Empty)
			{
				WeaponType weapon = item.weaponType;
				if (weapon == WeaponType.jiandun)
				{
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
				}
				else if (weapon == WeaponType.shuangdao)
				{
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
				}
				else if (weapon == WeaponType.dajian)
				{
					this.rem = item.itemLevel * 60 + item.itemQuality * item.itemLevel * 10;
				}
				else if (weapon == WeaponType.hammer)
				{
					this.rem = item.itemLevel * 60 + item.itemQuality * item.itemLevel * 10;
				}
			}
			else
			{
				SlotType slot = item.slotType;
				if (slot == SlotType.Helmet)
				{
					this.rem = item.itemLevel * 50 + item.itemQuality * item.itemLevel * 10;
				}
				else if (slot == SlotType.Chest)
				{
					this.rem = item.itemLevel * 70 + item.itemQuality * item.itemLevel * 10;
				}
				else if (slot == SlotType.Wrist)
				{
					this.rem = item.itemLevel * 40 + item.itemQuality * item.itemLevel * 10;
				}
				else if (slot == SlotType.Expendable)
				{
					this.rem = item.itemLevel * 120;
				}
			}
		}
		return this.rem;
	}

	/// <summary>
	/// Acts on the icon or item named by InvpreID, InvpreNAME and InvpreNUM. Any other InvpreNAME
	/// does nothing.
	/// </summary>
	public virtual void GetItem()
	{
		iconfollow IFSel;
		IFSel = null;
		if (this.InvpreNAME == "sel")
		{
			IFSel = (iconfollow)this.Invpre[this.InvpreID].GetComponent(typeof(iconfollow));
			// Starts the icon following from its current world position.
			IFSel.weizhi = this.Invpre[this.InvpreID].transform.position;
			IFSel.gensui = true;
		}
		if (this.InvpreNAME == "inv")
		{
			InventoryItem item;
			item = null;
			item = this.InvMake.FindItem(this.InvpreNUM, item);
			int I = 0;
			// A task item ends the method with a message before AddSelled runs, so nothing is
			// credited.
			while (I < this.TaskObjID.Length)
			{
				if (item.itemID == this.TaskObjID[I])
				{
					this.deb.StartCoroutine_Auto(this.deb.Deb("我不能这么做."));
					return;
				}
				I += 1;
			}
			this.IsInvicon = this.AddSelled(item);
			if (this.IsInvicon)
			{
				// trans removes its bag entry only after a free slot was found.
				this.trans.DestroyBag();
			}
			if (this.@using == "maichu")
			{
				// Redraws only when the sold-items tab is showing, so the new entry appears at
				// once.
				this.GetInv(2);
			}
		}
	}

	/// <summary>
	/// Places item in the first null slot among 0–8 and credits a quarter of ItemProperties with
	/// integer division; a dajian of level 10 and quality 1, worth 700, credits 175. Grades 14–15,
	/// 16–17 and 18 also add level/8+1, level/4+1 or level/2+1 bloodstone. When all nine slots are
	/// taken, it shows a message and returns false. The item must be non-null with an ID of six
	/// digits or more.
	/// </summary>
	public virtual bool AddSelled(InventoryItem item)
	{
		this.slotIndex = 0;
		while (this.slotIndex < 9)
		{
			if (this.Sellinventory[this.slotIndex] == null)
			{
				this.Sellinventory[this.slotIndex] = item;
				this.PS.AddMoney(this.ItemProperties(this.Sellinventory[this.slotIndex]) / 4);
				int grade;
				grade = UnityBuiltins.parseInt(Convert.ToString(this.Sellinventory[this.slotIndex].itemID).Substring(4, 1)) + UnityBuiltins.parseInt(Convert.ToString(this.Sellinventory[this.slotIndex].itemID).Substring(5, 1));
				if (grade == 14 || grade == 15)
				{
					this.PS.AddBloodStone(this.Sellinventory[this.slotIndex].itemLevel / 8 + 1);
				}
				else if (grade == 16 || grade == 17)
				{
					this.PS.AddBloodStone(this.Sellinventory[this.slotIndex].itemLevel / 4 + 1);
				}
				else if (grade == 18)
				{
					this.PS.AddBloodStone(this.Sellinventory[this.slotIndex].itemLevel / 2 + 1);
				}
				return true;
			}
			this.slotIndex += 1;
		}
		this.deb.StartCoroutine_Auto(this.deb.Deb("商人包裹已满。"));
		return false;
	}

	public virtual void AddSelledpre()
	{
	}

	/// <summary>
	/// Takes back the item at InvpreID. It hides the tooltip, charges the full ItemProperties value
	/// and the non-chu2 bloodstone amount that Information shows, then destroys the icon. The slot
	/// must hold an item.
	/// </summary>
	public virtual void DesInved()
	{
		this.GetProperty("OFF");
		this.PS.AddMoney(-1 * this.ItemProperties(this.inventory[this.InvpreID]));
		int grade;
		grade = UnityBuiltins.parseInt(Convert.ToString(this.inventory[this.InvpreID].itemID).Substring(4, 1)) + UnityBuiltins.parseInt(Convert.ToString(this.inventory[this.InvpreID].itemID).Substring(5, 1));
		if (grade == 14 || grade == 15)
		{
			this.PS.AddBloodStone(-1 * (this.inventory[this.InvpreID].itemLevel / 4 + 1));
		}
		else if (grade == 16 || grade == 17)
		{
			this.PS.AddBloodStone(-1 * (this.inventory[this.InvpreID].itemLevel / 2 + 1));
		}
		else if (grade == 18)
		{
			this.PS.AddBloodStone(-1 * (this.inventory[this.InvpreID].itemLevel + 1));
		}
		Destroy(this.Invpre[this.InvpreID]);
		this.inventory[this.InvpreID] = null;
		// Only the sold-items tab clears the slot in Sellinventory. Buying from tab 1 takes the
		// item out of the rolled stock instead.
		if (this.@using == "maichu")
		{
			this.Sellinventory[this.InvpreID] = null;
		}
		else
		{
			this.contentArray[this.InvpreID] = null;
		}
	}

	/// <summary>
	/// Rolls nine stock items. Each pass asks LootTable for a new ItemID through SellItemID and
	/// resolves it through InvMake.FindItem.
	/// </summary>
	public virtual InventoryItem[] NewLootContent()
	{
		InventoryItem[] newContentArray;
		newContentArray = new InventoryItem[9];
		int I = 0;
		while (I < newContentArray.Length)
		{
			this.lootArray = (LootTable)UnityEngine.Object.FindObjectOfType(typeof(LootTable));
			this.lootArray.SellItemID();
			int id;
			id = this.lootArray.ItemID;
			InventoryItem item;
			item = null;
			// InvMake is looked up here if Awake has not already set it.
			if (this.InvMake == null)
			{
				this.InvMake = (Inventorymaker)UnityEngine.Object.FindObjectOfType(typeof(Inventorymaker));
			}
			item = this.InvMake.FindItem(id, item);
			newContentArray[I] = item;
			I += 1;
		}
		return newContentArray;
	}

	/// <summary>
	/// Fills nine entries from LootTable.ItemID without calling SellItemID, so each pass resolves
	/// whatever ID the table currently holds. InvMake must already be set.
	/// </summary>
	public virtual InventoryItem[] NewYaoshui()
	{
		InventoryItem[] newContentArray;
		newContentArray = new InventoryItem[9];
		int I = 0;
		while (I < newContentArray.Length)
		{
			this.lootArray = (LootTable)UnityEngine.Object.FindObjectOfType(typeof(LootTable));
			int id;
			id = this.lootArray.ItemID;
			InventoryItem item;
			item = null;
			item = this.InvMake.FindItem(id, item);
			UnityEngine.MonoBehaviour.print("yao\tshui");
			newContentArray[I] = item;
			I += 1;
		}
		return newContentArray;
	}

	public virtual void Main()
	{
	}
}

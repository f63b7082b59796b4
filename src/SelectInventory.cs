/*
 * Keeps one character's bag (inventory) and four equipment slots (equipped), saving them to
 * PlayerPrefs under "PI" and "PE" keys. For each filled slot it builds a clickable icon from the
 * item's EZicon prefab. Each icon's UIButton calls GetItem, or Nothecheng for the upgrade preview,
 * on trans, and its iconfollow links back to this component, crans and srans. InvpreID, InvpreNUM,
 * InvpreNAME and InvprebagID are shared state that the selection paths read and GetItem dispatches
 * on. AwakeInv must run first, since it rebuilds both arrays from saved ids and hands equipped to
 * the player's weapon components. Upgrade, sell, discard, equip, swap and storage paths rewrite
 * slots and save, and liangDown places the selection marker.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class SelectInventory : MonoBehaviour
{
	//详细面板选中物品头像的名字位置
	public Transform[] SeliconPos;
	//选中物品的头像
	public GameObject[] Invicon;
	//背包图标位置
	public Transform[] InviconPos;
	/// <summary>
	/// Every icon built here gets trans as its button's scriptWithMethodToInvoke and as its
	/// iconfollow's Selectpre, so icon clicks come back to whichever SelectInventory this field
	/// references.
	/// </summary>
	public SelectInventory trans;
	/// <summary>
	/// When crans is set, AwakeInv has it and srans load their own contents before the bag is
	/// rebuilt; bag icons receive it as cangkupre, and movecang hands items to it.
	/// </summary>
	public CangKuInventory crans;
	public SellInventory srans;
	//背包道具的预制
	public GameObject[] Invpre;
	//选中背包道具的ID
	public int InvpreID;
	//选中背包道具的NUM
	public int InvpreNUM;
	//选中背包道具的NAME（是什么container）
	public string InvpreNAME;
	//选中背包道具要交换的ID
	public int InvprebagID;
	public GameObject[] Equicon;
	//身上物品头像的位置
	public Transform[] EquiconPos;
	//身上道具的预制
	public GameObject[] Equpre;
	//仓库物品头像的位置
	public Transform[] CangiconPos;
	//按钮
	public UIButton UIbutton;
	//图标监视器
	public iconfollow invOn;
	//声音监视器
	public Sound sound;
	//UI的摄像机
	public Camera UICamera;
	/// <summary>
	/// Index 0 serves Hand and Empty items, 1 Chest, 2 Helmet and 3 Wrist; each icon receives only
	/// the entry for its item's slot type, at the same iconGUI index.
	/// </summary>
	public GUITexture[] iconhand;
	public GUITexture iconbody;
	/// <summary>
	/// Nine entries are copied into every icon's iconbag (and iconcang for bag and pickup icons),
	/// so both arrays need at least nine elements.
	/// </summary>
	public GUITexture[] iconbag;
	public GUITexture[] iconpick;
	public GUITexture[] iconcang;
	public GUITexture iconxiaohao;
    public GUITexture DesmaiPic;
	public GUITexture icondes;
	public GUITexture iconhecheng;
	//拾取物品的信息
	public InventoryItem[] picinv;
	public GameObject[] picpre;
	public GameObject[] Picicon;
	public Transform[] PiciconPos;
	private SelectWeapon sw;
	private WeaponSelect ws;
	private WeaponSelectNet wsn;
	private GameObject[] targets;
	private InventoryItem invm;
	/// <summary>
	/// Found on demand by DesInved and Desmai when it has not been assigned.
	/// </summary>
	public UIControlLoader UIL;
	public int a;
	//选中的图片白色效果
	public GUITexture selled;
	//选中物品效果
	public Transform liang;
	public Transform liangred;
	//提示文字预制
	public DebugText deb;
	/// <summary>
	/// Loaded from PlayerPrefs keys made of the player id, a weapon word and "0"; a value of zero
	/// keeps that hand weapon type from being equipped or loaded.
	/// </summary>
	private int shuangjianLevel;
	private int juchuiLevel;
	private int dajianLevel;
	//合成的道具
	public InventoryItem HCinventory;
	/// <summary>
	/// The single upgrade preview icon; addhecheng replaces it, and Nothecheng and a successful
	/// Ishecheng destroy it.
	/// </summary>
	public GameObject HCpre;
	public Transform HCpos;
	/// <summary>
	/// Bag index of the item shown in the upgrade panel; addhecheng copies it from InvpreID, and
	/// Ishecheng reads and rewrites that slot.
	/// </summary>
	public int HCid;
	public SpriteText HCtext;
	public GameObject HCqueding;
	private int useHCid;
	/// <summary>
	/// One entry per bag slot, null when empty; Invpre[i] holds the icon for inventory[i] and the
	/// "PI"+i key its saved id, kept in step by UpdateInven.
	/// </summary>
	public InventoryItem[] inventory;
	/// <summary>
	/// Fixed at four entries: 0 helmet, 1 wrist, 2 hand weapon, 3 chest, the same indices used by
	/// Equpre, EquiconPos and equippedSlot.
	/// </summary>
	public InventoryItem[] equipped;
	public EquipmentSlot[] equippedSlot;
	private InventoryItem[] contentArray;
	public int inventoryWidth;
	public int inventoryLength;
	public int iconWidthHeight;
	public int spacing;
	public Vector2 offSet;
	public Texture emptySlot;
	private LootableObject currentLootableItem;
	private LootableObject newLootableItem;
	private bool getUserInput;
	private bool showIn;
	private Inventorymaker InvMake;
	public PrivateStatus PS;
	private string UpingName;
	public Color colan;
	public Color cozi;
	public Color colv;
	public Color cobai;
	public Color cocheng;
	public int num;
	public bool help;
	public helpscreencontrol HSC;
	public bool JoyBool;
	/// <summary>
	/// Item ids that the sell and discard paths (DesInvmai, DestroyBag, DesInved, Desmai) refuse to
	/// remove, showing a message instead.
	/// </summary>
	public int[] TaskObjID;
	private int aa;
	private string t;
	public SpriteText HCpaytext;
	public GameObject HCobj;
	public int wei12;
	public int wei1;
	public int wei2;
	public string strs;
	public SpriteText pickxinxi;
	public Pickup PU;
	private int qiannum;
	private int level;
	private string strt;
	/// <summary>
	/// Static, so every instance shares one value; zero means not yet read, and EquipItem and
	/// Updatequip then load it from the "SelectP" key.
	/// </summary>
	[NonSerialized]
	public static int selectpeople;
	public int num1;
	public bool help1;
	private FollowerAI FAI;
	public bool IsInvicon;
	/// <summary>
	/// Only ever set by ManInv (0) and WomInv (2).
	/// </summary>
	public int SelectP;
	public GameObject pl;
	/// <summary>
	/// Refreshed from the "ChaBStone" key before each bloodstone cost check in Ishecheng and
	/// GetItem.
	/// </summary>
	public int bloodstone;
	/// <summary>
	/// Digit sum of the shop item's fifth and sixth id digits, computed in GetItem's "sel" branch.
	/// </summary>
	private int endnum;
	public LootableObject lootpick;
	/// <summary>
	/// Set by liangDown; true when the highlighted item fails a level, id or weapon-skill check, in
	/// which case liangred is moved instead of liang.
	/// </summary>
	public bool isred;
	public GameObject wuqizu;
	/// <summary>
	/// Item id HaveShuijing searches the bag for; it keeps its previous value when the task id
	/// passed in matches none of the three known ids.
	/// </summary>
	public int shuijing1;
	public void Awake()
	{
		// The same fixed position that liangUp and liangDown use to reset both markers, so no
		// selection shows at startup.
		liang.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		liangred.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		// Looked up again in AwakeInv; every FindItem call that rebuilds icons depends on it.
		InvMake = GameObject.FindObjectOfType(typeof(Inventorymaker)) as Inventorymaker;
	}
	public void Start()
	{
		// HSC is only looked up in scene 29; elsewhere it keeps its assigned value, and helpmove
		// and helpshuxing do nothing while it is null.
		if(Application.loadedLevel == 29)
		HSC = GameObject.FindObjectOfType(typeof(helpscreencontrol)) as helpscreencontrol;
		sound = GameObject.FindObjectOfType(typeof(Sound)) as Sound;
		// The confirm and upgrade objects stay hidden until movehecheng shows them; Nothecheng and
		// a successful Ishecheng hide them again.
		if(HCqueding != null)
		HCqueding.SetActiveRecursively(false);
		if(HCobj!=null)
		HCobj.SetActiveRecursively(false);
	}
	/// <summary>
	/// Rebuilds the bag and the four equipment slots from PlayerPrefs for player id, destroying any
	/// icons built before. It must run before the other methods, because it fills inventory,
	/// equipped and the weapon component references.
	/// </summary>
	public void AwakeInv(int id)
	{
		InvMake = GameObject.FindObjectOfType(typeof(Inventorymaker)) as Inventorymaker;
		// Storage and shop load their contents first; srans is used without its own test, so it
		// must be set whenever crans is.
		if(crans!=null)
		{
			crans.GetInv();
			srans.GetInv(1);
		}
		// Of all objects tagged "Player", only the one whose PrivateStatus.playerID equals id
		// supplies the weapon components; if none matches they keep their earlier values.
		targets = GameObject.FindGameObjectsWithTag("Player");
		for (int i = 0; i < targets.Length; i++)
		{
			PrivateStatus ps = targets[i].GetComponent(typeof(PrivateStatus)) as PrivateStatus;
			if (ps != null)
			{
				if (id == ps.playerID)
				{
					sw = targets[i].GetComponent(typeof(SelectWeapon)) as SelectWeapon;
					ws = targets[i].GetComponent(typeof(WeaponSelect)) as WeaponSelect;
					wsn = targets[i].GetComponent(typeof(WeaponSelectNet)) as WeaponSelectNet;
				}
			}
		}
		// The bag array is replaced with inventoryLength nulls and every old bag icon destroyed,
		// so Invpre must be at least inventoryLength long.
		currentLootableItem = null;
		inventory = new InventoryItem[inventoryLength];
		for(int j= 0; j < inventory.Length; j++)
		{
			inventory[j] = null;
			Destroy(Invpre[j]);
		} 
		// For id 1 these keys are "1shuangjian0", "1dajian0" and "1juchui0"; a missing key reads
		// as 0, which blocks that weapon type below.
		UpingName = id+"shuangjian"+0;
		shuangjianLevel = PlayerPrefs.GetInt(UpingName);
		UpingName = id+"dajian"+0;
		dajianLevel = PlayerPrefs.GetInt(UpingName);
		UpingName = id+"juchui"+0;
		juchuiLevel = PlayerPrefs.GetInt(UpingName);
		// Four slots are always created, so Equpre and EquiconPos need at least four entries.
		equipped = new InventoryItem[4];
		for(int j= 0; j < equipped.Length; j++)
		{
			Destroy(Equpre[j]);
			equipped[j] = null;
		}
		// The key scheme matches Updatequip: player 1 reads "PE01" to "PE31", and any other id
		// adds one to the index, so id 2 reads "PE12" to "PE42".
		for(int i= 0; i < equipped.Length;i++)
		{
			if(id == 1)
			t = "PE"+i+id ;
			else
			{
				int ifid = i+1;
				t = "PE"+ifid+id ;
			}
			// A stored 0 means the slot was saved empty, and it is skipped.
			if(PlayerPrefs.GetInt(t)!=0)
			{
				InventoryItem invm = null;
				invm = InvMake.FindItem(PlayerPrefs.GetInt(t),invm);
				// The target slot comes from the item's slotType, not from the key's index; a Hand
				// item lands in equipped[2] whichever key held it.
				if(invm.slotType == SlotType.Helmet)
				{
					equipped[0] = invm;
					Equpre[0] = Instantiate(invm.EZicon) as GameObject;
					Equpre[0].transform.parent = EquiconPos[0];
					Equpre[0].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[0].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn = Equpre[0].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 0;
					invOn.weizhi = new Vector3(1,1,1);
					invOn.myname = "equ";
					// The shared field aa is used as the loop counter; each equipment icon
					// receives nine iconbag entries.
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.num = invm.itemID;
					invOn.iconGUI[2] = iconhand[2];
				}
				if(invm.slotType == SlotType.Wrist)
				{
					equipped[1] = invm;
					Equpre[1] = Instantiate(invm.EZicon) as GameObject;
					Equpre[1].transform.parent = EquiconPos[1];
					Equpre[1].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[1].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =Equpre[1].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 1;
					invOn.weizhi = new Vector3(1,1,1);
					invOn.myname = "equ";
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.num = invm.itemID;
					invOn.iconGUI[3] = iconhand[3];
				}
				if(invm.slotType == SlotType.Hand)
				{
					// A saved hand weapon whose type has skill level zero is left out, so
					// equipped[2] stays null while its PlayerPrefs key still holds the id.
					if(invm.weaponType == WeaponType.shuangdao)
					{
						if(shuangjianLevel!=0)
						{
							equipped[2] = invm;
							Equpre[2] = Instantiate(invm.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							invOn.myname = "equ";
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.num = invm.itemID;
							invOn.iconGUI[0] = iconhand[0];
						}
					}
					else if(invm.weaponType == WeaponType.dajian)
					{
						if(dajianLevel!=0)
						{
							equipped[2] = invm;
							Equpre[2] = Instantiate(invm.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							invOn.myname = "equ";
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.num = invm.itemID;
							invOn.iconGUI[0] = iconhand[0];
						}
					}
					else if(invm.weaponType == WeaponType.hammer)
					{
						if(juchuiLevel!=0)
						{
							equipped[2] = invm;
							Equpre[2] = Instantiate(invm.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							invOn.myname = "equ";
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.num = invm.itemID;
							invOn.iconGUI[0] = iconhand[0];
						}
					}
					else
					{
						// Hand items of any other weapon type load with no skill check.
						equipped[2] = invm;
						Equpre[2] = Instantiate(invm.EZicon) as GameObject;
						Equpre[2].transform.parent = EquiconPos[2];
						Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 2;
						invOn.weizhi = new Vector3(1,1,1);
						invOn.myname = "equ";
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.num = invm.itemID;
						invOn.iconGUI[0] = iconhand[0];
					}
				}
				if(invm.slotType == SlotType.Chest)
				{
					equipped[3] = invm;
					Equpre[3] = Instantiate(invm.EZicon) as GameObject;
					Equpre[3].transform.parent = EquiconPos[3];
					Equpre[3].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[3].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =Equpre[3].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 3;
					invOn.weizhi = new Vector3(1,1,1);
					invOn.myname = "equ";
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.num = invm.itemID;
					invOn.iconGUI[1] = iconhand[1];
				}
			}
		}
		// The same array instance is handed over, so these components see later element writes
		// made here by EquipItem and OffEqu.
		if(sw!=null)
		sw.equipped = equipped;
		if(ws!=null)
		ws.equipped = equipped;
		if(wsn!=null)
		wsn.equipped = equipped;
		// Build the inventory list
		for(int i=0; i < inventory.Length; i++)
		{
			// The bag key is "PI" plus the slot index and carries no player id.
			t = "PI"+i ;
			if(PlayerPrefs.GetInt(t,0)!=0)
			{
				InventoryItem invm = null;
				invm = InvMake.FindItem(PlayerPrefs.GetInt(t),invm);
				inventory[i] = invm;
				Invpre[i] = Instantiate(invm.EZicon) as GameObject;
				Invpre[i].transform.parent = InviconPos[i];
				Invpre[i].transform.localPosition = new Vector3 (0, 0, -1);
				UIbutton = Invpre[i].GetComponent(typeof(UIButton)) as UIButton;
				UIbutton.scriptWithMethodToInvoke = trans;
				UIbutton.methodToInvoke = "GetItem";
				invOn =Invpre[i].GetComponent(typeof(iconfollow)) as iconfollow;
				invOn.cangkupre = crans;		
				invOn.Selectpre = trans;
				invOn.salepre = srans;
				invOn.ID = i;
				invOn.myname = "inv";
				invOn.Belong = "bag";
				invOn.num = invm.itemID;		
				invOn.iconGUI[4] = icondes;
				invOn.maiDes = DesmaiPic;
				invOn.selled = selled;
				for(a = 0; a < 9; a++)
				{
					invOn.iconbag[a] = iconbag[a];
					invOn.iconcang[a] = iconcang[a];
				}
				// Items whose id starts with 1 or 2, or with 588, can be upgraded, so their icons
				// get iconhecheng; 123456 qualifies by its first digit. The id needs at least
				// three digits for this test.
				if(int.Parse(invm.itemID.ToString().Substring(0,1))==2||int.Parse(invm.itemID.ToString().Substring(0,1))==1 || int.Parse(invm.itemID.ToString().Substring(0,3))==588)
				invOn.hecheng = iconhecheng;
				// Each slot type gives the icon the one iconhand entry matching its equipment
				// panel; Empty items share the hand entry.
				if(invm.slotType == SlotType.Hand)
				invOn.iconGUI[0] = iconhand[0];
				if(invm.slotType == SlotType.Chest)
				invOn.iconGUI[1] = iconhand[1];
				if(invm.slotType == SlotType.Helmet)
				invOn.iconGUI[2] = iconhand[2];
				if(invm.slotType == SlotType.Wrist)
				invOn.iconGUI[3] = iconhand[3];
				if(invm.slotType == SlotType.Empty)
				invOn.iconGUI[0] = iconhand[0];
			// Only Expendable items get iconxiaohao.
			if(invm.slotType == SlotType.Expendable)
			{
					invOn.iconxiaohao = iconxiaohao;
			}
			}
			// Clears the slot when the key is missing or zero, the same condition the block above
			// skipped.
			if(PlayerPrefs.GetInt(t,0)==0)
			inventory[i] = null;
		}
		// jia3shuijing has an empty body, so this call has no effect.
		jia3shuijing();
	}
	//合成
	public void movehecheng(string Name)
	{
			// Opens the upgrade panel for the bag item at InvpreID. The fifth and sixth id digits
			// are summed, so 123456 gives 5+6 = 11, and a first-digit-1 item whose sum is 18 (both
			// digits 9) is refused with a message.
			wei12 = int.Parse(inventory[InvpreID].itemID.ToString().Substring(4,1))+int.Parse(inventory[InvpreID].itemID.ToString().Substring(5,1));
		if(wei12 == 18 && int.Parse(inventory[InvpreID].itemID.ToString().Substring(0,1)) == 1)
		deb.StartCoroutine(deb.Deb("你不能强化此物品。"));
		else
		{
			// Only bag items ("inv") open the panel; any other Name leaves it unchanged.
			if(Name == "inv")
			{
				// The preview is placed first, which also records HCid from InvpreID for
				// Ishecheng.
				addhecheng(inventory[InvpreID]);
				// The cost text mirrors Ishecheng's checks; a first-digit-2 item costs its
				// itemLevel in bloodstones.
				if(int.Parse(inventory[InvpreID].itemID.ToString().Substring(0,1))==2)
				HCpaytext.Text = "需要 "+inventory[InvpreID].itemLevel;
				else if(int.Parse(inventory[InvpreID].itemID.ToString().Substring(0,1))==1)
				{
					// For first-digit-1 items, level 10 or below costs 1. Above that, a hand item
					// costs level minus 9 and any other slot half of that, rounded down, so level
					// 15 costs 6 as a weapon and 3 otherwise.
					if(inventory[InvpreID].slotType == SlotType.Hand)
					{
						if(inventory[InvpreID].itemLevel<=10)
						HCpaytext.Text = "需要 "+1;
						else
						HCpaytext.Text = "需要 "+(inventory[InvpreID].itemLevel-9);
					}
					else
					{
						if(inventory[InvpreID].itemLevel<=10)
						HCpaytext.Text = "需要 "+1;
						else
						HCpaytext.Text = "需要 "+((inventory[InvpreID].itemLevel-9)/2);
					}
				}
				else if(int.Parse(inventory[InvpreID].itemID.ToString().Substring(0,3))==588)
				HCpaytext.Text = "需要 "+0;
				// These stay visible until Nothecheng or a successful Ishecheng hides them.
				HCqueding.SetActiveRecursively(true);
				HCobj.SetActiveRecursively(true);
			}
		}
	}
	/// <summary>
	/// Cancels the upgrade preview by destroying its icon, clearing the cost text and HCinventory,
	/// and hiding the panel; addhecheng wires the preview icon's button to this method.
	/// </summary>
	public void Nothecheng()
	{
		Destroy(HCpre);
		HCpaytext.Text = string.Empty;
		HCinventory = null;
		HCqueding.SetActiveRecursively(false);
		HCobj.SetActiveRecursively(false);
	}
	/// <summary>
	/// Upgrades bag slot HCid after reading the bloodstone count from "ChaBStone". The path depends
	/// on the id's first digit (1 or 2) or first three digits (588). The new id is built as a
	/// string, looked up through InvMake.FindItem and written over the old slot by AddItemoffequ.
	/// </summary>
	public void Ishecheng()
	{
		bloodstone = PlayerPrefs.GetInt("ChaBStone",0);
		// An empty slot, for example one emptied while the panel was open, only shows a message.
		if(inventory[HCid] == null)
		deb.StartCoroutine(deb.Deb("我不能这么做."));
		else
		{
			if(int.Parse(inventory[HCid].itemID.ToString().Substring(0,1))==1)
			{
				print("shi 1");
				wei1 = int.Parse(inventory[HCid].itemID.ToString().Substring(5,1));
				wei2 = int.Parse(inventory[HCid].itemID.ToString().Substring(4,1));
				// Random.Range with int bounds excludes the upper bound, so each digit gains 1 to
				// 3 and is then capped at 9; a 7 ends as 8 or 9, never 10.
				wei1 += UnityEngine.Random.Range(1,4);
				if(wei1>9)
				wei1 = 9;
				wei2 += UnityEngine.Random.Range(1,4);
				if(wei2>9)
				wei2 = 9;
				// The new id is "3", then digits 1 to 3, then wei2 and wei1. For example, 123456
				// with rolls +2 and +3 becomes 323479.
				strs = "3"+int.Parse(inventory[HCid].itemID.ToString().Substring(1,3))+wei2+wei1;
				// Hand items pay 1 bloodstone at level 10 or below and level minus 9 above it; if
				// the count is short this path changes nothing and shows no message.
				if(inventory[HCid].slotType == SlotType.Hand)
				{
					print("shi shou"+bloodstone);
					if(inventory[HCid].itemLevel<=10)
					{
						if(bloodstone >= 1)
						{
							PS.AddBloodStone(-1);
							Destroy(Invpre[HCid]);
							// The old icon is destroyed first, because AddItemoffequ builds a new
							// icon in the same slot without removing the old one.
							AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
							Destroy(HCpre);
							HCpaytext.Text = string.Empty;
							HCinventory = null;
							HCqueding.SetActiveRecursively(false);
							HCobj.SetActiveRecursively(false);
						}
					}
					else
					{
						if(bloodstone >= inventory[HCid].itemLevel - 9)
						{
							PS.AddBloodStone(-1*(inventory[HCid].itemLevel-9));
							Destroy(Invpre[HCid]);
							AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
							Destroy(HCpre);
							HCpaytext.Text = string.Empty;
							HCinventory = null;
							HCqueding.SetActiveRecursively(false);
							HCobj.SetActiveRecursively(false);
						}
					}
				}
				else
				{
					// Other slots pay 1 at level 10 or below, otherwise half of level minus 9
					// rounded down; level 15 pays 3.
					if(inventory[HCid].itemLevel<=10)
					{
						if(bloodstone >= 1)
						{
							PS.AddBloodStone(-1);
							Destroy(Invpre[HCid]);
							AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
							Destroy(HCpre);
							HCpaytext.Text = string.Empty;
							HCinventory = null;
							HCqueding.SetActiveRecursively(false);
							HCobj.SetActiveRecursively(false);
						}
					}
					else
					{
						if(bloodstone >= (inventory[HCid].itemLevel-9)/2)
						{
							// Multiplying before dividing deducts the same amount the check used:
							// level 15 gives -6/2 = -3.
							PS.AddBloodStone(-1*(inventory[HCid].itemLevel-9)/2);
							Destroy(Invpre[HCid]);
							AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
							Destroy(HCpre);
							HCpaytext.Text = string.Empty;
							HCinventory = null;
							HCqueding.SetActiveRecursively(false);
							HCobj.SetActiveRecursively(false);
						}
					}
				}
			}
			else
			if(int.Parse(inventory[HCid].itemID.ToString().Substring(0,1))==2)
			{
				// First-digit-2 items need at least their itemLevel in bloodstones; a short count
				// shows a message.
				if(bloodstone >= inventory[HCid].itemLevel)
				{
					// For example, 212345 gives Substring(1,5) = "12345", so strs is "112345",
					// with the leading 2 replaced by 1.
					useHCid = int.Parse(inventory[HCid].itemID.ToString().Substring(1,5));//移除前缀
					//减2加1
					strs = "1"+useHCid;
					Destroy(Invpre[HCid]);
					AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
					PS.AddBloodStone(-1*inventory[HCid].itemLevel);
					Destroy(HCpre);
					HCpaytext.Text = string.Empty;
					HCinventory = null;
					HCqueding.SetActiveRecursively(false);
					HCobj.SetActiveRecursively(false);
				}
				else
				deb.StartCoroutine(deb.Deb("没有足够的血石!"));
			}
			else
			if(int.Parse(inventory[HCid].itemID.ToString().Substring(0,3))==588)
			{
				// Requires the four ids tested by ChaHeishuijing; then "588133" becomes "63" plus
				// Substring(2,4), that is "63"+"8133" = "638133".
				if(ChaHeishuijing())
				{
					useHCid = int.Parse(inventory[HCid].itemID.ToString().Substring(2,4));//移除前缀
					strs = "63"+useHCid;
					Destroy(Invpre[HCid]);
					AddItemoffequ(InvMake.FindItem(int.Parse(strs),null),HCid);
					Destroy(HCpre);
					HCpaytext.Text = string.Empty;
					HCinventory = null;
					HCqueding.SetActiveRecursively(false);
					HCobj.SetActiveRecursively(false);
					// Deletes every matching crystal, including the item just rebuilt if it still
					// carries a listed id, then saves the bag.
					ShanHeiShuijing();
					UpdateInven();
					// The task key is "MainTask" followed by the "SelectP" value and is set to a
					// fixed code; a maintasknpc in the scene, if any, is told to refresh through
					// GetFuhao.
					int Head = PlayerPrefs.GetInt("SelectP");
					string getstring1 = "MainTask"+Head;
					PlayerPrefs.SetInt(getstring1,910003);
					maintasknpc mta = GameObject.FindObjectOfType(typeof(maintasknpc)) as maintasknpc;
					if(mta!=null)
					mta.GetFuhao();
				}
				else
				deb.StartCoroutine(deb.Deb("我不能这么做."));
			}
		}
	}
	/// <summary>
	/// Clears every bag slot holding one of the five listed ids and destroys its icon, but does not
	/// save; the caller must call UpdateInven afterwards, as Ishecheng does.
	/// </summary>
	public void ShanHeiShuijing()
	{
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 584133 || inventory[i].itemID == 585133 || inventory[i].itemID == 586133 || inventory[i].itemID == 587133 || inventory[i].itemID == 588133)
			{
				inventory[i] = null;
				Destroy(Invpre[i]);
			}
		}
	}
	/// <summary>
	/// True only when each of the ids 584133, 585133, 586133 and 587133 appears in some bag slot;
	/// 588133 is not required, and duplicates count once.
	/// </summary>
	public bool ChaHeishuijing()
	{
		bool a = false;
		bool b = false;
		bool c = false;
		bool d = false;
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 584133)
			a = true;
			else if(inventory[i].itemID == 585133)
			b = true;
			else if(inventory[i].itemID == 586133)
			c = true;
			else if(inventory[i].itemID == 587133)
			d = true;
		}
		if(a==true&&b==true&&c==true&&d==true)
		return true;
		else
		return false;
	}
	//选中物品后现实两个头像，并添加到数组
	public void addhecheng(InventoryItem item)
	{
		// Shows item as the single upgrade preview. Any earlier preview is destroyed, the markers
		// are reset, and HCid takes InvpreID, so InvpreID must still point at the item's bag slot
		// when this runs.
		HCinventory = item;
		//已经有一个
		if(HCpre!=null)
		Destroy(HCpre);
		liangUp();
		HCid = InvpreID;
HCpre = Instantiate(item.EZicon) as GameObject;
		HCpre.transform.parent = HCpos;
		HCpre.transform.localPosition = new Vector3 (0, 0, -1);
		UIbutton = HCpre.GetComponent(typeof(UIButton)) as UIButton;
		UIbutton.scriptWithMethodToInvoke = trans;
		// Clicking the preview calls Nothecheng, which cancels the upgrade.
		UIbutton.methodToInvoke = "Nothecheng";
		invOn = HCpre.GetComponent(typeof(iconfollow)) as iconfollow;
		invOn.myname = "hecheng";
	}
	//捡物品处整理
	public void GetPick(InventoryItem[] pic)
	{
		// Replaces the four pickup slots with pic: each occupied slot is cleared and its icon
		// destroyed, then refilled from pic[i] when that entry exists. Entries of pic past index 3
		// are ignored, and picinv, picpre and PiciconPos need four elements.
		for(int i = 0;i<4;i++)
		{
			if(picinv[i]!=null)
			{
				//已经有一个
				picinv[i] = null;
				//身上的头像等预制
				Destroy(picpre[i]);
				//选中头像等预制
				if(pickxinxi!=null)
				pickxinxi.Text = string.Empty;
			}
			// pic may be shorter than four or contain nulls. Those slots are left empty.
			if(i<pic.Length)
			{
				if(pic[i]!=null)
				{
					picinv[i] = pic[i];
					// The info text is overwritten for each item, so it ends up describing the
					// last non-null entry; srans.chu2 is set just before srans.Information builds
					// it.
					if(pickxinxi!=null)
					{
						//信息
						srans.chu2 = true;
						pickxinxi.Text = srans.Information(picinv[i]);
					}
					//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
					//包裹内头像名字和显示名字
					picpre[i] = Instantiate(pic[i].EZicon) as GameObject;
					picpre[i].transform.parent = PiciconPos[i];
					picpre[i].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = picpre[i].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =picpre[i].GetComponent(typeof(iconfollow)) as iconfollow;
					// Pickup icons carry PU; GetItem's "pic" branch adds the item to the bag, then
					// destroys picpre[InvpreID], clears picinv[InvpreID] and calls PU.Des.
					invOn.PU = PU;
					invOn.weizhi = new Vector3(1,1,1);
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = i;
					invOn.myname = "pic";
					invOn.Belong = "bag";
					invOn.num = pic[i].itemID;
					for(int a = 0; a < 9; a++)
					{
						invOn.iconbag[a] = iconbag[a];
						invOn.iconcang[a] = iconcang[a];
					}
					invOn.iconGUI[0] = iconhand[0];
					invOn.iconGUI[4] = icondes;
					invOn.maiDes = DesmaiPic;
					invOn.selled = selled;

				}
			}
		}
	}
	//丢弃背包
	public void DesInv(int i)
	{
		// Removes bag slot i with no task-item check, unlike the other removal paths, then resets
		// the markers and saves; srans, when present, first gets GetProperty("OFF").
		if(srans!=null)
		{
			srans.GetProperty("OFF");
		}
		liangUp();
		Destroy(Invpre[i]);
		inventory[i] = null;
		UpdateInven();
	}
	//卖掉背包
	public void DesInvmai(int i)
	{
		// Sells bag slot i, unless its id is listed in TaskObjID.
		for(int e = 0;e<TaskObjID.Length;e++)
		{
			if(inventory[i].itemID == TaskObjID[e])
			{
				deb.StartCoroutine(deb.Deb("我不能这么做."));
				return;
			}
		}
		if(srans!=null)
		{
			srans.GetProperty("OFF");
		}
		// The money gained is a fifth of srans.ItemProperties, rounded down, so a value of 500
		// gives 100; srans must be set here.
		PS.AddMoney(srans.ItemProperties(inventory[i])/5);
		// Bloodstones come back by the sum of id digits five and six: 14 or 15 return level/8, 16
		// or 17 level/4, and 18 level/2, all rounded down. Level 20 with sum 16 returns 5, and
		// sums of 13 or less return none.
		int weizhi12 = int.Parse(inventory[i].itemID.ToString().Substring(4,1))+int.Parse(inventory[i].itemID.ToString().Substring(5,1));
		if(weizhi12 == 14 || weizhi12 == 15)
		PS.AddBloodStone(inventory[i].itemLevel/8);
		if(weizhi12 == 16 || weizhi12 == 17)
		PS.AddBloodStone(inventory[i].itemLevel/4);
		if(weizhi12 == 18)
		PS.AddBloodStone(inventory[i].itemLevel/2);
		liangUp();
		Destroy(Invpre[i]);
		inventory[i] = null;
		UpdateInven();
	}
	//卖掉背包里装备
	public void DestroyBag()
	{	
		// Removes the selected bag slot InvpreID unless it holds a task item; srans must be set.
		for(int e = 0;e<TaskObjID.Length;e++)
		{
			if(inventory[InvpreID].itemID == TaskObjID[e])
			{
				deb.StartCoroutine(deb.Deb("我不能这么做."));
				return;
			}
		}
		srans.GetProperty("OFF");
		liangUp();
		Destroy(Invpre[InvpreID]);
		inventory[InvpreID] = null;
		UpdateInven();
	}
	//选中背包里丢弃
	public void DesInved()
	{
		// Task items are refused; any other item's delete is handed to UIL.GetDelete with
		// InvpreID.
		for(int e = 0;e<TaskObjID.Length;e++)
		{
			if(inventory[InvpreID].itemID == TaskObjID[e])
			{
				deb.StartCoroutine(deb.Deb("我不能这么做."));
				return;
			}
		}
		if(UIL==null)
		UIL = GameObject.FindObjectOfType(typeof(UIControlLoader)) as UIControlLoader;
		UIL.GetDelete(InvpreID);
	}
	//丢弃背包
	public void Desmai()
	{
		// Same task-item check as DesInved, but the slot goes to UIL.GetDeletemai.
		for(int e = 0;e<TaskObjID.Length;e++)
		{
			if(inventory[InvpreID].itemID == TaskObjID[e])
			{
				deb.StartCoroutine(deb.Deb("我不能这么做."));
				return;
			}
		}
		if(UIL==null)
		UIL = GameObject.FindObjectOfType(typeof(UIControlLoader)) as UIControlLoader;
		UIL.GetDeletemai(InvpreID);
	}
	//捡到背包装备
	public bool AddItem (InventoryItem item)
	{
		// Scans slots from 0. An empty inventory entry takes item and the bag is saved, and the
		// first index whose icon is missing gets item's icon and ends the call with true. If every
		// icon slot is filled, a message is shown and false returned.
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i] == null )
			{
				inventory[i] = item;
				UpdateInven();
			}
			if(Invpre[i] == null)
			{
				liangUp();
				print(i+" inv");
				//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
				Invpre[i] = Instantiate(item.EZicon) as GameObject;
				//包裹内头像名字和显示名字
				Invpre[i].transform.parent = InviconPos[i];
				Invpre[i].transform.localPosition = new Vector3 (0, 0, -1);
				UIbutton = Invpre[i].GetComponent(typeof(UIButton)) as UIButton;
				UIbutton.scriptWithMethodToInvoke = trans;
				UIbutton.methodToInvoke = "GetItem";

				invOn =Invpre[i].GetComponent(typeof(iconfollow)) as iconfollow;
				invOn.Selectpre = trans;
				invOn.cangkupre = crans;		
				invOn.salepre = srans;
				invOn.ID = i;
				invOn.num = item.itemID;
				invOn.myname = "inv";
				invOn.Belong = "bag";
				for(int a = 0; a < 9; a++)
				{
					invOn.iconbag[a] = iconbag[a];
					invOn.iconcang[a] = iconcang[a];
				}
				if(int.Parse(item.itemID.ToString().Substring(0,1))==2||int.Parse(item.itemID.ToString().Substring(0,1))==1 || int.Parse(item.itemID.ToString().Substring(0,3))==588)
				invOn.hecheng = iconhecheng;
				if(item.slotType == SlotType.Hand)
				invOn.iconGUI[0] = iconhand[0];
				if(item.slotType == SlotType.Chest)
				invOn.iconGUI[1] = iconhand[1];
				if(item.slotType == SlotType.Helmet)
				invOn.iconGUI[2] = iconhand[2];
				if(item.slotType == SlotType.Wrist)
				invOn.iconGUI[3] = iconhand[3];
				if(item.slotType == SlotType.Empty)
				invOn.iconGUI[0] = iconhand[0];
				invOn.iconGUI[4] = icondes;
				invOn.maiDes = DesmaiPic;
				invOn.selled = selled;
				UpdateInven();
				return true;
			}
		}
		// Reached only when every Invpre entry up to inventory.Length is occupied.
		Debug.Log("Inventory is full");
		deb.StartCoroutine(deb.Deb("包裹已经满了."));
		return false;
	}
	//选中加包里道具
	public bool AddItemSelect(InventoryItem item)
	{
		// Fills only the selected slot InvpreID and only when its entry is empty, else returns
		// false. If the entry is empty but its icon still exists, the item is stored and saved
		// with no new icon and false is returned. The icon's num comes from InvpreNUM, so
		// InvpreNUM must match item.
		if(inventory[InvpreID] == null )
		{
			inventory[InvpreID] = item;
			UpdateInven();
			liangUp();
			if(Invpre[InvpreID] == null)
			{
				//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
				Invpre[InvpreID] = Instantiate(item.EZicon) as GameObject;
				//包裹内头像名字和显示名字
				Invpre[InvpreID].transform.parent = InviconPos[InvpreID];
				Invpre[InvpreID].transform.localPosition = new Vector3 (0, 0, -1);
				UIbutton = Invpre[InvpreID].GetComponent(typeof(UIButton)) as UIButton;
				UIbutton.scriptWithMethodToInvoke = trans;
				UIbutton.methodToInvoke = "GetItem";
				invOn =Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
				invOn.Selectpre = trans;
				invOn.cangkupre = crans;
				invOn.salepre = srans;
				invOn.ID = InvpreID;
				invOn.num = InvpreNUM;
				invOn.myname = "inv";
				invOn.Belong = "bag";
				if(int.Parse(item.itemID.ToString().Substring(0,1))==2||int.Parse(item.itemID.ToString().Substring(0,1))==1 || int.Parse(item.itemID.ToString().Substring(0,3))==588)
				invOn.hecheng = iconhecheng;
				for(a = 0; a < 9; a++)
				{
					invOn.iconbag[a] = iconbag[a];
					invOn.iconcang[a] = iconcang[a];
				}
				if(item.slotType == SlotType.Hand)
				invOn.iconGUI[0] = iconhand[0];
				if(item.slotType == SlotType.Chest)
				invOn.iconGUI[1] = iconhand[1];
				if(item.slotType == SlotType.Helmet)
				invOn.iconGUI[2] = iconhand[2];
				if(item.slotType == SlotType.Wrist)
				invOn.iconGUI[3] = iconhand[3];
				if(item.slotType == SlotType.Empty)
				invOn.iconGUI[0] = iconhand[0];
				invOn.iconGUI[4] = icondes;
				invOn.maiDes = DesmaiPic;
				invOn.selled = selled;

				UpdateInven();
				return true;
			}
		}
		return false;
	}
	//捡或强化，丢弃物品
	public bool AddItemoffequ(InventoryItem item,int id)
	{
		// Writes item into slot id unconditionally, builds a fresh icon and always returns true.
		// It does not destroy an icon already in Invpre[id], so callers destroy or clear that
		// first, as Ishecheng, EquipItem (through SetDesInv) and OffEqu (empty slot only) do.
		inventory[id] = item;
		UpdateInven();
		liangUp();
		//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
		Invpre[id] = Instantiate(item.EZicon) as GameObject;
		//包裹内头像名字和显示名字
		Invpre[id].transform.parent = InviconPos[id];
		Invpre[id].transform.localPosition = new Vector3 (0, 0, -1);
		UIbutton = Invpre[id].GetComponent(typeof(UIButton)) as UIButton;
		UIbutton.scriptWithMethodToInvoke = trans;
		UIbutton.methodToInvoke = "GetItem";
		invOn =Invpre[id].GetComponent(typeof(iconfollow)) as iconfollow;
		invOn.Selectpre = trans;
		invOn.cangkupre = crans;
		invOn.salepre = srans;
		invOn.ID = id;
		invOn.num = item.itemID;
		invOn.myname = "inv";
		invOn.Belong = "bag";
		if(int.Parse(item.itemID.ToString().Substring(0,1))==2||int.Parse(item.itemID.ToString().Substring(0,1))==1 || int.Parse(item.itemID.ToString().Substring(0,3))==588)
		invOn.hecheng = iconhecheng;
		for(a = 0; a < 9; a++)
		{
			invOn.iconbag[a] = iconbag[a];
			invOn.iconcang[a] = iconcang[a];
		}
		if(item.slotType == SlotType.Hand)
		invOn.iconGUI[0] = iconhand[0];
		if(item.slotType == SlotType.Chest)
		invOn.iconGUI[1] = iconhand[1];
		if(item.slotType == SlotType.Helmet)
		invOn.iconGUI[2] = iconhand[2];
		if(item.slotType == SlotType.Wrist)
		invOn.iconGUI[3] = iconhand[3];
		if(item.slotType == SlotType.Empty)
		invOn.iconGUI[0] = iconhand[0];
		invOn.iconGUI[4] = icondes;
		invOn.maiDes = DesmaiPic;
		invOn.selled = selled;

		UpdateInven();
		return true;
	}
	//穿上装备后背包里的物品
	public InventoryItem AddItemReturn(InventoryItem item)
	{
		// Puts item into the selected slot InvpreID and returns the previous occupant, which is
		// null for an empty slot; movecang uses it to exchange items with storage.
		liangUp();
		InventoryItem ReturnItem = null;
		ReturnItem = inventory [InvpreID];
		inventory[InvpreID] = item;
		UpdateInven();
		// The old icon is destroyed here, unlike in AddItemoffequ, so callers need not clear it.
		if(Invpre[InvpreID] != null)
		Destroy(Invpre[InvpreID]);
		Invpre[InvpreID] = Instantiate(item.EZicon) as GameObject;
		Invpre[InvpreID].transform.parent = InviconPos[InvpreID];
		Invpre[InvpreID].transform.localPosition = new Vector3 (0, 0, -1);
		UIbutton = Invpre[InvpreID].GetComponent(typeof(UIButton)) as UIButton;
		UIbutton.scriptWithMethodToInvoke = trans;
		UIbutton.methodToInvoke = "GetItem";
		invOn =Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
		invOn.Selectpre = trans;
		invOn.cangkupre = crans;
		invOn.salepre = srans;
		invOn.ID = InvpreID;
		invOn.num = item.itemID;
		invOn.myname = "inv";
		invOn.Belong = "bag";
		for(a = 0; a < 9; a++)
		{
			invOn.iconbag[a] = iconbag[a];
			invOn.iconcang[a] = iconcang[a];
		}
		if(int.Parse(item.itemID.ToString().Substring(0,1))==2||int.Parse(item.itemID.ToString().Substring(0,1))==1 || int.Parse(item.itemID.ToString().Substring(0,3))==588)
		invOn.hecheng = iconhecheng;
		if(item.slotType == SlotType.Hand)
		invOn.iconGUI[0] = iconhand[0];
		if(item.slotType == SlotType.Chest)
		invOn.iconGUI[1] = iconhand[1];
		if(item.slotType == SlotType.Helmet)
		invOn.iconGUI[2] = iconhand[2];
		if(item.slotType == SlotType.Wrist)
		invOn.iconGUI[3] = iconhand[3];
		if(item.slotType == SlotType.Empty)
		invOn.iconGUI[0] = iconhand[0];
		invOn.iconGUI[4] = icondes;
		invOn.maiDes = DesmaiPic;
		invOn.selled = selled;

		UpdateInven();
		return ReturnItem;
	}
	//穿上装备
	public bool EquipItem(InventoryItem item )
	{
		// Equips a bag item into the slot for its type after reading the character level from
		// "<SelectP>Chalv" (default 1) and the three weapon skill levels. Each block needs
		// equippedSlot's type to match, the item's slotType to be that slot's, and the level to
		// reach itemLevel, so a level 5 character cannot equip a level 6 helmet.
		if(selectpeople == 0)
		selectpeople = PlayerPrefs.GetInt("SelectP");
		strt = selectpeople+"Chalv";
		level = PlayerPrefs.GetInt(strt,1);
		strt = selectpeople+"shuangjian"+0;
		shuangjianLevel = PlayerPrefs.GetInt(strt);
		strt = selectpeople+"dajian"+0;
		dajianLevel = PlayerPrefs.GetInt(strt);
		strt = selectpeople+"juchui"+0;
		juchuiLevel = PlayerPrefs.GetInt(strt);
		// If "SelectP" also read as zero, every check is skipped and the failure message shows.
		if(selectpeople != 0)
		{
			//检测是否是头
			if(equippedSlot[0].slotType == item.slotType && item.slotType==SlotType.Helmet && level >= item.itemLevel)
			{
				//没有此装备
				if(equipped[0] == null)
				{
					// An empty slot takes the item and is saved by Updatequip; SetDesInv then
					// clears bag slot InvpreID, so the item moves rather than being copied.
					equipped[0] = item;
					Updatequip(0);
					//已经有一个
					if(Equpre[0] == null)
					{
						//没有选中物品
						SetDesInv();
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						//身上的头像等预制
						Equpre[0] = Instantiate(item.EZicon) as GameObject;
						Equpre[0].transform.parent = EquiconPos[0];
						Equpre[0].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[0].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[0].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 0;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        // The equipment icon's num comes from InvpreNUM, which must still hold
                        // this item's id.
                        invOn.num = InvpreNUM;
						invOn.iconGUI[2] = iconhand[2];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				//有此装备
				else
				{
					print(InvpreID);
					// With the slot occupied, SetDesInv must come before AddItemoffequ, because it
					// destroys Invpre[InvpreID], and AddItemoffequ then puts the previously
					// equipped item and a new icon there; in the other order the new icon would be
					// destroyed.
					SetDesInv();
					AddItemoffequ(equipped[0],InvpreID);
					equipped[0] = item;
					Updatequip(0);
					//已经有一个
					Destroy(Equpre[0]);
					//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
					//身上的头像等预制
					Equpre[0] = Instantiate(item.EZicon) as GameObject;
					Equpre[0].transform.parent = EquiconPos[0];
					Equpre[0].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[0].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =Equpre[0].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 0;
					invOn.weizhi = new Vector3(1,1,1);
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.myname = "equ";
                    invOn.num = InvpreNUM;
					invOn.iconGUI[2] = iconhand[2];
					UpdateInven();
					liangUp();
					return true;
				}
			}
			//检测是否是手部
			if(equippedSlot[1].slotType == item.slotType && item.slotType==SlotType.Wrist&& level >= item.itemLevel)
			{
				//没有此装备
				if(equipped[1] == null)
				{
					equipped[1] = item;
					Updatequip(1);
					//已经有一个
					if(Equpre[1] == null)
					{
						//没有选中物品
						SetDesInv();
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						//身上的头像等预制
						Equpre[1] = Instantiate(item.EZicon) as GameObject;
						Equpre[1].transform.parent = EquiconPos[1];
						Equpre[1].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[1].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[1].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 1;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[3] = iconhand[3];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				//有此装备
				else
				{
					print(InvpreID);
					SetDesInv();
					AddItemoffequ(equipped[1],InvpreID);
					equipped[1] = item;
					Updatequip(1);
					//已经有一个
					Destroy(Equpre[1]);
					//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
					//身上的头像等预制
					Equpre[1] = Instantiate(item.EZicon) as GameObject;
					Equpre[1].transform.parent = EquiconPos[1];
					Equpre[1].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[1].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =Equpre[1].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 1;
					invOn.weizhi = new Vector3(1,1,1);
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.myname = "equ";
                    invOn.num = InvpreNUM;
					invOn.iconGUI[3] = iconhand[3];
					UpdateInven();
					liangUp();
					return true;
				}
			}
			//检测是否是手
			if(equippedSlot[2].slotType == item.slotType && item.slotType==SlotType.Hand && level >= item.itemLevel)
			{
				//没有此装备
				if(item.weaponType == WeaponType.shuangdao && shuangjianLevel>0)
				{
					// Hand weapons also need their skill level above zero; jiandun needs none, and
					// any other weapon type, or a zero skill level, falls through to the failure
					// message.
					if(equipped[2] == null)
					{
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						if(Equpre[2] == null)
						{
							//没有选中物品
							SetDesInv();
							//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
							//身上的头像等预制
							Equpre[2] = Instantiate(item.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.myname = "equ";
                            invOn.num = InvpreNUM;
							invOn.iconGUI[0] = iconhand[0];
							UpdateInven();
							liangUp();
							return true;
						}
					}
					//有此装备
					else
					{
						print(InvpreID);
						SetDesInv();
						AddItemoffequ(equipped[2],InvpreID);
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						Destroy(Equpre[2]);
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						Equpre[2] = Instantiate(item.EZicon) as GameObject;
						//身上的头像等预制
						Equpre[2].transform.parent = EquiconPos[2];
						Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 2;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[0] = iconhand[0];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				else if(item.weaponType == WeaponType.dajian && dajianLevel>0)
				{
					if(equipped[2] == null)
					{
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						if(Equpre[2] == null)
						{
							//没有选中物品
							SetDesInv();
							//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
							//身上的头像等预制
							Equpre[2] = Instantiate(item.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.myname = "equ";
                            invOn.num = InvpreNUM;
							invOn.iconGUI[0] = iconhand[0];
							UpdateInven();
							liangUp();
							return true;
						}
					}
					//有此装备
					else
					{
						print(InvpreID);
						SetDesInv();
						AddItemoffequ(equipped[2],InvpreID);
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						Destroy(Equpre[2]);
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						Equpre[2] = Instantiate(item.EZicon) as GameObject;
						//身上的头像等预制
						Equpre[2].transform.parent = EquiconPos[2];
						Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 2;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[0] = iconhand[0];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				else if(item.weaponType == WeaponType.hammer && juchuiLevel>0)
				{
					if(equipped[2] == null)
					{
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						if(Equpre[2] == null)
						{
							//没有选中物品
							SetDesInv();
							//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
							//身上的头像等预制
							Equpre[2] = Instantiate(item.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.myname = "equ";
                            invOn.num = InvpreNUM;
							invOn.iconGUI[0] = iconhand[0];
							UpdateInven();
							liangUp();
							return true;
						}
					}
					//有此装备
					else
					{
						print(InvpreID);
						SetDesInv();
						AddItemoffequ(equipped[2],InvpreID);
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						Destroy(Equpre[2]);
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						Equpre[2] = Instantiate(item.EZicon) as GameObject;
						//身上的头像等预制
						Equpre[2].transform.parent = EquiconPos[2];
						Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 2;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[0] = iconhand[0];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				else if(item.weaponType == WeaponType.jiandun)
				{
					if(equipped[2] == null)
					{
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						if(Equpre[2] == null)
						{
							//没有选中物品
							SetDesInv();
							//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
							//身上的头像等预制
							Equpre[2] = Instantiate(item.EZicon) as GameObject;
							Equpre[2].transform.parent = EquiconPos[2];
							Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
							UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
							UIbutton.scriptWithMethodToInvoke = trans;
							UIbutton.methodToInvoke = "GetItem";
							invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
							invOn.Selectpre = trans;
							invOn.salepre = srans;
							invOn.ID = 2;
							invOn.weizhi = new Vector3(1,1,1);
							for(aa = 0; aa < 9; aa++)
							invOn.iconbag[aa] = iconbag[aa];
							invOn.myname = "equ";
                            invOn.num = InvpreNUM;
							invOn.iconGUI[0] = iconhand[0];
							UpdateInven();
							liangUp();
							return true;
						}
					}
					//有此装备
					else
					{
						print(InvpreID);
						SetDesInv();
						AddItemoffequ(equipped[2],InvpreID);
						equipped[2] = item;
						Updatequip(2);
						//已经有一个
						Destroy(Equpre[2]);
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						Equpre[2] = Instantiate(item.EZicon) as GameObject;
						//身上的头像等预制
						Equpre[2].transform.parent = EquiconPos[2];
						Equpre[2].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[2].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[2].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 2;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[0] = iconhand[0];
						UpdateInven();
						liangUp();
						return true;
					}
				}
			}
			//检测是否是身体
			if(equippedSlot[3].slotType == item.slotType && item.slotType==SlotType.Chest&& level >= item.itemLevel)
			{
				//没有此装备
				if(equipped[3] == null)
				{
					equipped[3] = item;
					Updatequip(3);
					//已经有一个
					if(Equpre[3] == null)
					{
						//没有选中物品
						helpmove();
						SetDesInv();
						//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
						//身上的头像等预制
						Equpre[3] = Instantiate(item.EZicon) as GameObject;
						Equpre[3].transform.parent = EquiconPos[3];
						Equpre[3].transform.localPosition = new Vector3 (0, 0, -1);
						UIbutton = Equpre[3].GetComponent(typeof(UIButton)) as UIButton;
						UIbutton.scriptWithMethodToInvoke = trans;
						UIbutton.methodToInvoke = "GetItem";
						invOn =Equpre[3].GetComponent(typeof(iconfollow)) as iconfollow;
						invOn.Selectpre = trans;
						invOn.salepre = srans;
						invOn.ID = 3;
						invOn.weizhi = new Vector3(1,1,1);
						for(aa = 0; aa < 9; aa++)
						invOn.iconbag[aa] = iconbag[aa];
						invOn.myname = "equ";
                        invOn.num = InvpreNUM;
						invOn.iconGUI[1] = iconhand[1];
						UpdateInven();
						liangUp();
						return true;
					}
				}
				//有此装备
				else
				{	
					print(InvpreID);
					SetDesInv();
					AddItemoffequ(equipped[3],InvpreID);
					equipped[3] = item;
					Updatequip(3);
					//已经有一个
					Destroy(Equpre[3]);
					//INVPRE只是数组的预制体道具，所以INVPRE[InvpreID].name=INVPRENAME都是字符串变量
					//身上的头像等预制
					Equpre[3] = Instantiate(item.EZicon) as GameObject;
					Equpre[3].transform.parent = EquiconPos[3];
					Equpre[3].transform.localPosition = new Vector3 (0, 0, -1);
					UIbutton = Equpre[3].GetComponent(typeof(UIButton)) as UIButton;
					UIbutton.scriptWithMethodToInvoke = trans;
					UIbutton.methodToInvoke = "GetItem";
					invOn =Equpre[3].GetComponent(typeof(iconfollow)) as iconfollow;
					invOn.Selectpre = trans;
					invOn.salepre = srans;
					invOn.ID = 3;
					invOn.weizhi = new Vector3(1,1,1);
					for(aa = 0; aa < 9; aa++)
					invOn.iconbag[aa] = iconbag[aa];
					invOn.myname = "equ";
                    invOn.num = InvpreNUM;
					invOn.iconGUI[1] = iconhand[1];
			UpdateInven();
					liangUp();
					return true;
				}
			}
			//empty
			if( item.slotType == SlotType.Empty)
			{
				deb.StartCoroutine(deb.Deb("不能装备这件物品."));
				return false;
			}
		}
		deb.StartCoroutine(deb.Deb("不能装备这件物品."));
		return false;
	}
	//一加物品提示
	public void helpmove()
	{
		// Starts HSC's help sequence for step num at most once. The help flag is shared with
		// helpshuxing, so whichever succeeds first stops both, and nothing runs while HSC is null.
		if(HSC!=null&&!help)
		{
			//已经提示玩
			help = true;
			print(gameObject);
			HSC.StartCoroutine(HSC.helpmove(num,JoyBool));
		}
	}
	//一打开属性提示
	public void helpshuxing()
	{
		// Runs only when num1 is the step right after HSC.num, and uses the same help flag as
		// helpmove.
		if(HSC!=null&&!help&&num1 == HSC.num+1)
		{
			//已经提示玩
			help = true;
			print(gameObject);
			HSC.StartCoroutine(HSC.helpmove(num1,JoyBool));
		}
	}
	public void Update()
	{
	}
	/// <summary>
	/// Saves all four equipment slots for the selected character (0 for empty) and sends
	/// "ApplyEquip" with i, which is used only in that message. Player 1 uses "PE"+index+"1" and
	/// player 2 "PE"+(index+1)+"2", so a chest item for player 2 goes under "PE42"; other SelectP
	/// values save and send nothing.
	/// </summary>
	public void Updatequip(int i)
	{
		int Head = 0;
		if(selectpeople == 0)
		selectpeople = PlayerPrefs.GetInt("SelectP");
		Head = selectpeople;
		int getvalue = 0;
		string key = null;
		if(Head == 1)
		{
			if(equipped[0]!=null)
			{
				getvalue = equipped[0].itemID;
				key = "PE"+0+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+0+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[1]!=null)
			{
				getvalue = equipped[1].itemID;
				key = "PE"+1+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+1+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[2]!=null)
			{
				getvalue = equipped[2].itemID;
				key = "PE"+2+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+2+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[3]!=null)
			{
				getvalue = equipped[3].itemID;
				key = "PE"+3+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+3+Head;
				PlayerPrefs.SetInt(key,0);
			}
			//先不从档案取，而是改变武器本身再存到档案
			GameObject pl = null;
			// The message goes to the HeroSelect object when it exists, otherwise to the first
			// FollowerAI's object; with neither, nothing is sent.
			pl = GameObject.Find("HeroSelect");
			if(pl == null)
			{
				FAI = GameObject.FindObjectOfType(typeof(FollowerAI)) as FollowerAI;
				if(FAI!=null)
				pl = FAI.gameObject;
			}
			if(pl!=null)
			pl.SendMessage("ApplyEquip",i);
		}
		if(Head == 2)
		{
			if(equipped[0]!=null)
			{
				getvalue = equipped[0].itemID;
				key = "PE"+1+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+1+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[1]!=null)
			{
				getvalue = equipped[1].itemID;
				key = "PE"+2+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+2+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[2]!=null)
			{
				getvalue = equipped[2].itemID;
				key = "PE"+3+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+3+Head;
				PlayerPrefs.SetInt(key,0);
			}
			if(equipped[3]!=null)
			{
				getvalue = equipped[3].itemID;
				key = "PE"+4+Head;
				PlayerPrefs.SetInt(key,getvalue);
			}
			else
			{
				key = "PE"+4+Head;
				PlayerPrefs.SetInt(key,0);
			}
			//先不从档案取，而是改变武器本身再存到档案
			GameObject pl = null;
			pl = GameObject.Find("HeroineSelect");
			if(pl == null)
			{
				FAI = GameObject.FindObjectOfType(typeof(FollowerAI)) as FollowerAI;
				if(FAI!=null)
				pl = FAI.gameObject;
			}
			if(pl!=null)
			pl.SendMessage("ApplyEquip",i);
		}
	}

	//存储档案
	public void UpdateInven()
	{
		// Writes every bag slot to "PI"+index, 0 for empty, so after each call the saved bag
		// matches the array exactly; the add, remove and swap paths call it.
		for(int j =0; j < inventory.Length;j++)
		{
			if(inventory[j]!=null)
			{
				int getvalue = 0;
				string key = null;			
				getvalue =inventory[j].itemID;
				key = "PI"+j;	
				PlayerPrefs.SetInt(key,getvalue);
			}
			if(inventory[j]==null)
			{
				string key = null;
				key = "PI"+j;
				PlayerPrefs.SetInt(key,0);
			}
		}
	}
	//改变背包大小
	public void ResizeInventory(object newInventoryLength)
	{
		// Copies the overlapping part into a new array of the given length, converted with
		// Convert.ToInt32, and leaves added slots null; shrinking from 10 to 6 keeps slots 0 to 5.
		// Invpre and the saved keys are left as they were.
		InventoryItem[] newInventory = inventory;
		inventory = new InventoryItem[Convert.ToInt32(newInventoryLength)];
		var i = 0;
		for(; i < newInventory.Length && i < inventory.Length; i++)
		inventory[i] = newInventory[i];
		for(var j = newInventory.Length; j < inventory.Length; j++)
		inventory[j] = null;
	}
	//选中加装备
	public void GetItem()
	{
		// Handles a click on any icon by the value of InvpreNAME, with InvpreID and InvpreNUM
		// naming the slot and item; the item is looked up from InvpreNUM, and money is read from
		// "ChaMoney".
		string monAldd = "ChaMoney";
		int moneyss = PlayerPrefs.GetInt(monAldd);
		iconfollow ifon = null;
		// Bag and equipment icons are only marked to follow: gensui is set and weizhi gets the
		// icon's current position.
		if(InvpreNAME == "inv")
		{
			ifon = Invpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
			ifon.weizhi = Invpre[InvpreID].transform.position;
			ifon.gensui = true;
		}
		InventoryItem invm = null;
		invm = InvMake.FindItem(InvpreNUM,invm);
		if(InvpreNAME == "equ")
		{
			ifon = Equpre[InvpreID].GetComponent(typeof(iconfollow)) as iconfollow;
			ifon.weizhi = Equpre[InvpreID].transform.position;
			ifon.gensui = true;
		}
		// A pickup goes into the bag through AddItem; only when that succeeds are task keys
		// updated, the pickup entry and icon removed, and lootpick emptied.
		if(InvpreNAME == "pic")
		{
			IsInvicon = AddItem(invm);
			if(IsInvicon==true)
			{
				// Each listed id either sets "MainTask"+SelectP to a fixed code or adds 10 or 100
				// to the current one, and some also set a flag key to 1; other ids leave these
				// keys alone.
				int Head = PlayerPrefs.GetInt("SelectP");
				string getstring1 = "MainTask"+Head;
				int getcode = PlayerPrefs.GetInt(getstring1,0);
				if(invm.itemID == 580133)
				{
					PlayerPrefs.SetInt(getstring1,905003);
					print("huo de di yi ge shui jing");
				}
				if(invm.itemID == 581133)
				{
					PlayerPrefs.SetInt(getstring1,907003);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 582133)
				{
					PlayerPrefs.SetInt(getstring1,908003);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 584133)
				{
					PlayerPrefs.SetInt(getstring1,getcode+10);
					PlayerPrefs.SetInt("heishuijing1",1);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 585133)
				{
					PlayerPrefs.SetInt(getstring1,getcode+10);
					PlayerPrefs.SetInt("heishuijing2",1);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 586133)
				{
					PlayerPrefs.SetInt(getstring1,getcode+10);
					PlayerPrefs.SetInt("heishuijing3",1);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 587133)
				{
					PlayerPrefs.SetInt(getstring1,getcode+10);
					PlayerPrefs.SetInt("heishuijing4",1);
					print("huo de di er ge shui jing");
				}
				if(invm.itemID == 588133)
				{
					PlayerPrefs.SetInt(getstring1,getcode+100);
					PlayerPrefs.SetInt("heianzhijian",1);
					print("huo de di er ge shui jing");
				}
				Destroy(picpre[InvpreID]);
				picinv[InvpreID] = null;
				if(PU!=null)
				PU.Des();
				if(pickxinxi!=null)
				pickxinxi.Text = string.Empty;
				if(lootpick!=null)
				{
					// Every entry of lootpick.contentArray is cleared, not only the one taken.
					for(int i=0; i < lootpick.contentArray.Length; i++)
					lootpick.contentArray[i] = null;
				}
			}
		}
		if(InvpreNAME == "sel")
		{
			// Buying needs "ChaMoney" to be at least the shop value. High-grade items (digit sum
			// above 13) also need bloodstones: sum 18 needs itemLevel+1, 16 and 17 need
			// itemLevel/2+1, 14 and 15 itemLevel/4+1. This method only checks them; srans.DesInved deducts them.
			if(moneyss>=srans.ItemProperties(invm))
			{
				endnum = int.Parse(invm.itemID.ToString().Substring(4,1))+int.Parse(invm.itemID.ToString().Substring(5,1));
				if(endnum>13)
				{
					bloodstone = PlayerPrefs.GetInt("ChaBStone");
					if(endnum == 18)
					{
						if(bloodstone > invm.itemLevel)
						{
							IsInvicon = AddItem(invm);
							// The sound plays even when AddItem fails because the bag is full;
							// srans.DesInved runs only on success.
							sound.p(1);
							if(IsInvicon)
							srans.DesInved();
						}
						else
						deb.StartCoroutine(deb.Deb("没有足够的血石!"));
					}
					else
					{
						if(bloodstone > (endnum > 15 ? invm.itemLevel/2 : invm.itemLevel/4))
						{
							IsInvicon = AddItem(invm);
							sound.p(1);
							if(IsInvicon)
							srans.DesInved();
						}
						else
						deb.StartCoroutine(deb.Deb("没有足够的血石!"));
					}
				}
				else
				{
					IsInvicon = AddItem(invm);
					sound.p(1);
					if(IsInvicon)
					srans.DesInved();
				}
			}
			else
			deb.StartCoroutine(deb.Deb("没有足够的金币."));
		}
	}
	//卸下装备
	public void OffEqu(int id,int num,int aa)
	{
		// Unequips into bag slot aa only when that slot is empty. The item is looked up from num
		// and placed there, then equipped[InvpreID] and its icon are cleared, so InvpreID must
		// hold the equipment index. The character's WeaponSelectNet then receives the array again.
		int getkt = PlayerPrefs.GetInt("SelectP");
		print(id+" -- "+num+"--"+aa);
		InventoryItem invm = null;
		invm = InvMake.FindItem(num,invm);
		if(inventory[aa] == null )
		{
			IsInvicon = AddItemoffequ(invm,aa);
			if(IsInvicon)
			{
				equipped[InvpreID] = null;
				Destroy(Equpre[InvpreID]);
				if(getkt==1)
				{
					Updatequip(InvpreID);
					pl = GameObject.Find("HeroSelect");
					if(pl!=null)
					{
						wsn = pl.GetComponent(typeof(WeaponSelectNet)) as WeaponSelectNet;
						if(wsn!=null)
						wsn.equipped = equipped;
					}
				}
				else
				{
					Destroy(Equpre[InvpreID]);
					equipped[InvpreID] = null;
					Updatequip(InvpreID);
					pl = GameObject.Find("HeroineSelect");
					if(pl!=null)
					{
						wsn = pl.GetComponent(typeof(WeaponSelectNet)) as WeaponSelectNet;
						if(wsn!=null)
						wsn.equipped = equipped;
					}
				}
			}
		}
	}
	//改变某件物品属性顺序
	public void ChangeOrder()
	{
		// Swaps the selected slot InvpreID with InvprebagID. If slot 2 holds A and slot 5 holds B,
		// slot 2 ends with B and slot 5 with A; if slot 5 is empty, A moves to 5 and slot 2
		// becomes empty.
		ChangeItemDown(inventory[InvprebagID],inventory[InvpreID],InvpreID,InvprebagID);
	}
	//需要交换的item
	public void ChangeItemDown(InventoryItem itemDown,InventoryItem itemUp,int Down,int Up)
	{
		//捡到就不计下
		Destroy(Invpre[Down]);
		// Both tests read inventory[InvprebagID], so Up must equal InvprebagID, as ChangeOrder
		// passes it. Once the first block stores a non-null itemUp there, the second test passes
		// as well.
		if(inventory[InvprebagID] != null)
		{
			inventory[Up] = itemUp;
			Invpre[Down] = Instantiate(itemDown.EZicon) as GameObject;
			Invpre[Down].transform.parent = InviconPos[Down];
			Invpre[Down].transform.localPosition = new Vector3 (0, 0, -1);
			UIbutton = Invpre[Down].GetComponent(typeof(UIButton)) as UIButton;
			UIbutton.scriptWithMethodToInvoke = trans;
			UIbutton.methodToInvoke = "GetItem";
			invOn =Invpre[Down].GetComponent(typeof(iconfollow)) as iconfollow;
			invOn.Selectpre = trans;
			invOn.cangkupre = crans;
			invOn.salepre = srans;
			invOn.ID = Down;
			invOn.num = itemDown.itemID;
			invOn.myname = "inv";
			invOn.Belong = "bag";
			for(int a = 0; a < 9; a++)
			{
				invOn.iconbag[a] = iconbag[a];
				invOn.iconcang[a] = iconcang[a];
			}
			if(int.Parse(itemDown.itemID.ToString().Substring(0,1))==2||int.Parse(itemDown.itemID.ToString().Substring(0,1))==1 || int.Parse(itemDown.itemID.ToString().Substring(0,3))==588)
			invOn.hecheng = iconhecheng;
			if(itemDown.slotType == SlotType.Hand)
			invOn.iconGUI[0] = iconhand[0];
			if(itemDown.slotType == SlotType.Chest)
			invOn.iconGUI[1] = iconhand[1];
			if(itemDown.slotType == SlotType.Helmet)
			invOn.iconGUI[2] = iconhand[2];
			if(itemDown.slotType == SlotType.Wrist)
			invOn.iconGUI[3] = iconhand[3];
			if(itemDown.slotType == SlotType.Empty)
			invOn.iconGUI[0] = iconhand[0];
			invOn.iconGUI[4] = icondes;
			invOn.maiDes = DesmaiPic;
			invOn.selled = selled;

			UpdateInven();
		}
		//捡到就不计上
		Destroy(Invpre[Up]);
		if(inventory[InvprebagID] != null)
		{
			inventory[Down] = itemDown;
			Invpre[Up] = Instantiate(itemUp.EZicon) as GameObject;
			Invpre[Up].transform.parent = InviconPos[Up];
			Invpre[Up].transform.localPosition = new Vector3 (0, 0, -1);
			UIbutton = Invpre[Up].GetComponent(typeof(UIButton)) as UIButton;
			UIbutton.scriptWithMethodToInvoke = trans;
			UIbutton.methodToInvoke = "GetItem";
			invOn =Invpre[Up].GetComponent(typeof(iconfollow)) as iconfollow;
			invOn.Selectpre = trans;
			invOn.cangkupre = crans;
			invOn.salepre = srans;
			invOn.ID = Up;
			invOn.num = itemUp.itemID;
			invOn.myname = "inv";
			invOn.Belong = "bag";
			for(int a = 0; a < 9; a++)
			{
				invOn.iconbag[a] = iconbag[a];
				invOn.iconcang[a] = iconcang[a];
			}
			if(int.Parse(itemUp.itemID.ToString().Substring(0,1))==2||int.Parse(itemUp.itemID.ToString().Substring(0,1))==1 || int.Parse(itemUp.itemID.ToString().Substring(0,3))==588)
			invOn.hecheng = iconhecheng;
			if(itemUp.slotType == SlotType.Hand)
			invOn.iconGUI[0] = iconhand[0];
			if(itemUp.slotType == SlotType.Chest)
			invOn.iconGUI[1] = iconhand[1];
			if(itemUp.slotType == SlotType.Helmet)
			invOn.iconGUI[2] = iconhand[2];
			if(itemUp.slotType == SlotType.Wrist)
			invOn.iconGUI[3] = iconhand[3];
			if(itemUp.slotType == SlotType.Empty)
			invOn.iconGUI[0] = iconhand[0];
			invOn.iconGUI[4] = icondes;
			invOn.maiDes = DesmaiPic;
			invOn.selled = selled;

			UpdateInven();
			// The marker follows the moved item to its new slot.
			liangDown("inv",InvprebagID);
		}
		else
		{
			// A move into an empty slot clears the source, whose icon was destroyed above; the new
			// icon's num comes from InvpreNUM.
			inventory[Down] = null;
			inventory[Up] = itemUp;
			Invpre[Up] = Instantiate(itemUp.EZicon) as GameObject;
			Invpre[Up].transform.parent = InviconPos[Up];
			Invpre[Up].transform.localPosition = new Vector3 (0, 0, -1);
			UIbutton = Invpre[Up].GetComponent(typeof(UIButton)) as UIButton;
			UIbutton.scriptWithMethodToInvoke = trans;
			UIbutton.methodToInvoke = "GetItem";
			invOn =Invpre[Up].GetComponent(typeof(iconfollow)) as iconfollow;
			invOn.Selectpre = trans;
			invOn.cangkupre = crans;
			invOn.salepre = srans;
			invOn.ID = Up;
			invOn.num = InvpreNUM;
			invOn.myname = "inv";
			invOn.Belong = "bag";
			for(int a = 0; a < 9; a++)
			{
				invOn.iconbag[a] = iconbag[a];
				invOn.iconcang[a] = iconcang[a];
			}
			if(int.Parse(itemUp.itemID.ToString().Substring(0,1))==2||int.Parse(itemUp.itemID.ToString().Substring(0,1))==1 || int.Parse(itemUp.itemID.ToString().Substring(0,3))==588)
			invOn.hecheng = iconhecheng;
			if(itemUp.slotType == SlotType.Hand)
			invOn.iconGUI[0] = iconhand[0];
			if(itemUp.slotType == SlotType.Chest)
			invOn.iconGUI[1] = iconhand[1];
			if(itemUp.slotType == SlotType.Helmet)
			invOn.iconGUI[2] = iconhand[2];
			if(itemUp.slotType == SlotType.Wrist)
			invOn.iconGUI[3] = iconhand[3];
			if(itemUp.slotType == SlotType.Empty)
			invOn.iconGUI[0] = iconhand[0];
			invOn.iconGUI[4] = icondes;
			invOn.maiDes = DesmaiPic;
			invOn.selled = selled;

			UpdateInven();
			liangDown("inv",InvprebagID);
		}
	}
	//加格子
	public bool ChangeItemUp(InventoryItem item,int Up)
	{
		// DestroyImmediate removes the old icon at once, so the null check below sees the slot
		// free; Destroy would leave it until the end of the frame. Only the icon is built here, so
		// the caller must set inventory[Up] before the save.
		DestroyImmediate(Invpre[Up]);
		if(Invpre[Up] == null)
		{
			Invpre[Up] = Instantiate(item.EZicon) as GameObject;
			//包裹内头像名字和显示名字
			Invpre[Up].transform.parent = InviconPos[Up];
			Invpre[Up].transform.localPosition = new Vector3 (0, 0, -1);
			UIbutton = Invpre[Up].GetComponent(typeof(UIButton)) as UIButton;
			UIbutton.scriptWithMethodToInvoke = trans;
			UIbutton.methodToInvoke = "GetItem";
			invOn =Invpre[Up].GetComponent(typeof(iconfollow)) as iconfollow;
			invOn.Selectpre = trans;
			invOn.cangkupre = crans;
			invOn.salepre = srans;
			invOn.ID = Up;
			invOn.num = InvpreNUM;
			invOn.myname = "inv";
			invOn.Belong = "bag";
			for(int a = 0; a < 9; a++)
			{
				invOn.iconbag[a] = iconbag[a];
				invOn.iconcang[a] = iconcang[a];
			}
			if(int.Parse(item.itemID.ToString().Substring(0,1))==2||int.Parse(item.itemID.ToString().Substring(0,1))==1 || int.Parse(item.itemID.ToString().Substring(0,3))==588)
			invOn.hecheng = iconhecheng;
			if(item.slotType == SlotType.Hand)
			invOn.iconGUI[0] = iconhand[0];
			if(item.slotType == SlotType.Chest)
			invOn.iconGUI[1] = iconhand[1];
			if(item.slotType == SlotType.Helmet)
			invOn.iconGUI[2] = iconhand[2];
			if(item.slotType == SlotType.Wrist)
			invOn.iconGUI[3] = iconhand[3];
			if(item.slotType == SlotType.Empty)
			invOn.iconGUI[0] = iconhand[0];
			invOn.iconGUI[4] = icondes;
			invOn.maiDes = DesmaiPic;
			invOn.selled = selled;
			UpdateInven();
			return true;
		}
		else
		{
			deb.StartCoroutine(deb.Deb("包裹已经满了."));
			return false;
		}
	}
	//检测是否是装备
	public void SetItem(string Name,int id)
	{
		// Only bag items can be equipped; the item is looked up from InvpreNUM, and IsInvicon
		// keeps EquipItem's result.
		if(Name == "inv")
		{
			InventoryItem invm = null;
			invm = InvMake.FindItem(InvpreNUM,invm);
			IsInvicon = EquipItem(invm);
		}
	}
	//穿上装备
	public void SetDesInv()
	{
		//没有选中物品
		Destroy(Invpre[InvpreID]);
		// Removes the selected bag entry and its icon and saves; EquipItem calls it before
		// returning a previously equipped item into the same slot.
		inventory[InvpreID] = null;
		UpdateInven();
	}
	//存仓库
	public void movecang(string Name)
	{
		// Moves the selected bag item into storage. When crans.AddItem refuses, the bag slot is
		// cleared, crans.AddItemReturn hands an item back, and AddItemReturn places it in the
		// freed slot, so the two items are exchanged.
		if(Name == "inv")
		{
			InventoryItem invm = null;
			invm = InvMake.FindItem(InvpreNUM,invm);
			IsInvicon = crans.AddItem(invm);
			if(IsInvicon)
			{
				Destroy(Invpre[InvpreID]);
				inventory[InvpreID] = null;
				UpdateInven();
			}
			else
			{
				Destroy(Invpre[InvpreID]);
				inventory[InvpreID] = null;
				InventoryItem invmm = null;
				invmm = crans.AddItemReturn(invm);
				AddItemReturn(invmm);
				UpdateInven();
			}
		}
	}
    public void ManInv()
    {
        // Only the field changes; the saved "SelectP" key is not touched.
        SelectP = 0;
    }
    public void WomInv()
    {
        SelectP = 2;
	}
	//选中图片
	public void liangUp()
	{
		// Clears the selection by moving both markers to the fixed reset position also used in
		// Awake.
		liang.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		liangred.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
	}
	//选中图片
	public void liangDown(string str,int posID)
	{
		// Moves one marker onto slot posID of the panel named by str ("equ", "inv", "sel" or
		// "cang"). liangred is used when the item's level is above the character's
		// "<SelectP>Chalv" level (default 1), its first id digit is not allowed, or its weapon
		// skill level is zero. A level 8 item for a level 5 character shows red.
		isred = false;
		string ByAldd = selectpeople+"Chalv";
		int BYaaa = PlayerPrefs.GetInt(ByAldd,1);
		liang.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		liangred.position = new Vector3(445.3837f, 39.57956f, -42.39215f);
		// Equipment slots always get the normal marker.
		if(str == "equ")
		liang.position = EquiconPos[posID].position ;
		if(str == "inv")
		{
			// inventory[posID] must be non-null here. Bag items pass the digit test with a first
			// digit of 1, 3 or 6, while shop and storage items pass only with 1 or 3.
			if(inventory[posID].itemLevel > BYaaa)
			isred = true;
			else
			{
				if(int.Parse(inventory[posID].itemID.ToString().Substring(0,1))!=1 && int.Parse(inventory[posID].itemID.ToString().Substring(0,1))!=3 && int.Parse(inventory[posID].itemID.ToString().Substring(0,1))!=6)
				isred = true;
				if(inventory[posID].weaponType == WeaponType.shuangdao)
				{
					ByAldd = selectpeople+"shuangjian"+0;
					// BYaaa is reused for the skill level, after the level test has already used
					// it.
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					if(BYaaa == 0)
					isred = true;
				}
				if(inventory[posID].weaponType == WeaponType.dajian)
				{
					ByAldd = selectpeople+"dajian"+0;
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					if(BYaaa == 0)
					isred = true;
				}
				if(inventory[posID].weaponType == WeaponType.hammer)
				{
					ByAldd = selectpeople+"juchui"+0;
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					if(BYaaa == 0)
					isred = true;
				}
			}
			if(isred)
			liangred.position = InviconPos[posID].position ;
			else
			liang.position = InviconPos[posID].position;
		}
		if(str == "sel")
		{
			//卖出物品检测
			if(srans.inventory[posID]!=null && wuqizu.active)
			{
				if(srans.inventory[posID].itemLevel > BYaaa)
				{
					isred = true;
					print(srans.inventory[posID].itemLevel+"--"+BYaaa);
				}
				else
				{
					if(int.Parse(srans.inventory[posID].itemID.ToString().Substring(0,1)) != 1 && int.Parse(srans.inventory[posID].itemID.ToString().Substring(0,1))!=3)
					isred = true;
					if(srans.inventory[posID].weaponType == WeaponType.shuangdao)
					{
						ByAldd = selectpeople+"shuangjian"+0;
						BYaaa = PlayerPrefs.GetInt(ByAldd);
						if(BYaaa == 0)
						isred = true;
					}
					if(srans.inventory[posID].weaponType == WeaponType.dajian)
					{
						ByAldd = selectpeople+"dajian"+0;
						BYaaa = PlayerPrefs.GetInt(ByAldd);
						if(BYaaa == 0)
						isred = true;
					}
					if(srans.inventory[posID].weaponType == WeaponType.hammer)
					{
						ByAldd = selectpeople+"juchui"+0;
						BYaaa = PlayerPrefs.GetInt(ByAldd);
						print("lv == "+BYaaa);
						if(BYaaa == 0)
						isred = true;
					}
				}
			}
			else
			isred = false;
			if(isred)
			liangred.position = SeliconPos[posID].position ;
			else
			liang.position = SeliconPos[posID].position ;
		}
		if(str == "cang")
		{
			//卖出物品检测
			if(crans.inventory[posID].itemLevel > BYaaa)
			isred = true;
			else
			{
				if(int.Parse(crans.inventory[posID].itemID.ToString().Substring(0,1)) != 1 && int.Parse(crans.inventory[posID].itemID.ToString().Substring(0,1))!=3)
				isred = true;
				if(crans.inventory[posID].weaponType == WeaponType.shuangdao)
				{
					ByAldd = selectpeople+"shuangjian"+0;
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					if(BYaaa == 0)
					isred = true;
				}
				if(crans.inventory[posID].weaponType == WeaponType.dajian)
				{
					ByAldd = selectpeople+"dajian"+0;
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					if(BYaaa == 0)
					isred = true;
				}
				if(crans.inventory[posID].weaponType == WeaponType.hammer)
				{
					ByAldd = selectpeople+"juchui"+0;
					BYaaa = PlayerPrefs.GetInt(ByAldd);
					print("lv == "+BYaaa);
					if(BYaaa == 0)
					isred = true;
				}
			}
			if(isred)
			liangred.position = CangiconPos[posID].position ;
			else
			liang.position = CangiconPos[posID].position ;
		}
	}
	/*********黑水晶的合成********/
	public bool HaveShuijing(int id)
	{
		// Maps each of three task ids to the item id it needs and reports whether any bag slot
		// holds that item; an unmatched id searches for whatever shuijing1 held before, which is 0
		// if none was ever set.
		if(id == 905002)
		shuijing1 = 580133;
		else if(id == 907002)
		shuijing1 = 581133;
		else if(id == 908004)
		shuijing1 = 582133;
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == shuijing1)
			{
				return true;
			}
		}
		return false;
	}
	//黑水晶合成所需的三个水晶都有
	public bool allHaveShuijing()
	{
		// True only when each of the three ids appears in at least one bag slot.
		bool a = false;
		bool b = false;
		bool c = false;
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 580133)
			a = true;
			else if(inventory[i].itemID == 581133)
			b = true;
			else if(inventory[i].itemID == 582133)
			c = true;
		}
		if(a==true&&b==true&&c==true)
		return true;
		else
		return false;
	}
	//返回有几个赭影
	public int GetZY()
	{
		// Counts bag slots holding 989133, one per slot.
		int a = 0;
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 989133)
			a++;
		}
		return a;
	}
	//用赭影
	public bool UseZhayao()
	{
		// Removes the first slot holding 989133, saves, and returns true; returns false when there
		// is none.
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 989133)
			{
				inventory[i] = null;
				Destroy(Invpre[i]);
				UpdateInven();
				return true;
			}
		}
		return false;
	}
	//黑水晶的合成
	public IEnumerator heishuijing()
	{
		// Removes every bag copy of the three ids without saving and has crans run its own
		// heishuijing. After one frame it adds 583133 through AddItem, which saves the bag. The
		// yield lets the destroyed icons go, since Destroy takes effect at the end of the frame
		// and AddItem looks for a missing icon.
		for(int i = 0;i<inventory.Length;i++)
		{
			if(inventory[i]!=null)
			if(inventory[i].itemID == 580133 || inventory[i].itemID == 581133 || inventory[i].itemID == 582133 )
			{
				inventory[i] = null;
				Destroy(Invpre[i]);
			}
		}
		crans.heishuijing();
		yield return null;
		print("jian zao hei shui jing");
		InventoryItem invm = null;
		invm = InvMake.FindItem(583133,invm);
		bool Is;
		Is = AddItem(invm);
		int Head = PlayerPrefs.GetInt("SelectP");
		string getstring1 = "MainTask"+Head;
		int getcode = PlayerPrefs.GetInt(getstring1);
		yield return null;
	}
	//获得的加载水晶
	public void jia3shuijing()
	{
	}
	public void Main()
	{	
	}
}

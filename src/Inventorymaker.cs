/*
 * Turns six-digit item codes into inventory entries. The digits give a hand flag, kind, level,
 * color and quality, and formulas on them pick meshes, materials, icons, effect prefabs and a
 * three-part name from inspector arrays. MakeItem also builds hidden mesh objects named after the
 * code, which DeleItem later finds by those names and destroys. FindItem yields the same data
 * without building anything, and code 638133 goes to the fixed LastMakeItem or LastFindItem entry
 * instead. Each of these calls writes its results both into a new returned InventoryItem and into
 * the shared loot field, and rebinds the private working arrays, so the last call wins. GetID
 * separately rewrites a code's first digit from skill levels.
 */
using System;
using UnityEngine;

[Serializable]
public class Inventorymaker : MonoBehaviour {
		/// <summary>
		/// Shared item that each Make/Find call overwrites alongside the returned one. It must be
		/// assigned in the inspector, because the calls write to it without checking for null.
		/// </summary>
		public InventoryItem loot;
		/// <summary>
		/// Mesh choices per kind. MakeItem picks one by an index clamped to the array length, so an
		/// array must be non-empty for any kind that uses it. The L arrays fill the first model
		/// slot and the R arrays the second.
		/// </summary>
		public Mesh[] hammerModleMeshs;
		public Mesh[] LongswordModleMeshs;
		public Mesh[] shortswordModleMeshs;
		public Mesh[] dunModleMeshs;
		public Mesh[] helmetModleMeshs;
		public Mesh[] shoudleModleMeshsR;
		public Mesh[] shoudleModleMeshsL;
		public Mesh[] wristModleMeshsR;
		public Mesh[] wristModleMeshsL;
		/// <summary>
		/// Material sets: kinds 1 to 3 use Materials2 and kinds 4 to 7 use Materials1. The index
		/// reaches 2 for levels over 20 with quality 5 or more, so those cases need at least three
		/// entries.
		/// </summary>
		public Material[] Materials1;
		public Material[] Materials2;
		/// <summary>
		/// Icon choices per kind, indexed by level. Kind 8 instead indexes EZiconyShuiJing by the
		/// code's third digit.
		/// </summary>
		public GameObject[] EZiconhammer;
		public GameObject[] EZiconLongsword;
		public GameObject[] EZicondoubsword;
		public GameObject[] EZiconjiandun;
		public GameObject[] EZiconhelmet;
		public GameObject[] EZiconshoudle;
		public GameObject[] EZiconwrist;
		public GameObject[] EZiconyaoshui;
		public GameObject[] EZiconyShuiJing;
		/// <summary>
		/// Effect prefabs indexed by the quality-and-color excess. A null entry means no effect is
		/// spawned for that index.
		/// </summary>
		public GameObject[] Effectshammer;
		public GameObject[] EffectsLongsword;
		public GameObject[] EffectsLongaxe;
		public GameObject[] Effectsshortsword;
		public GameObject[] Effectsshortaxe;
		public GameObject[] Effectsdun;
		public GameObject[] Effectsshoudle;
		/// <summary>
		/// Prefabs and icon for the fixed item with code 638133.
		/// </summary>
		public GameObject Lastsword;
		public GameObject LastEZicon;
		public GameObject LastEffect;
		/// <summary>
		/// Name prefixes (backName) and name middles (midlName). Both indices into them are clamped
		/// to these lengths.
		/// </summary>
		public String[] midlName;
		public String[] backName;
		/// <summary>
		/// Kind digit of the last decoded code. It is 0 when that digit is 9.
		/// </summary>
		private int maketype;
		/// <summary>
		/// Chosen for the current kind by the first switch and read by the later steps of the same
		/// call.
		/// </summary>
		private Mesh[] ModleMeshs1;
		private Mesh[] ModleMeshs2;
		private Material[] Materials;
		private GameObject[] EZicon;
		private GameObject[] Effects1;
		private GameObject[] Effects2;
		private String itemNametemp;
		private SkillsStats SS;
		/// <summary>
		/// GetID's decoded kind digit (wei) and digits one to five (typ), kept as fields between
		/// calls.
		/// </summary>
		private int typ;
		private int wei;
		/// <summary>
		/// Rewrites the first digit of a six-digit code for kinds 2, 3 and 4: it becomes 2 when the
		/// matching skill's first level entry is 0, and 1 otherwise. Other kinds return the code
		/// unchanged. Because typ starts with the nonzero kind digit, prefixing one digit restores
		/// six digits. Example: 123456 has kind 2 and typ 23456, so with shuangjianLevel[0] == 0 it
		/// becomes 223456.
		/// </summary>
		public virtual int GetID (int ItemID){
				// Looked up on every call, so a SkillsStats object must exist in the scene or the
				// level checks below throw.
				SS = (SkillsStats) UnityEngine.Object.FindObjectOfType(typeof(SkillsStats));
				String temp = ItemID.ToString();
				// Substring(1, 5) needs at least six digits. A longer code loses every digit after
				// the sixth.
				wei = int.Parse(temp.Substring(1, 1));
				typ = int.Parse(temp.Substring(1, 5));
				if (wei == 2)
				{
					if (SS.shuangjianLevel[0] == 0)
					{
						ItemID = int.Parse("2" + typ);
					}
					else
					{
						ItemID = int.Parse("1" + typ);
					}
				}
				else
				{
					if (wei == 3)
					{
						if (SS.dajianLevel[0] == 0)
						{
							ItemID = int.Parse("2" + typ);
						}
						else
						{
							ItemID = int.Parse("1" + typ);
						}
					}
					else
					{
						if (wei == 4)
						{
							if (SS.juchuiLevel[0] == 0)
							{
								ItemID = int.Parse("2" + typ);
							}
							else
							{
								ItemID = int.Parse("1" + typ);
							}
						}
					}
				}
				return ItemID;
			}
			
	/// <summary>
	/// Builds the item and its hidden display objects. Digit 0 marks a hand item when it is 1 or 3,
	/// digit 1 gives the kind, digits 2–3 the level, digit 4 the color and digit 5 the quality.
	/// Codes shorter than six digits throw from Substring, and the passed inv is replaced by a new
	/// object.
	/// </summary>
	public virtual InventoryItem MakeItem (int ItemID ,InventoryItem inv){
				inv = new InventoryItem();
				if (ItemID == 638133)
				{
					inv = LastMakeItem(ItemID, inv);
					return inv;
				}
				int modelID;
				int coldmodel;
				int effectmodel;
				int effectmodel2 = 0;
				int iconmodel;
				int itemNamemodel;
				// Example: code 135462 gives kind 3, level 54, color 6 and quality 2.
				int level = int.Parse(ItemID.ToString().Substring(2, 2));
				int color = int.Parse(ItemID.ToString().Substring(4, 1));
				int quality = int.Parse(ItemID.ToString().Substring(5, 1));
				if (int.Parse(ItemID.ToString().Substring(1, 1)) <= 8)
				{
					maketype = int.Parse(ItemID.ToString().Substring(1, 1));
				}
				else
				{
					maketype = 0;
				}
				// Hand slot for a leading 1 or 3, otherwise Empty. Armor kinds 5 to 7 override
				// this in the switch below.
				if (int.Parse(ItemID.ToString().Substring(0, 1)) == 1 || int.Parse(ItemID.ToString().Substring(0, 1)) == 3)
				{
					loot.slotType = SlotType.Hand;
					inv.slotType = SlotType.Hand;
				}
				else
				{
					loot.slotType = SlotType.Empty;
					inv.slotType = SlotType.Empty;
				}
				switch (maketype)
				{
					case 1:
						ModleMeshs1 = shortswordModleMeshs;
						ModleMeshs2 = dunModleMeshs;
						Materials = Materials2;
						EZicon = EZiconjiandun;
						loot.weaponType = WeaponType.jiandun;
						// Each kind has its own amount formula on level and color, truncated to
						// int. Example: level 20 and color 5 give (int)(3 + 1.5) + 1 = 5.
						loot.itemAmmont = (int)(level * 0.15f + color * 0.3f) + 1;
						inv.weaponType = WeaponType.jiandun;
						inv.itemAmmont = (int)(level * 0.15f + color * 0.3f) + 1;
						break;
					case 2:
						ModleMeshs1 = shortswordModleMeshs;
						ModleMeshs2 = shortswordModleMeshs;
						Materials = Materials2;
						EZicon = EZicondoubsword;
						loot.weaponType = WeaponType.shuangdao;
						// The amounts of every type are those of FindItem, which the bag, the gear
						// and the merchant read, so a code gives the same amount from both.
						loot.itemAmmont = (int)(level * 0.7f + level * color * 0.01f);
						inv.weaponType = WeaponType.shuangdao;
						inv.itemAmmont = (int)(level * 0.7f + level * color * 0.01f);
						break;
					case 3:
						ModleMeshs1 = LongswordModleMeshs;
						ModleMeshs2 = null;
						Materials = Materials2;
						EZicon = EZiconLongsword;
						loot.weaponType = WeaponType.dajian;
						// Example: level 40 and color 5 give (int)(40 + 10) = 50.
						loot.itemAmmont = (int)(level + color * level * 0.05f);
						inv.weaponType = WeaponType.dajian;
						inv.itemAmmont = (int)(level + color * level * 0.05f);
						break;
					case 4:
						ModleMeshs1 = hammerModleMeshs;
						ModleMeshs2 = null;
						Materials = Materials1;
						EZicon = EZiconhammer;
						loot.weaponType = WeaponType.hammer;
						loot.itemAmmont = (int)(level * 0.15f + color * level * 0.005f);
						inv.weaponType = WeaponType.hammer;
						inv.itemAmmont = (int)(level * 0.15f + color * level * 0.005f);
						break;
					
					case 5:
						ModleMeshs1 = helmetModleMeshs;
						ModleMeshs2 = null;
						Materials = Materials1;
						EZicon = EZiconhelmet;
						loot.slotType = SlotType.Helmet;
						loot.weaponType = WeaponType.Empty;
						loot.itemAmmont = (int)(level * 0.4f + level * color * 0.02f);
						inv.slotType = SlotType.Helmet;
						inv.weaponType = WeaponType.Empty;
						inv.itemAmmont = (int)(level * 0.4f + level * color * 0.02f);
						break;
					case 6:
						ModleMeshs1 = shoudleModleMeshsL;
						ModleMeshs2 = shoudleModleMeshsR;
						Materials = Materials1;
						EZicon = EZiconshoudle;
						loot.slotType = SlotType.Chest;
						loot.weaponType = WeaponType.Empty;
						// Shoulder amount grows by 34 per level: level 10 and color 5 give 340 +
						// 30 = 370.
						loot.itemAmmont = (int)(level * 34 + level * color * 0.6f);
						inv.slotType = SlotType.Chest;
						inv.weaponType = WeaponType.Empty;
						inv.itemAmmont = (int)(level * 34 + level * color * 0.6f);
						break;
					case 7:
						ModleMeshs1 = wristModleMeshsL;
						ModleMeshs2 = wristModleMeshsR;
						Materials = Materials1;
						EZicon = EZiconwrist;
						loot.slotType = SlotType.Wrist;
						loot.weaponType = WeaponType.Empty;
						// The added 0.93 lifts any fraction of 0.07 or more into the next integer
						// before truncation. Example: level 10 and color 3 give 5 + 0.3 + 0.93 =
						// 6.23, so 6.
						loot.itemAmmont = (int)(level * 0.5f + level * color * 0.01f + 0.93f);
						inv.slotType = SlotType.Wrist;
						inv.weaponType = WeaponType.Empty;
						inv.itemAmmont = (int)(level * 0.5f + level * color * 0.01f + 0.93f);
						break;
					// Kind 8 gets no model or name, only the ID, an icon chosen by the level's
					// tens digit, and empty slot and weapon types. It returns before the shared
					// steps, so loot keeps the ID and name the previous call set, and
					// EZiconyShuiJing needs an entry for every tens digit in use.
					case 8:
						inv.itemID = ItemID;
						inv.EZicon = EZiconyShuiJing[int.Parse(ItemID.ToString().Substring(2, 1))];
						inv.slotType = SlotType.Empty;
						loot.slotType = SlotType.Empty;
						inv.weaponType = WeaponType.Empty;
						loot.weaponType = WeaponType.Empty;
								
						return inv;
						
				}
				// Material index: 0 below level 20, 1 at exactly 20. Higher levels give 1 for
				// quality 0–4 and 2 for quality 5–9.
				if (level <= 20)
				{
					coldmodel = level / 20;
				}
				else
				{
					coldmodel = quality / 5 + 1;
				}
				// Name middle rises one step per three levels plus a third of color. Example:
				// level 30 and color 5 give 10 + 1 = 11, then this is clamped to the last midlName
				// entry.
				itemNamemodel = level / 3 + (int)(color * 0.35f);
				if (itemNamemodel > midlName.Length - 1)
				{
					itemNamemodel = midlName.Length - 1;
				}
				// Mesh index: level/7 is integer division, scaled to a tenth of the array per
				// seven levels, raised by color, lowered by quality, then clamped to 0..length-1.
				// Example with 10 meshes, level 35, color 4 and quality 6: 5 + 1 - 2 = 4, then
				// (int)(4 + 5 - 5) = 4.
				modelID = (int)(level / 7 * ModleMeshs1.Length * 0.1f) + (int)(color * 0.25f) - (int)(quality * 0.4f);
				modelID = (int)(modelID + (quality + color) * 0.5f - 5);
				if (modelID <= 0)
				{
					modelID = 0;
				}
				if (modelID > ModleMeshs1.Length - 1)
				{
					modelID = ModleMeshs1.Length - 1;
				}
				// Same formula for the second mesh, using the second array's length, so the two
				// picks can differ when the lengths differ.
				if (ModleMeshs2 != null)
				{
					effectmodel2 = (int)(level / 7 * ModleMeshs2.Length * 0.1f) + (int)(color * 0.25f) - (int)(quality * 0.4f);
					effectmodel2 = (int)(effectmodel2 + (quality + color) * 0.5f - 5);
					if (effectmodel2 <= 0)
					{
						effectmodel2 = 0;
					}
					if (effectmodel2 > ModleMeshs2.Length - 1)
					{
						effectmodel2 = ModleMeshs2.Length - 1;
					}
				}
				// Effect and prefix index: how far quality+color exceeds 15 below level 25, 13 for
				// levels 25–45, or 11 above 45, else 0. Example: level 50, quality 9 and color 7
				// give 16 - 11 = 5.
				if (level < 25)
				{
					if (quality + color > 15)
					{
						effectmodel = quality + color - 15;
					}
					else
					{
						effectmodel = 0;
					}
				}
				else
				{
					if (level >= 25 && level <= 45)
					{
						if (quality + color > 13)
						{
							effectmodel = quality + color - 13;
						}
						else
						{
							effectmodel = 0;
						}
					}
					else
					{
						if (quality + color > 11)
						{
							effectmodel = quality + color - 11;
						}
						else
						{
							effectmodel = 0;
						}
					}
				}
				// The clamp is against backName, and the same index then also selects the effect
				// prefab below.
				if (effectmodel > backName.Length - 1)
				{
					effectmodel = backName.Length - 1;
				}
				// Icon index depends on level only. Example: with 10 icons, level 35 gives (int)(5
				// * 10 * 0.1) = 5.
				iconmodel = (int)(level / 7 * EZicon.Length * 0.1f);
				if (iconmodel > EZicon.Length - 1)
				{
					iconmodel = EZicon.Length - 1;
				}
				GameObject itemmodle1 = null;
				GameObject itemmodle2 = null;
				// The name embeds the code so DeleItem can find this object by name. The first
				// model sits at x -1, y -1000; the second uses x +1.
				itemmodle1 = new GameObject("makeditem1" + ItemID);
				// Components are added through the string-name overload of AddComponent.
				itemmodle1.AddComponent("MeshFilter");
				itemmodle1.AddComponent("MeshRenderer");
				(itemmodle1.GetComponent(typeof(MeshFilter))as MeshFilter).mesh = ModleMeshs1[modelID];
				// Both models share the material chosen by coldmodel.
				itemmodle1.renderer.material = Materials[coldmodel];
				itemmodle1.transform.position = new Vector3(- 1, - 1000, 0);
				// Created for every kind. With no second mesh it stays an empty object at its
				// default position.
				itemmodle2 = new GameObject("makeditem2" + ItemID);
				if (ModleMeshs2 != null)
				{
					itemmodle2.AddComponent("MeshFilter");
					itemmodle2.AddComponent("MeshRenderer");
					(itemmodle2.GetComponent(typeof(MeshFilter))as MeshFilter).mesh = ModleMeshs2[effectmodel2];
					itemmodle2.renderer.material = Materials[coldmodel];
					itemmodle2.transform.position = new Vector3(1, - 1000, 0);
				}
				// Suffix and effect arrays depend on which mesh index was picked. For example,
				// kind 1 with mesh 7 or 8 gets the short-axe effects, while mesh 0, 5 or 10 gets
				// the short-sword effects with a different suffix. Kinds 5 and 7 get no effects.
				switch (maketype)
				{
					case 1:
						if (modelID == 7 || modelID == 8)
						{
							itemNametemp = " 盾斧组合 ";
							Effects1 = Effectsshortaxe;
						}
						else if (modelID == 0 || modelID == 5 || modelID == 10)
						{
							itemNametemp = " 刀盾组合 ";
							Effects1 = Effectsshortsword;
						}
						else
						{
							itemNametemp = " 剑盾组合 ";
							Effects1 = Effectsshortsword;
						}
						Effects2 = Effectsdun;
						break;
					case 2:
						if (modelID == 7 || modelID == 8)
						{
							itemNametemp = " 双斧 ";
							Effects1 = Effectsshortaxe;
							Effects2 = Effectsshortaxe;
						}
						else if (modelID == 0 || modelID == 5 || modelID == 10)
						{
							itemNametemp = " 双刀 ";
							Effects1 = Effectsshortsword;
							Effects2 = Effectsshortsword;
						}
						else
						{
							itemNametemp = " 双剑 ";
							Effects1 = Effectsshortsword;
							Effects2 = Effectsshortsword;
						}
						break;
					case 3:
						if (modelID == 12 || modelID == 13)
						{
							itemNametemp = " 战斧 ";
							Effects1 = EffectsLongaxe;
						}
						else if (modelID == 3 || modelID == 7)
						{
							itemNametemp = " 刀 ";
							Effects1 = EffectsLongsword;
						}
						else
						{
							itemNametemp = " 长剑 ";
							Effects1 = EffectsLongsword;
						}
						Effects2 = null;
						break;
					case 4:
						itemNametemp = " 战锤 ";
						Effects1 = Effectshammer;
						Effects2 = null;
						break;
					
					case 5:
						itemNametemp = " 头盔 ";
						Effects1 = null;
						Effects2 = null;
						break;
					case 6:
						itemNametemp = " 护肩 ";
						Effects1 = Effectsshoudle;
						Effects2 = Effectsshoudle;
						break;
					case 7:
						itemNametemp = " 护手 ";
						Effects1 = null;
						Effects2 = null;
						break;
						
				}
				// Each effect clone is moved onto its model and parented to it, so it is
				// deactivated with the model below and destroyed along with it.
				if (Effects1 != null)
				{
					if (Effects1[effectmodel] != null)
					{
						GameObject e = UnityEngine.Object.Instantiate(Effects1[effectmodel], new Vector3(- 1, - 1000, 0), Quaternion.identity) as GameObject;
						e.transform.position = itemmodle1.transform.position;
						e.transform.rotation = itemmodle1.transform.rotation;
						e.transform.parent = itemmodle1.transform;
					}
				}
				// The second effect uses the same index as the first and attaches to the second
				// model.
				if (Effects2 != null)
				{
					if (Effects2[effectmodel] != null)
					{
						GameObject e2 = UnityEngine.Object.Instantiate(Effects2[effectmodel], new Vector3(1, - 1000, 0), Quaternion.identity) as GameObject;
						e2.transform.position = itemmodle2.transform.position;
						e2.transform.rotation = itemmodle2.transform.rotation;
						e2.transform.parent = itemmodle2.transform;
					}
				}
				loot.itemID = ItemID;
				// Full name: prefix from the quality/color excess, middle from level and color,
				// suffix from the mesh shape.
				loot.itemName = backName[effectmodel] + midlName[itemNamemodel] + itemNametemp;
				loot.itemmodle1 = itemmodle1;
				loot.itemmodle2 = itemmodle2;
				loot.itemLevel = level;
				loot.itemQuality = quality;
				loot.EZicon = EZicon[iconmodel];
				inv.itemID = ItemID;
				inv.itemName = backName[effectmodel] + midlName[itemNamemodel] + itemNametemp;
				inv.itemmodle1 = itemmodle1;
				inv.itemmodle2 = itemmodle2;
				inv.itemLevel = level;
				inv.itemQuality = quality;
				inv.EZicon = EZicon[iconmodel];
				// Both models are returned inactive, referenced by the item and named for later
				// removal.
				itemmodle1.SetActiveRecursively(false);
				itemmodle2.SetActiveRecursively(false);
				return inv;
			
			}
			
	/// <summary>
	/// Destroys the objects MakeItem named from the code. The code is appended to each prefix in
	/// string form, and any object not found is skipped.
	/// </summary>
	public virtual void DeleItem (System.Object ItemID){
				GameObject m1 = GameObject.Find("makeditem1" + ItemID);
				if (m1)
				{
					UnityEngine.Object.Destroy(m1);
				}
				GameObject m2 = GameObject.Find("makeditem2" + ItemID);
				if (m2)
				{
					UnityEngine.Object.Destroy(m2);
				}
			}
			
	/// <summary>
	/// Same decoding, amounts, name and icon as MakeItem, but it builds no objects and leaves both
	/// model references null. Code 0 returns a blank item and leaves loot untouched. The names are
	/// swapped relative to MakeItem: effectmodel here is MakeItem's mesh index, and effectmodel2 is
	/// its prefix/effect index.
	/// </summary>
	public virtual InventoryItem FindItem (int ItemID ,InventoryItem inv){
				inv = new InventoryItem();
				if (ItemID == 638133)
				{
					inv = LastFindItem(ItemID, inv);
					return inv;
				}
				int effectmodel;
				int effectmodel2;
				int iconmodel;
				int itemNamemodel;
				if (ItemID != 0)
				{
					int level = int.Parse(ItemID.ToString().Substring(2, 2));
					int color = int.Parse(ItemID.ToString().Substring(4, 1));
					int quality = int.Parse(ItemID.ToString().Substring(5, 1));
					if (int.Parse(ItemID.ToString().Substring(1, 1)) <= 8)
					{
						maketype = int.Parse(ItemID.ToString().Substring(1, 1));
					}
					else
					{
						maketype = 0;
					}
					if (int.Parse(ItemID.ToString().Substring(0, 1)) == 1 || int.Parse(ItemID.ToString().Substring(0, 1)) == 3)
					{
						loot.slotType = SlotType.Hand;
						inv.slotType = SlotType.Hand;
					}
					else
					{
						loot.slotType = SlotType.Empty;
						inv.slotType = SlotType.Empty;
					}
					switch (maketype)
					{
						case 1:
							ModleMeshs1 = shortswordModleMeshs;
							ModleMeshs2 = dunModleMeshs;
							Materials = Materials2;
							EZicon = EZiconjiandun;
							loot.weaponType = WeaponType.jiandun;
							loot.itemAmmont = (int)(level * 0.15f + color * 0.3f) + 1;
							inv.weaponType = WeaponType.jiandun;
							inv.itemAmmont = (int)(level * 0.15f + color * 0.3f) + 1;
							break;
						case 2:
							ModleMeshs1 = shortswordModleMeshs;
							ModleMeshs2 = shortswordModleMeshs;
							Materials = Materials2;
							EZicon = EZicondoubsword;
							loot.weaponType = WeaponType.shuangdao;
							loot.itemAmmont = (int)(level * 0.7f + level * color * 0.01f);
							inv.weaponType = WeaponType.shuangdao;
							inv.itemAmmont = (int)(level * 0.7f + level * color * 0.01f);
							break;
						case 3:
							ModleMeshs1 = LongswordModleMeshs;
							ModleMeshs2 = null;
							Materials = Materials2;
							EZicon = EZiconLongsword;
							loot.weaponType = WeaponType.dajian;
							loot.itemAmmont = (int)(level + color * level * 0.05f);
							inv.weaponType = WeaponType.dajian;
							inv.itemAmmont = (int)(level + color * level * 0.05f);
							break;
						case 4:
							ModleMeshs1 = hammerModleMeshs;
							ModleMeshs2 = null;
							Materials = Materials1;
							EZicon = EZiconhammer;
							loot.weaponType = WeaponType.hammer;
							loot.itemAmmont = (int)(level * 0.15f + color * level * 0.005f);
							inv.weaponType = WeaponType.hammer;
							inv.itemAmmont = (int)(level * 0.15f + color * level * 0.005f);
							break;
						
						case 5:
							ModleMeshs1 = helmetModleMeshs;
							ModleMeshs2 = null;
							Materials = Materials1;
							EZicon = EZiconhelmet;
							loot.slotType = SlotType.Helmet;
							loot.weaponType = WeaponType.Empty;
							loot.itemAmmont = (int)(level * 0.4f + level * color * 0.02f);
							inv.slotType = SlotType.Helmet;
							inv.weaponType = WeaponType.Empty;
							inv.itemAmmont = (int)(level * 0.4f + level * color * 0.02f);
							break;
						case 6:
							ModleMeshs1 = shoudleModleMeshsL;
							ModleMeshs2 = shoudleModleMeshsR;
							Materials = Materials1;
							EZicon = EZiconshoudle;
							loot.slotType = SlotType.Chest;
							loot.weaponType = WeaponType.Empty;
							loot.itemAmmont = (int)(level * 34 + level * color * 0.6f);
							inv.slotType = SlotType.Chest;
							inv.weaponType = WeaponType.Empty;
							inv.itemAmmont = (int)(level * 34 + level * color * 0.6f);
							break;
						case 7:
							ModleMeshs1 = wristModleMeshsL;
							ModleMeshs2 = wristModleMeshsR;
							Materials = Materials1;
							EZicon = EZiconwrist;
							loot.slotType = SlotType.Wrist;
							loot.weaponType = WeaponType.Empty;
							loot.itemAmmont = (int)(level * 0.5f + level * color * 0.01f + 0.93f);
							inv.slotType = SlotType.Wrist;
							inv.weaponType = WeaponType.Empty;
							inv.itemAmmont = (int)(level * 0.5f + level * color * 0.01f + 0.93f);
							break;
						case 8:
							inv.itemID = ItemID;
							inv.EZicon = EZiconyShuiJing[int.Parse(ItemID.ToString().Substring(2, 1))];
							inv.slotType = SlotType.Empty;
							loot.slotType = SlotType.Empty;
							inv.weaponType = WeaponType.Empty;
							loot.weaponType = WeaponType.Empty;
							
							return inv;

						
					}
					inv.itemID = ItemID;
					loot.itemID = ItemID;
					itemNamemodel = level / 3 + (int)(color * 0.35f);
					if (itemNamemodel > midlName.Length - 1)
					{
						itemNamemodel = midlName.Length - 1;
					}
					// Mesh index computed as in MakeItem. It is needed here only to pick the
					// suffix that matches the mesh MakeItem would show.
					effectmodel = (int)(level / 7 * ModleMeshs1.Length * 0.1f) + (int)(color * 0.25f) - (int)(quality * 0.4f);
					effectmodel = (int)(effectmodel + (quality + color) * 0.5f - 5);
					if (effectmodel <= 0)
					{
						effectmodel = 0;
					}
					if (effectmodel > ModleMeshs1.Length - 1)
					{
						effectmodel = ModleMeshs1.Length - 1;
					}
					// Prefix index, using the same thresholds as MakeItem's effectmodel.
					if (level < 25)
					{
						if (quality + color > 15)
						{
							effectmodel2 = quality + color - 15;
						}
						else
						{
							effectmodel2 = 0;
						}
					}
					else
					{
						if (level >= 25 && level <= 45)
						{
							if (quality + color > 13)
							{
								effectmodel2 = quality + color - 13;
							}
							else
							{
								effectmodel2 = 0;
							}
						}
						else
						{
							if (quality + color > 11)
							{
								effectmodel2 = quality + color - 11;
							}
							else
							{
								effectmodel2 = 0;
							}
						}
					}
					if (effectmodel2 > backName.Length - 1)
					{
						effectmodel2 = backName.Length - 1;
					}
					iconmodel = (int)(level / 7 * EZicon.Length * 0.1f);
					if (iconmodel > EZicon.Length - 1)
					{
						iconmodel = EZicon.Length - 1;
					}
					// Suffix selection mirrors MakeItem's second switch, without the effect
					// arrays.
					switch (maketype)
					{
						case 1:
							if (effectmodel == 7 || effectmodel == 8)
							{
								itemNametemp = " 盾斧组合 ";
							}
							else if (effectmodel == 0 || effectmodel == 5 || effectmodel == 10)
							{
								itemNametemp = " 刀盾组合 ";
							}
							else
							{
								itemNametemp = " 剑盾组合 ";
							}
							break;
						case 2:
							if (effectmodel == 7 || effectmodel == 8)
							{
								itemNametemp = " 双斧 ";
							}
							else if (effectmodel == 0 || effectmodel == 5 || effectmodel == 10)
							{
								itemNametemp = " 双刀 ";
							}
							else
							{
								itemNametemp = " 双剑 ";
							}
							break;
						case 3:
							if (effectmodel == 12 || effectmodel == 13)
							{
								itemNametemp = " 战斧 ";
							}
							else if (effectmodel == 3 || effectmodel == 7)
							{
								itemNametemp = " 刀 ";
							}
							else
							{
								itemNametemp = " 长剑 ";
							}
							break;
						case 4:
							itemNametemp = " 战锤 ";
							break;
						
						case 5:
							itemNametemp = " 头盔 ";
							break;
						case 6:
							itemNametemp = " 护肩 ";
							break;
						case 7:
							itemNametemp = " 护手 ";
							break;
					}
					loot.itemName = backName[effectmodel2] + midlName[itemNamemodel] + itemNametemp;
					loot.itemmodle1 = null;
					loot.itemmodle2 = null;
					loot.itemLevel = level;
					loot.itemQuality = quality;
					loot.EZicon = EZicon[iconmodel];
					inv.itemName = backName[effectmodel2] + midlName[itemNamemodel] + itemNametemp;
					inv.itemmodle1 = null;
					inv.itemmodle2 = null;
					inv.itemLevel = level;
					inv.itemQuality = quality;
					inv.EZicon = EZicon[iconmodel];
					return inv;
					
				}
				return inv;
			
			}
			
	/// <summary>
	/// Builds the fixed code-638133 item: a hand weapon of type dajian at level 50, quality 9, with
	/// a fixed name and icon. Its amount is 200 when the loaded scene index is 31, otherwise 100.
	/// </summary>
	public virtual InventoryItem LastMakeItem (int ItemID ,InventoryItem inv){
				inv = new InventoryItem();
				maketype = 3;
				loot.slotType = SlotType.Hand;
				inv.slotType = SlotType.Hand;
				loot.weaponType = WeaponType.dajian;
				if (Application.loadedLevel == 31)
				{
					loot.itemAmmont = 200;
					inv.weaponType = WeaponType.dajian;
					inv.itemAmmont = 200;
				}
				else
				{
					loot.itemAmmont = 100;
					inv.weaponType = WeaponType.dajian;
					inv.itemAmmont = 100;
				}
				GameObject itemmodle1 = null;
				GameObject itemmodle2 = null;
				// The model is a clone of the Lastsword prefab. The second object is an empty one
				// named after the code.
				itemmodle1 = UnityEngine.Object.Instantiate(Lastsword, new Vector3(- 1, - 1000, 0), Quaternion.identity) as GameObject;
				itemmodle2 = new GameObject("makeditem2" + ItemID);
				// The effect is parented to the sword as in MakeItem.
				GameObject e = UnityEngine.Object.Instantiate(LastEffect, new Vector3(- 1, - 1000, 0), Quaternion.identity) as GameObject;
				e.transform.position = itemmodle1.transform.position;
				e.transform.rotation = itemmodle1.transform.rotation;
				e.transform.parent = itemmodle1.transform;
				loot.itemID = ItemID;
				loot.itemName = "黑暗之刃";
				loot.itemmodle1 = itemmodle1;
				loot.itemmodle2 = itemmodle2;
				loot.itemLevel = 50;
				loot.itemQuality = 9;
				loot.EZicon = LastEZicon;
				inv.itemID = ItemID;
				inv.itemName = "黑暗之刃";
				inv.itemmodle1 = itemmodle1;
				inv.itemmodle2 = itemmodle2;
				inv.itemLevel = 50;
				inv.itemQuality = 9;
				inv.EZicon = LastEZicon;
				// Only the sword is deactivated here.
				itemmodle1.SetActiveRecursively(false);
				return inv;
			}
			
	/// <summary>
	/// Data-only counterpart of LastMakeItem with null model references, in the same way FindItem
	/// relates to MakeItem.
	/// </summary>
	public virtual InventoryItem LastFindItem (int ItemID ,InventoryItem inv){
				inv = new InventoryItem();
				maketype = 3;
				loot.slotType = SlotType.Hand;
				inv.slotType = SlotType.Hand;
				loot.weaponType = WeaponType.dajian;
				if (Application.loadedLevel == 31)
				{
					loot.itemAmmont = 200;
					inv.weaponType = WeaponType.dajian;
					inv.itemAmmont = 200;
				}
				else
				{
					loot.itemAmmont = 100;
					inv.weaponType = WeaponType.dajian;
					inv.itemAmmont = 100;
				}
				loot.itemID = ItemID;
				loot.itemName = "黑暗之刃";
				loot.itemmodle1 = null;
				loot.itemmodle2 = null;
				loot.itemLevel = 50;
				loot.itemQuality = 9;
				loot.EZicon = LastEZicon;
				inv.itemID = ItemID;
				inv.itemName = "黑暗之刃";
				inv.itemmodle1 = null;
				inv.itemmodle2 = null;
				inv.itemLevel = 50;
				inv.itemQuality = 9;
				inv.EZicon = LastEZicon;
				return inv;
			}
			
	public virtual void Main (){}
}

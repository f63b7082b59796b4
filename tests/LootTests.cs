// Loot (issue 9): drops, pickups, crates, chests and the items they make.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the scene with Level and drives the game scripts through drops, trigger entries
/// and taps. It then checks PlayerPrefs, the bag's loot slots and the loot panel's active flag.
/// Most tests end by requiring Host.Errors to be empty, so an error logged by any script fails
/// them.
/// </summary>
public class LootTests : GameTest
{
	/// <summary>
	/// Set by Level and read by the tests. The hero's collider is passed to every trigger entry.
	/// lootPanel's active flag tells whether loot is on screen.
	/// </summary>
	GameObject hero, lootPanel;
	/// <summary>
	/// These are kept so a test can spawn drops, read the floating texts, inspect the loot slots
	/// and roll or decode item codes directly.
	/// </summary>
	PickupGamepool pool;
	EffectFontpool font;
	SelectInventory bag;
	LootTable table;
	Inventorymaker maker;

	// A prefab: an inactive object that the pools clone (an icon is made active, so its copies show).
	static GameObject Prefab(string name, params Type[] types)
	{
		var g = new GameObject(name);
		// The object goes inactive before any component is added, so the template takes no part in
		// the scene. Callers fill in fields first and activate it only when it should run, as
		// Level does for each manager.
		g.active = false;
		foreach (var t in types) g.AddComponent(t);
		return g;
	}
	/// <summary>
	/// This is a bare transform at a position, used as a spawn point or an icon slot. Spots makes n
	/// of them at the origin, named name0 to name(n-1).
	/// </summary>
	static Transform Spot(string name, Vector3 at) { var t = new GameObject(name).transform; t.position = at; return t; }
	static Transform[] Spots(string name, int n) { return Enumerable.Range(0, n).Select(i => Spot(name + i, Vector3.zero)).ToArray(); }
	static GameObject Icon(string name)
	{
		var g = Prefab(name, typeof(UIButton), typeof(iconfollow));
		var f = g.GetComponent<iconfollow>();
		// The follower's arrays are sized 5, 9 and 9; the two 9s match the bag's iconbag and
		// iconcang in Level.
		f.iconGUI = new GUITexture[5]; f.iconbag = new GUITexture[9]; f.iconcang = new GUITexture[9];
		g.active = true;
		return g;
	}
	static GameObject[] Icons(string name) { return new[] { Icon(name + 0), Icon(name + 1) }; }
	/// <summary>
	/// Each call makes fourteen empty meshes. Level gives one array to several tables through
	/// chained assignment, so those tables share it and every index below 14 holds a mesh.
	/// </summary>
	static Mesh[] Meshes() { return Enumerable.Range(0, 14).Select(i => new Mesh()).ToArray(); }

	// Pickup id -> what the level's prefab gives: 0-7 health, gold, potions, blood stone and scroll;
	// 8 and up gear, rolled by LootTable for the id.
	static readonly PickupType[] Kinds = { PickupType.Health, PickupType.Health, PickupType.Money, PickupType.MinorHealthPotion,
		PickupType.HealthPotion, PickupType.BloodStone, PickupType.RagePotion, PickupType.TransferRoll };

	// The level a scene would hold: cameras, the effect, text and pickup pools, the potions, the UI
	// loader, the loot panel, the bag on "MoveControl", the item maker, and hero 1 (level 7).
	void Level()
	{
		// Keys prefixed "1" belong to the hero that SelectP picks. That is why the tests later
		// read "1ChaMHPotion" and "1ChaTRoll", and why the hero's SelectID is also 1.
		PlayerPrefs.SetInt("SelectP", 1);
		PlayerPrefs.SetInt("1Chalv", 7);
		// Static fields outlive a single test, so Level puts them back to known values before any
		// script starts.
		LevelStatus.leve = 2;
		LootableObject.cantGet = false;
		// The camera is tagged MainCamera so that a lookup by that tag finds it.
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		new GameObject("GUICamera", typeof(Camera));

		var fxp = Prefab("fx");
		var g = Prefab("effects", typeof(EffectGamepool));
		// Forty slots all clone the same inactive fx prefab, so any slot index below 40 yields a
		// plain object.
		g.GetComponent<EffectGamepool>().EffectP = Enumerable.Range(0, 40).Select(i => new EffectSS { effectprefab = fxp, cache = 2, dtime = 1 }).ToArray();
		g.active = true;

		var text = Prefab("text", typeof(SpriteText), typeof(UIPanelManager), typeof(EZtiao1), typeof(EZScore));
		// The text prefab's components are wired to each other: EZtiao1 to the text and panel
		// manager, and EZScore to EZtiao1. Instantiate maps such references onto each clone. Texts
		// later reads every SpriteText under the font pool.
		var tiao = text.GetComponent<EZtiao1>();
		tiao.s = text.GetComponent<SpriteText>(); tiao.UIPM = text.GetComponent<UIPanelManager>();
		text.GetComponent<EZScore>().EZt = tiao;
		g = Prefab("texts", typeof(EffectFontpool));
		font = g.GetComponent<EffectFontpool>();
		font.EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS { effectprefab = text, cache = 2, dtime = 2 }).ToArray();
		g.active = true;

		g = Prefab("pickups", typeof(PickupGamepool));
		pool = g.GetComponent<PickupGamepool>();
		// There are thirty slots indexed by pickup id. Ids 0 to 7 take their type from Kinds with
		// amount 1, and id 9 returns early as the gear box. Every other id up to 29 is equit gear
		// with an amount equal to its id; for example, id 11 gets amount 11.
		pool.PickupP = Enumerable.Range(0, 30).Select(i =>
		{
			if (i == 9) return new PickupSS { pickupprefab = GearBox(), cache = 3 };
			var p = Prefab("pickup" + i, typeof(BoxCollider), typeof(Pickup));
			var pk = p.GetComponent<Pickup>();
			pk.pickupType = i < Kinds.Length ? Kinds[i] : PickupType.equit;
			pk.amount = i < Kinds.Length ? 1 : i;
			// xx stores the slot id on the pickup itself, the same field GearBox sets to 9.
			pk.xx = i;
			// PanaelName matches the "LootPanel" manager built below, whose child is the panel the
			// tests watch.
			pk.PanaelName = "LootPanel";
			return new PickupSS { pickupprefab = p, cache = 3 };
		}).ToArray();
		g.active = true;
		new GameObject("potions", typeof(PotionManage));

		g = Prefab("UI", typeof(UIControlLoader));
		var ui = g.GetComponent<UIControlLoader>();
		ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
		g.active = true;

		// The panel starts inactive and sits under a UIPanelManager named "LootPanel". That name
		// is the one every pickup and the chest carry.
		lootPanel = new GameObject("pick");
		lootPanel.active = false;
		lootPanel.transform.parent = new GameObject("LootPanel", typeof(UIPanelManager)).transform;

		g = Prefab("maker", typeof(Inventorymaker), typeof(LootTable));
		maker = g.GetComponent<Inventorymaker>();
		maker.loot = new InventoryItem();
		// Item names begin with a midlName entry: code 110730 must read "金 刀盾组合 " in the table
		// test.
		maker.midlName = new[] { "铁", "钢", "银", "金" };
		maker.backName = new[] { "", "锋利的", "精良的", "传说的" };
		// Chained assignment makes these model tables share one array of fourteen meshes. A change
		// to one table's entries therefore shows in the others.
		maker.shortswordModleMeshs = maker.dunModleMeshs = maker.LongswordModleMeshs = maker.hammerModleMeshs = Meshes();
		maker.helmetModleMeshs = maker.shoudleModleMeshsL = maker.shoudleModleMeshsR = maker.wristModleMeshsL = maker.wristModleMeshsR = Meshes();
		maker.Materials1 = maker.Materials2 = new[] { new Material(), new Material(), new Material() };
		// Each icon table holds two active icons. The table test expects FindItem to hand out
		// EZiconjiandun[0] itself, not a copy.
		maker.EZiconjiandun = Icons("jiandun"); maker.EZicondoubsword = Icons("shuangdao"); maker.EZiconLongsword = Icons("dajian");
		maker.EZiconhammer = Icons("hammer"); maker.EZiconhelmet = Icons("helmet"); maker.EZiconshoudle = Icons("shoulder");
		maker.EZiconwrist = Icons("wrist"); maker.EZiconyShuiJing = Icons("crystal");
		var axe = Prefab("axe"); var sword = Prefab("sword");
		// Axe tables get the "axe" prefab and the other weapon tables get "sword". The axe test
		// can then tell from the child name "axe(Clone)" which table a made model used.
		maker.Effectsshortaxe = maker.EffectsLongaxe = new[] { axe, axe, axe, axe };
		maker.Effectsshortsword = maker.EffectsLongsword = maker.Effectsdun = new[] { sword, sword, sword, sword };
		table = g.GetComponent<LootTable>();
		g.active = true;

		g = Prefab("MoveControl", typeof(SelectInventory));
		bag = g.GetComponent<SelectInventory>();
		bag.trans = bag;
		bag.liang = Spot("liang", Vector3.zero); bag.liangred = Spot("liangred", Vector3.zero);
		bag.inventoryLength = 9;
		// The bag has nine slots with nine icon spots and four gear slots. Its four loot slots are
		// picinv for the items shown in the panel, picpre for their icons (which Take clicks) and
		// PiciconPos for where the icons sit.
		bag.Invpre = new GameObject[9]; bag.InviconPos = Spots("bag", 9);
		bag.Equpre = new GameObject[4]; bag.EquiconPos = Spots("gear", 4);
		bag.picinv = new InventoryItem[4]; bag.picpre = new GameObject[4]; bag.PiciconPos = Spots("loot", 4);
		bag.iconbag = new GUITexture[9]; bag.iconcang = new GUITexture[9]; bag.iconhand = new GUITexture[4];
		bag.TaskObjID = new int[0];
		g.active = true;

		// The hero carries a CharacterController whose collider every TriggerEnter passes in, and
		// SelectID 1 to match SelectP. It is tagged Player and activated last, after the level it
		// looks up.
		hero = Prefab("hero", typeof(NetworkView), typeof(CharacterController), typeof(PrivateStatus));
		hero.tag = "Player";
		hero.GetComponent<PrivateStatus>().SelectID = 1;
		hero.active = true;
		// One frame lets every activated script run its Start before a test begins.
		Host.Frame();
	}

	// Pickup 9 is a gear box (PickupEquip) that rolls helmets (LootTable id 15).
	static GameObject GearBox()
	{
		var p = Prefab("pickup9", typeof(BoxCollider), typeof(Animation), typeof(PickupEquip));
		var pe = p.GetComponent<PickupEquip>();
		// TypeID 15 is why the gear test expects the box's loot code to start with "15".
		pe.xx = 9; pe.TypeID = 15; pe.PanaelName = "LootPanel";
		return p;
	}
	GameObject Drop(int id, Vector3 at)
	{
		// This relies on SpawnPickup placing the pickup before its first yield, since
		// StartCoroutine runs up to there at once. The new pickup is found as the last BoxCollider
		// exactly at the spot; Last throws if there is none. Returning that object lets the reuse
		// test compare it with an earlier drop.
		pool.StartCoroutine(pool.SpawnPickup(id, Spot("spot", at)));
		return ((BoxCollider[])UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider))).Last(c => c.transform.position == at).gameObject;
	}
	static Pickup[] Pickups() { return (Pickup[])UnityEngine.Object.FindObjectsOfType(typeof(Pickup)); }
	string[] Texts() { return font.GetComponentsInChildren<SpriteText>().Select(t => t.Text).ToArray(); }
	/// <summary>
	/// This presses and releases the icon as a click would, then runs a frame so the move into the
	/// bag lands.
	/// </summary>
	void Take(GameObject icon) { icon.SendMessage("OnMouseDown"); icon.SendMessage("OnMouseUp"); Host.Frame(); }

	[Fact]
	public void DeadEnemyLeavesGoldAndDeadBossBloodStones()
	{
		Level();
		new GameObject("ground", typeof(BoxCollider)).tag = "ground";
		var enemy = new GameObject("body", typeof(BoxCollider), typeof(destroybody));
		enemy.transform.position = new Vector3(20, 0, 0);
		var boss = new GameObject("bossbody", typeof(BoxCollider), typeof(destroybossbody));
		boss.transform.position = new Vector3(-20, 0, 0);
		// After 2.5 s the enemy's gold must lie at x 20 and three or more blood stones at x -20,
		// where the boss stood.
		Host.Run(2.5f);
		var drops = Pickups();
		Assert.Contains(drops, p => p.pickupType == PickupType.Money && p.transform.position.x == 20);
		Assert.True(drops.Count(p => p.pickupType == PickupType.BloodStone && p.transform.position.x == -20) >= 3);
		Assert.Equal(1f, Time.timeScale);
		// Six more seconds and both bodies must be gone. Unity's overloaded == reports a destroyed
		// object as null.
		Host.Run(6f);
		Assert.True(enemy == null && boss == null);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WalkingIntoPickupsGivesGoldPotionStoneAndScroll()
	{
		Level();
		// Ids 2, 3, 5 and 7 are Money, MinorHealthPotion, BloodStone and TransferRoll in Kinds.
		// Each is dropped at x equal to its id, so Drop finds the right one.
		var drops = new[] { 2, 3, 5, 7 }.Select(id => Drop(id, new Vector3(id, 0, 0))).ToArray();
		// The gold amount is read from the spawned pickup rather than assumed to be the slot's 1.
		int gold = drops[0].GetComponent<Pickup>().amount;
		foreach (var d in drops) Host.TriggerEnter(d, hero.collider);
		Host.Frame();
		// Gold and blood stones use shared keys. The potion and scroll keys carry the hero prefix
		// 1.
		Assert.Equal(gold, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("1ChaMHPotion"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(1, PlayerPrefs.GetInt("1ChaTRoll"));
		// Each pickup must also leave a floating text built from its amount and its English name,
		// e.g. "+1Blood Stone".
		Assert.Subset(Texts().ToHashSet(), new[] { "+" + gold + "Gold", "+1Minor Health Potion", "+1Blood Stone", "+1Scroll of Town Portal" }.ToHashSet());
		Assert.All(drops, d => Assert.False(d.active));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GearPickupOpensTheLootPanelAndItsItemGoesToTheBag()
	{
		Level();
		// Ids 11 and 12 are both gear. They lie 2 units apart, so the hero can enter each in turn.
		var gear = Drop(11, new Vector3(1, 0, 0));
		var other = Drop(12, new Vector3(-1, 0, 0));
		Host.Frame();
		// Entering the first opens the panel and puts an item whose code starts with 11, the
		// pickup's id, in loot slot 0.
		Host.TriggerEnter(gear, hero.collider);
		Assert.True(lootPanel.active);
		var item = bag.picinv[0];
		Assert.StartsWith("11", item.itemID.ToString());
		// While the panel shows, a second gear pickup must leave the shown item in place.
		Host.TriggerEnter(other, hero.collider);
		Assert.Same(item, bag.picinv[0]);
		// Taking the icon moves the item into bag slot 0, saved under "PI0" and shown by the first
		// bag icon's num.
		Take(bag.picpre[0]);
		Assert.Equal(item.itemID, PlayerPrefs.GetInt("PI0"));
		Assert.Equal(item.itemID, bag.Invpre[0].GetComponent<iconfollow>().num);
		// A frame later the taken pickup is off and the panel has closed.
		Host.Frame();
		Assert.False(gear.active);
		Assert.False(lootPanel.active);
		Host.TriggerEnter(other, hero.collider);
		Assert.True(lootPanel.active);
		// From x -7 the hero is 6 units from the open pickup. After 1.1 s the panel must have
		// closed.
		hero.transform.position = new Vector3(-7, 0, 0);
		Host.Run(1.1f);
		Assert.False(lootPanel.active);
		// The gear box at the hero's new spot fills the panel with a code starting with 15.
		var box = Drop(9, new Vector3(-7, 0, 1));
		Host.Frame();
		Host.TriggerEnter(box, hero.collider);
		Assert.True(lootPanel.active);
		Assert.StartsWith("15", bag.picinv[0].itemID.ToString());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TapOnACrateDropsPickupsAndAChestRollsItsLootOnce()
	{
		Level();
		// The camera with OnTouchDown stands 10 units in front of the crate. The tap point is
		// expected to cast through the crate at (0, 5, 0).
		new GameObject("eye", typeof(Camera), typeof(OnTouchDown)).transform.position = new Vector3(0, 5, -10);
		var crate = new GameObject("crate", typeof(Animation), typeof(BoxCollider), typeof(Pick));
		crate.transform.position = new Vector3(0, 5, 0);
		Host.Frame();
		// A fixed seed makes the crate's random drop repeat from run to run.
		UnityEngine.Random.seed = 1;
		// The touch begins for one frame and is then cleared, as one tap.
		Host.SetTouches(Host.Touch(new Vector2(240, 160), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches();
		Host.Run(0.5f);
		// Half a second later a pickup stands at the crate's spot; 5 s after that the crate must
		// be destroyed.
		Assert.Contains(Pickups(), p => p.transform.position == new Vector3(0, 5, 0));
		Host.Run(5f);
		Assert.True(crate == null);

		var chest = Prefab("chest", typeof(Animation), typeof(BoxCollider), typeof(LootableObject), typeof(xiangzi));
		// The chest is wired while inactive: PanaelName points at the loot panel manager, and LTO
		// links xiangzi to the chest's own LootableObject. Activating the chest then starts its
		// scripts with these set.
		chest.GetComponent<LootableObject>().PanaelName = "LootPanel";
		chest.GetComponent<xiangzi>().LTO = chest.GetComponent<LootableObject>();
		chest.transform.position = new Vector3(3, 0, 0);
		chest.active = true;
		Host.Frame();
		Host.TriggerEnter(chest, hero.collider);
		Assert.True(lootPanel.active);
		var item = bag.picinv[0];
		// Leaving closes the panel. Re-entering must show the very same item object, so the chest
		// rolls its loot once and keeps it.
		Host.TriggerExit(chest, hero.collider); Host.Frame();
		Assert.False(lootPanel.active);
		Host.TriggerEnter(chest, hero.collider);
		Assert.Same(item, bag.picinv[0]);
		// Walking away closes the chest; a gear pickup's item is taken meanwhile; the chest opened
		// again shows its own contents.
		hero.transform.position = new Vector3(9, 0, 0);
		Host.Run(1.1f);
		Assert.False(lootPanel.active);
		var gear = Drop(11, new Vector3(9, 0, 0));
		Host.Frame();
		Host.TriggerEnter(gear, hero.collider);
		// The gear pickup puts its own item in slot 0 while the chest is closed.
		Assert.NotSame(item, bag.picinv[0]);
		Take(bag.picpre[0]);
		hero.transform.position = Vector3.zero;
		Host.Run(1.1f);
		Host.TriggerEnter(chest, hero.collider);
		Assert.True(lootPanel.active);
		// Reopened, the chest shows its first item again, even though the panel showed and gave
		// away other loot in between.
		Assert.Same(item, bag.picinv[0]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheLootPanelShowsOnlyTheLatestContents()
	{
		Level();
		for (int n = 0; n < 2; n++)
			bag.SendMessage("GetPick", new[] { maker.FindItem(110730, null), maker.FindItem(150730, null) });
		Host.Frame();
		Assert.Equal(1, bag.PiciconPos[1].childCount);
		// A one-item call must empty slot 1 and remove its icon.
		bag.SendMessage("GetPick", new[] { maker.FindItem(110730, null) });
		Host.Frame();
		Assert.Null(bag.picinv[1]);
		Assert.Equal(0, bag.PiciconPos[1].childCount);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LootTableMakesCodesForTheHeroLevelAndTheMakerReadsThem()
	{
		Level();
		// With the hero at level 7, a rolled code is six digits: 1, a digit 1 to 7, 0, a digit 5
		// to 7, then two digits 0 to 3.
		Assert.Matches("^1[1-7]0[5-7][0-3][0-3]$", table.NewLootContent(null)[0].itemID.ToString());
		// Decoding 110730 must give a hand slot, the jiandun type, level 7 and the maker's own
		// first jiandun icon.
		var found = maker.FindItem(110730, null);
		Assert.Equal("金 刀盾组合 ", found.itemName);
		Assert.Equal(SlotType.Hand, found.slotType);
		Assert.Equal(WeaponType.jiandun, found.weaponType);
		Assert.Equal(7, found.itemLevel);
		Assert.Same(maker.EZiconjiandun[0], found.EZicon);
		// MakeItem must agree on the name. It also builds a model named "makeditem1" plus the
		// code, left inactive.
		var made = maker.MakeItem(110730, null);
		Assert.Equal(found.itemName, made.itemName);
		Assert.Equal("makeditem1110730", made.itemmodle1.name);
		Assert.False(made.itemmodle1.active);
		// The six codes have second digits 2 to 7, one per type. For each, FindItem and MakeItem
		// must agree on itemAmmont.
		foreach (var code in new[] { 124099, 134099, 145009, 154099, 164099, 174099 })
			Assert.Equal(maker.FindItem(code, null).itemAmmont, maker.MakeItem(code, null).itemAmmont);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AxeModelsKeepTheirAxeNamesAndEffects()
	{
		Level();
		// For each axe code, both FindItem and MakeItem must give a name ending in the axe name.
		// The made model's first child must be a clone of the axe effect.
		foreach (var (code, name) in new[] { (112199, " 盾斧组合 "), (122199, " 双斧 "), (134999, " 战斧 ") })
		{
			Assert.EndsWith(name, maker.FindItem(code, null).itemName);
			var made = maker.MakeItem(code, null);
			Assert.EndsWith(name, made.itemName);
			Assert.Equal("axe(Clone)", made.itemmodle1.transform.GetChild(0).name);
		}
	}

	[Fact]
	public void GearPickupReusedByThePoolRollsANewItem()
	{
		Level();
		var box = Drop(9, new Vector3(1, 0, 1));
		Host.Frame();
		Host.TriggerEnter(box, hero.collider);
		var roll = bag.picinv[0];
		// This rolls once from the box and takes the item, so the box is used up.
		Take(bag.picpre[0]);
		// A new drop's Start frees the loot panel's guard, which the box's own panel leaves set.
		Drop(12, new Vector3(3, 0, 0));
		// Dropping id 9 at the same spot must hand back the same box object from the pool.
		Assert.Same(box, Drop(9, new Vector3(1, 0, 1)));
		Host.Frame();
		// Re-entering the reused box must roll a fresh item, not show the old one.
		Host.TriggerEnter(box, hero.collider);
		Assert.NotNull(bag.picinv[0]);
		Assert.NotSame(roll, bag.picinv[0]);
		var gear = Drop(11, new Vector3(1, 0, 0));
		Host.Frame();
		Host.TriggerEnter(gear, hero.collider);
		var first = bag.picinv[0];
		Take(bag.picpre[0]);
		// Gear id 11 is respawned at a new spot. It must come back as the same object and give a
		// new item without a frame between.
		Assert.Same(gear, Drop(11, new Vector3(2, 0, 0)));
		Host.TriggerEnter(gear, hero.collider);
		Assert.NotSame(first, bag.picinv[0]);
		Assert.Empty(Host.Errors);
	}
}

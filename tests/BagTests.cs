// The bag and the gear (SelectInventory, iconfollow, UIControlLoader, SelectWeapon, PrivateStatus):
// loading, equipping, deleting and selling from the bag, and upgrading items.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its scene with Scene, drives it through Host frames and PlayerPrefs, and ends
/// by checking that Host recorded no errors.
/// </summary>
public class BagTests : GameTest
{
	/// <summary>
	/// Scene fills these; hand holds the four gear drop targets, slots the nine bag drop targets,
	/// and des, mai and hecheng the three other drop targets.
	/// </summary>
	SelectInventory bag; UIControlLoader uil; PrivateStatus hero; DebugText deb;
	GUITexture[] hand = new GUITexture[4], slots = new GUITexture[9];
	GUITexture des, mai, hecheng;

	/// <summary>
	/// Inventorymaker is given this object as its icon for every item kind the scene sets up; the
	/// icon arrays start as empty slots sized like the bag's own lists.
	/// </summary>
	static GameObject Icon(string name)
	{
		var g = Make(name, typeof(UIButton), typeof(iconfollow));
		var f = g.GetComponent<iconfollow>();
		f.iconGUI = new GUITexture[5]; f.iconbag = new GUITexture[9]; f.iconcang = new GUITexture[9];
		return g;
	}
	/// <summary>
	/// The 20-pixel inset centres a square on the given position, and Drag releases the mouse at
	/// the centre of that square's screen rect.
	/// </summary>
	static GUITexture Target(float x, float y)
	{
		var t = new GameObject("target").AddComponent<GUITexture>();
		t.transform.position = new Vector3(x, y, 0); t.pixelInset = new Rect(-10, -10, 20, 20);
		return t;
	}
	static Transform Pos(string name) { return new GameObject(name).transform; }

	// The scene that holds the bag panel, the hero preview "HeroSelect" (hero 1) and the save.
	void Scene(params int[] bagIds)
	{
		// follow is static, so each scene sets it to false rather than inheriting it from an
		// earlier test.
		iconfollow.follow = false;
		// SelectP picks hero 1, the same number given below to the HeroSelect status as playerID
		// and SelectID.
		PlayerPrefs.SetInt("SelectP", 1);
		// The bag is saved before any scene object is active, so loading reads it; an id of 0
		// leaves that slot empty, so Scene(161894, 0, 584133) gives Invpre[1] == null.
		for (int i = 0; i < bagIds.Length; i++) PlayerPrefs.SetInt("PI" + i, bagIds[i]);
		new GameObject("GUICamera", typeof(Camera));
		var icon = Icon("icon");
		// maker is activated only after every field below is set.
		var m = Off("maker"); var maker = m.AddComponent<Inventorymaker>(); m.AddComponent<LootTable>();
		maker.loot = new InventoryItem();
		// All weapon and armour kinds share one icon and the crystal list holds ten copies of it,
		// while LastEZicon is a separate "blade" object so that its clone can be told apart by
		// name.
		maker.EZiconjiandun = maker.EZicondoubsword = maker.EZiconLongsword = maker.EZiconhammer =
			maker.EZiconhelmet = maker.EZiconshoudle = maker.EZiconwrist = new[] { icon };
		maker.EZiconyShuiJing = Many(10, i => icon);
		maker.LastEZicon = Icon("blade");
		var mesh = new[] { new Mesh() };
		maker.shortswordModleMeshs = maker.dunModleMeshs = maker.LongswordModleMeshs = maker.hammerModleMeshs =
			maker.helmetModleMeshs = maker.shoudleModleMeshsL = maker.shoudleModleMeshsR =
			maker.wristModleMeshsL = maker.wristModleMeshsR = mesh;
		maker.Materials1 = maker.Materials2 = Many(3, i => new Material((Shader)null));
		maker.midlName = new[] { "剑" }; maker.backName = new[] { "" };
		maker.Effectshammer = maker.EffectsLongsword = maker.EffectsLongaxe = maker.Effectsshortsword =
			maker.Effectsshortaxe = maker.Effectsdun = maker.Effectsshoudle = new GameObject[1];
		m.SetActive(true);

		var d = Off("deb"); deb = d.AddComponent<DebugText>();
		deb.tex = new GameObject("tex").AddComponent<SpriteText>(); deb.UIPM = new GameObject("pm").AddComponent<UIPanelManager>();
		d.SetActive(true);
		var fp = Off("fonts"); fp.AddComponent<EffectFontpool>().EffectP = Many(6, i => new EffectSSS()); fp.SetActive(true);

		// Hand targets sit in a row at height 0.8 and bag targets at 0.2; the last bag target is
		// at x = 0.1 + 0.08 * 8 = 0.74.
		for (int i = 0; i < 4; i++) hand[i] = Target(0.1f + 0.1f * i, 0.8f);
		for (int i = 0; i < 9; i++) slots[i] = Target(0.1f + 0.08f * i, 0.2f);
		des = Target(0.9f, 0.5f); mai = Target(0.8f, 0.5f); hecheng = Target(0.7f, 0.5f);

		// The sell and bag components point at each other, and both links are set before either is
		// activated.
		var s = Off("sell"); var sell = s.AddComponent<SellInventory>();
		sell.inventoryLength = 9; sell.lan = new GUITexture[2]; sell.TaskObjID = new int[0];

		var mc = Off("MoveControl"); bag = mc.AddComponent<SelectInventory>();
		bag.trans = bag; bag.srans = sell; bag.deb = deb;
		bag.liang = Pos("liang"); bag.liangred = Pos("liangred");
		bag.inventoryLength = 9; bag.Invpre = new GameObject[9]; bag.Equpre = new GameObject[4];
		bag.InviconPos = Many(9, i => slots[i].transform); bag.EquiconPos = Many(4, i => hand[i].transform);
		bag.iconhand = hand; bag.iconbag = slots; bag.iconcang = new GUITexture[9];
		bag.icondes = des; bag.DesmaiPic = mai; bag.iconhecheng = hecheng;
		// The slot order puts Hand at index 2 and Chest at index 3, which is where the first test
		// expects its saved weapon and chest.
		bag.equippedSlot = new[] { SlotType.Helmet, SlotType.Wrist, SlotType.Hand, SlotType.Chest }
			.Select(t => new EquipmentSlot { slotType = t }).ToArray();
		bag.TaskObjID = new int[0];
		bag.HCpos = Pos("HCpos"); bag.HCpaytext = new GameObject("pay").AddComponent<SpriteText>();
		bag.HCqueding = new GameObject("queding"); bag.HCobj = new GameObject("hcobj");
		sell.trans = bag;

		var u = Off("ui"); uil = u.AddComponent<UIControlLoader>();
		uil.tou = new GameObject[4]; uil.XPobj = new GameObject[1];
		uil.deletepic = new GameObject("deletepic"); uil.deletepic1 = new GameObject("deletepic1");
		uil.EZmoney = new GameObject("money").AddComponent<SpriteText>(); uil.EZblood = new GameObject("blood").AddComponent<SpriteText>();
		// The three panels are activated together once every cross-reference between them is in
		// place.
		s.SetActive(true); mc.SetActive(true); u.SetActive(true);

		var h = Off("HeroSelect"); h.tag = "Player";
		h.AddComponent<NetworkView>(); h.AddComponent<CharacterController>();
		hero = h.AddComponent<PrivateStatus>(); hero.playerID = 1; hero.SelectID = 1;
		var w = h.AddComponent<SelectWeapon>();
		w.LeftWeapon = w.RightWeapon = w.BackWeapon = w.Backdao = w.Backdun = w.LeftJianjia = w.RightJianjia =
			w.LeftWrist = w.RightWrist = w.Head = Pos("mount");
		w.Hair = new GameObject("hair");
		w.leftTrail = new GameObject("lt", typeof(TrailRenderer)); w.rightTrail = new GameObject("rt", typeof(TrailRenderer));
		h.SetActive(true);
		// The scene runs before any test asserts, so the saved bag and gear are already loaded.
		Host.Run(1f);
	}

	// A drag as OnTouchDown relays it: OnMouseDown on the icon, then OnMouseUp with the button
	// released over the target.
	static void Drag(GameObject icon, GUITexture to)
	{
		// The button is held for one frame before OnMouseDown, then moved to the target's centre
		// and released for a frame before OnMouseUp, and two more frames pass before the caller
		// checks anything.
		Host.SetMouseButton(0, true); Host.Frame();
		icon.SendMessage("OnMouseDown");
		var p = to.GetScreenRect().center;
		Host.SetMouse(p); Host.SetMouseButton(0, false); Host.Frame();
		icon.SendMessage("OnMouseUp");
		Host.Frame(); Host.Frame();
	}

	// A button of the panel, wired in the editor to `method` on `on`, clicked.
	static void Click(MonoBehaviour on, string method)
	{
		// A fresh button is made for each click and wired by method name.
		var b = new GameObject(method).AddComponent<UIButton>();
		b.scriptWithMethodToInvoke = on; b.methodToInvoke = method; b.Click(); Host.Frame();
	}
	/// <summary>
	/// Reads the same "PI" key that Scene writes for each bag slot.
	/// </summary>
	static int Saved(int slot) { return PlayerPrefs.GetInt("PI" + slot); }

	[Fact]
	public void BagAndGearLoadForTheChosenHero()
	{
		// The gear is saved before Scene runs so that loading finds it.
		PlayerPrefs.SetInt("PE21", 111234);
		PlayerPrefs.SetInt("PE31", 161034);
		Scene(161894, 0, 584133);
		Assert.Equal(161894, bag.Invpre[0].GetComponent<iconfollow>().num);
		Assert.Null(bag.Invpre[1]);
		// A loaded icon is parented to the bag target of its slot.
		Assert.Equal(slots[2].transform, bag.Invpre[2].transform.parent);
		Assert.Equal(111234, bag.Equpre[2].GetComponent<iconfollow>().num);
		Assert.Equal(161034, bag.equipped[3].itemID);
		// jiandun level 12, amount 3, quality 4: 60 + 15 + 24 and 3 defence; chest level 10: 8
		Assert.Equal(10 + 99, hero.Alldamage);
		Assert.Equal(10 + 3 + 8, hero.Alldefense);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EquipWearsTheItemAndRaisesTheHerosStatus()
	{
		PlayerPrefs.SetInt("1Chalv", 12);
		Scene(131234, 161034);
		// The first drop is refused: the message appears in deb and the item stays in bag slot 0.
		Drag(bag.Invpre[0], hand[0]);
		Assert.Equal("不能装备这件物品.", deb.tex.Text);
		Assert.Equal(131234, Saved(0));
		// With this key set, the same drag equips the item and clears its bag slot.
		PlayerPrefs.SetInt("1dajian0", 1);
		Drag(bag.Invpre[0], hand[0]);
		Assert.Equal(131234, PlayerPrefs.GetInt("PE21"));
		Assert.Equal(0, Saved(0));
		// dajian level 12, amount 13, quality 4: 84 + 13 + 28
		Assert.Equal(10 + 125, hero.Alldamage);
		// The chest is dropped on hand[1], yet it is saved under PE31.
		Drag(bag.Invpre[1], hand[1]);
		Assert.Equal(161034, PlayerPrefs.GetInt("PE31"));
		Assert.Equal(10 + 8, hero.Alldefense);
		// 12 * 52 + 200 + 358 = 1182.
		Assert.Equal(12 * 52 + 200 + 358, hero.maxHealth);
		// Dragging the weapon back to bag slot 4 unequips it: PE21 goes to 0 and damage falls back
		// to 10.
		Drag(bag.Equpre[2], slots[4]);
		Assert.Equal(0, PlayerPrefs.GetInt("PE21"));
		Assert.Equal(131234, Saved(4));
		Assert.Equal(10, hero.Alldamage);
		// A bag-to-bag drag moves both the save and the icon from slot 4 to slot 6.
		Drag(bag.Invpre[4], slots[6]);
		Assert.Equal(0, Saved(4));
		Assert.Equal(131234, bag.Invpre[6].GetComponent<iconfollow>().num);
		Assert.Equal(131234, Saved(6));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DeleteAndSellFromTheBagAskFirst()
	{
		PlayerPrefs.SetInt("ChaMoney", 100);
		Scene(131234, 161877);
		// Dropping on des only opens deletepic; the item stays until yes is clicked.
		Drag(bag.Invpre[0], des);
		Assert.True(uil.deletepic.active);
		Assert.Equal(131234, Saved(0));
		Click(uil, "yes");
		Assert.False(uil.deletepic.active);
		Assert.Equal(0, Saved(0));
		// A destroyed UnityEngine.Object is still a live reference, so == is used here rather than
		// Assert.Null.
		Assert.True(bag.Invpre[0] == null);
		Drag(bag.Invpre[1], mai);
		Assert.True(uil.deletepic1.active);
		Click(uil, "yesmai");
		// One extra frame passes before the sale is checked.
		Host.Frame();
		Assert.Equal(0, Saved(1));
		// chest level 18, quality 7: (1260 + 1260) / 5 gold; grade 14: 18 / 8 stones
		Assert.Equal((100 + 504).ToString(), uil.EZmoney.Text);
		// The stones use integer division: 18 / 8 = 2.
		Assert.Equal(2, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UpgradeSpendsStonesAndRollsTheNewItem()
	{
		PlayerPrefs.SetInt("ChaBStone", 5);
		Scene(121234);
		// The drop shows the cost and opens HCqueding without spending anything.
		Drag(bag.Invpre[0], hecheng);
		Assert.Equal("需要 3", bag.HCpaytext.Text);
		Assert.True(bag.HCqueding.active);
		// Clicking HCpre's button cancels: the cost text is cleared and HCqueding closes.
		bag.HCpre.GetComponent<UIButton>().Click(); Host.Frame();
		Assert.Equal("", bag.HCpaytext.Text);
		Assert.False(bag.HCqueding.active);
		Drag(bag.Invpre[0], hecheng);
		Click(bag, "Ishecheng");
		// Confirming with Ishecheng spends the cost: 5 - 3 = 2.
		Assert.Equal(2, PlayerPrefs.GetInt("ChaBStone"));
		var id = Saved(0).ToString();
		// The new item is rolled, so its id is checked against a pattern, and the icon must carry
		// the same id.
		Assert.Matches("^3212[4-6][5-7]$", id);
		Assert.Equal(id, bag.Invpre[0].GetComponent<iconfollow>().num.ToString());
		Assert.False(bag.HCqueding.active);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheCrystalBladeIsForgedFromTheFourCrystalsAndSaved()
	{
		// The bag holds four ids that are used up in forging, and 131234 in slot 4, which must
		// survive.
		Scene(588133, 584133, 585133, 586133, 131234, 587133);
		Drag(bag.Invpre[0], hecheng);
		Assert.Equal("需要 0", bag.HCpaytext.Text);
		Click(bag, "Ishecheng");
		Assert.Equal(638133, Saved(0));
		// The forged item takes the separate "blade" icon set as LastEZicon.
		Assert.Equal("blade(Clone)", bag.Invpre[0].name);
		Assert.Equal(new[] { 0, 0, 0, 131234, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(Saved));
		Assert.Equal(910003, PlayerPrefs.GetInt("MainTask1"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnItemPutIntoAFilledSlotTakesItsIcon()
	{
		Scene(131234);
		var old = bag.Invpre[0];
		// InvpreNUM is set before ChangeItemUp places the item in the filled slot 0.
		bag.InvpreNUM = 161034;
		var maker = (Inventorymaker)UnityEngine.Object.FindObjectOfType(typeof(Inventorymaker));
		Assert.True(bag.ChangeItemUp(maker.FindItem(161034, null), 0));
		// The old icon counts as destroyed only after this frame.
		Host.Frame();
		Assert.True(old == null);
		Assert.Equal(161034, bag.Invpre[0].GetComponent<iconfollow>().num);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheUpgradePreviewLeavesTheOtherIconsWearable()
	{
		PlayerPrefs.SetInt("1Chalv", 12);
		Scene(121234, 111234);
		// The upgrade preview is opened but never confirmed or cancelled before the next drag
		// equips another icon.
		Drag(bag.Invpre[0], hecheng);
		Drag(bag.Invpre[1], hand[0]);
		Assert.Equal(111234, PlayerPrefs.GetInt("PE21"));
		Assert.Empty(Host.Errors);
	}
}

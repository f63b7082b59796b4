// Issue 11: the merchant and pets, the warehouse, the store and buying blood stones. Each job runs
// from its start in the camp (scene 5), built as the scene holds it; the hero is placed after the
// first frame, where the spawner's Start would put it.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact loads the camp through Camp, which builds it with Build, then works the merchant,
/// chest, store, pets or pay screens the way a player would. It checks the results in PlayerPrefs
/// and in on-screen text. The fields below are filled by Build and Camp so the facts can reach the
/// built objects.
/// </summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// salePanel and cangPanel are the inactive children that Panels returns; a fact reads their
	/// active flag to tell whether the merchant or the chest opened. yes is the store's confirm
	/// button.
	/// </summary>
	GameObject hero, salePanel, cangPanel, yes;
	PrivateStatus ps;
	SelectInventory bag;
	SellInventory sale;
	CangKuInventory cang;
	UIControlLoader ui;
	DebugText deb;
	NPCui2 merchant;
	Warehouse chest;
	BuyStore store;
	BuyStoreicon[] storeIcons;
	GUITexture mairu, selled;
	GUITexture[] bagSlots, cangSlots;
	GameObject[] petObj;

	/// <summary>
	/// xUnit makes a new instance for every fact, so this runs before each one. It clears static
	/// flags that would otherwise carry over between facts run in the same process, and seeds the
	/// prefs the camp reads, with the selected slot at 1.
	/// </summary>
	public ShopTests()
	{
		moveshow.show = false; iconfollow.follow = false; Sound.b = false;
		SpawnPrefab2.PetSelect = 0; SpawnPrefab2.cooper = false; SelectInventory.selectpeople = 0;
		PlayerPrefs.SetInt("SelectP", 1);
		PlayerPrefs.SetInt("1Chalv", 10);
	}

	/// <summary>
	/// Creates a named object with its transform at (x, y, z); the defaults put it at the origin.
	/// </summary>
	static GameObject Go(string name, float x = 0, float y = 0, float z = 0) { var g = new GameObject(name); g.transform.position = new Vector3(x, y, z); return g; }
	// A script on an object kept off until the fields the editor sets are in, then switched on (Awake).
	static T On<T>(GameObject g, Action<T> set) where T : Component { g.SetActive(false); var c = g.AddComponent<T>(); set(c); g.SetActive(true); return c; }
	static SpriteText Text(string name) { return Go(name).AddComponent<SpriteText>(); }
	/// <summary>
	/// An on-screen slot whose position is in viewport units from 0 to 1, with a 40-pixel square
	/// inset centred on it, so the point At returns falls in its middle.
	/// </summary>
	static GUITexture Slot(string name, float x, float y) { var t = Go(name, x, y).AddComponent<GUITexture>(); t.pixelInset = new Rect(-20, -20, 40, 40); return t; }
	/// <summary>
	/// Turns a viewport position into screen pixels: a slot at (0.3, 0.3) on an 800 by 600 screen
	/// gives (240, 180).
	/// </summary>
	static Vector2 At(GUITexture t) { var p = t.transform.position; return new Vector2(p.x * Screen.width, p.y * Screen.height); }
	/// <summary>
	/// Makes a UIPanelManager named `name` with one inactive child named `name` plus "0", and
	/// returns the child. The merchant and chest are handed these same names in PanaelName1 and
	/// PanaelName2, and a fact knows a panel opened when this child turns active.
	/// </summary>
	static GameObject Panels(string name) { var m = Go(name).AddComponent<UIPanelManager>(); var p = Go(name + "0"); p.transform.parent = m.transform; p.SetActive(false); return p; }
	/// <summary>
	/// A draggable icon: a button plus an iconfollow whose three arrays are created empty, sized 5,
	/// 9 and 9.
	/// </summary>
	static GameObject Icon(string name)
	{
		var g = Go(name, 0, -50); g.AddComponent<UIButton>();
		var f = g.AddComponent<iconfollow>(); f.iconGUI = new GUITexture[5]; f.iconbag = new GUITexture[9]; f.iconcang = new GUITexture[9];
		return g;
	}
	/// <summary>
	/// A clickable model at (x, 0, z) carrying an Animation and an AudioSource.
	/// </summary>
	static GameObject Model(string name, float x, float z) { var g = Go(name, x, 0, z); g.AddComponent<Animation>(); g.AddComponent<AudioSource>(); return g; }

	/// <summary>
	/// Builds every object the camp holds, in an order that matters. Each script is set up through
	/// On so that its Awake sees its fields, which means an object can only be handed references to
	/// objects made before it; the back references are filled in afterwards.
	/// </summary>
	void Build()
	{
		Go("GUICamera").AddComponent<Camera>().orthographic = true;
		var icon = Icon("icon");
		// The loot object is kept off by hand, as On does, because it takes two components and the
		// maker's fields must be in before either wakes.
		var loot = Go("loot"); loot.SetActive(false);
		var maker = loot.AddComponent<Inventorymaker>(); loot.AddComponent<LootTable>();
		maker.loot = new InventoryItem(); maker.midlName = new[] { "铁" }; maker.backName = new[] { "" };
		// Every mesh table shares one single-entry array holding one mesh, and every icon table
		// one holding the shared icon.
		maker.shortswordModleMeshs = maker.dunModleMeshs = maker.LongswordModleMeshs = maker.hammerModleMeshs = maker.helmetModleMeshs
			= maker.shoudleModleMeshsL = maker.shoudleModleMeshsR = maker.wristModleMeshsL = maker.wristModleMeshsR = new[] { new Mesh() };
		maker.EZiconjiandun = maker.EZicondoubsword = maker.EZiconLongsword = maker.EZiconhammer = maker.EZiconhelmet
			= maker.EZiconshoudle = maker.EZiconwrist = new[] { icon };
		// EZiconyShuiJing gets ten entries, all the same icon.
		maker.EZiconyShuiJing = Many(10, i => icon);
		loot.SetActive(true);
		On<Sound>(Go("sound"), s => s.buttons = Many(3, i => new AudioClip()));
		On<EffectFontpool>(Go("fonts"), f => f.EffectP = Many(6, i => new EffectSSS()));
		On<Furnace>(Go("furnace"), f =>
		{
			f.Soulnum = Text("souls"); f.fazhenObj = Many(3, i => Go("fazhen" + i).transform); f.FZ = Many(3, i => Go("fz" + i));
			f.bloodXS0 = Go("b0"); f.XS0 = Go("x0"); f.bloodXS12 = Go("b12"); f.XS12 = Go("x12"); f.bloodXS24 = Go("b24"); f.XS24 = Go("x24");
		});
		Go("joy").AddComponent<GUITexture>().gameObject.AddComponent<moveshow>();
		Go("potions").AddComponent<PotionManage>();
		deb = On<DebugText>(Go("deb"), d => { d.tex = Text("debText"); d.Maptex = Text("mapText"); d.UIPM = Go("debPanels").AddComponent<UIPanelManager>(); });
		// Bag slots sit in a row at viewport height 0.9 and chest slots below them at 0.7, with x
		// running from 0.05 to 0.85 in steps of 0.1, so a drop at a slot's centre lands on that
		// slot alone.
		bagSlots = Many(9, i => Slot("bagSlot" + i, 0.05f + 0.1f * i, 0.9f));
		cangSlots = Many(9, i => Slot("cangSlot" + i, 0.05f + 0.1f * i, 0.7f));
		// mairu is the drop target for buying from the merchant and selled the one for selling to
		// him, as the facts use them.
		mairu = Slot("mairu", 0.3f, 0.3f); selled = Slot("selled", 0.7f, 0.3f);
		var wuqizu = Go("wuqizu");
		// Nine anchor transforms in a row, at x 0 to 8 and z 50.
		Func<string, Transform[]> pos = n => Many(9, i => Go(n + i, i, 0, 50).transform);
		bag = On<SelectInventory>(Go("bag"), b =>
		{
			// trans, srans and crans hold the bag, sale and chest scripts; each script points its
			// own field at itself.
			b.trans = b; b.liang = Go("liang").transform; b.liangred = Go("liangred").transform; b.wuqizu = wuqizu;
			b.inventoryLength = 9; b.Invpre = new GameObject[9]; b.InviconPos = pos("bagPos"); b.SeliconPos = pos("selPos"); b.CangiconPos = pos("cangPos");
			b.Equpre = new GameObject[4]; b.EquiconPos = Many(4, i => Go("equPos" + i).transform); b.iconhand = Many(4, i => Slot("hand" + i, 0.1f * i, 0.5f));
			b.iconbag = bagSlots; b.iconcang = cangSlots; b.selled = selled; b.TaskObjID = new int[0]; b.deb = deb;
		});
		sale = On<SellInventory>(Go("sale"), s =>
		{
			s.srans = s; s.trans = bag; s.inventoryLength = 9; s.Invpre = new GameObject[9]; s.InviconPos = pos("salePos"); s.mairu = mairu; s.wuqizu = wuqizu;
			s.EZProperty = Text("property"); s.YSui = Go("ysui"); s.YStext = Text("ysnum"); s.YSxinxi = Text("ysinfo"); s.deb = deb;
			// Nine potion entries, of which only the first four have icons; the other five stay
			// null.
			s.yaoshuiPre = Many(9, i => i < 4 ? Icon("potion" + i) : null); s.TaskObjID = new int[0]; s.lan = new GUITexture[2];
			s.baotou = Many(2, i => Icon("cat" + i)); s.langtou = Many(2, i => Icon("wolf" + i));
			// Four pet models at x -4 and z 0, 2, 4 and 6, kept in petObj so the pet fact can
			// check which are shown.
			s.PetObj = petObj = Many(4, i => Model("petObj" + i, -4, 2 * i));
			// The pet prefabs, kept inactive and named PetCat and PetWolf; the pet fact expects
			// the spawned pets to carry these names with "(Clone)" added.
			s.PetPre = Many(2, i => { var p = Go(i == 0 ? "PetCat" : "PetWolf"); p.SetActive(false); p.AddComponent<NetworkView>(); p.AddComponent<PrivateStatusPet>(); return p; });
		});
		cang = On<CangKuInventory>(Go("cang"), c =>
		{
			c.crans = c; c.trans = bag; c.srans = sale; c.inventoryLength = 9; c.Invpre = new GameObject[9]; c.InviconPos = pos("cangIconPos");
			c.iconbag = bagSlots; c.iconcang = cangSlots;
		});
		// Set only once all three inventories exist, since none of them could be handed the later
		// ones during its own set-up.
		bag.srans = sale; bag.crans = cang; sale.crans = cang;
		// Only petObj[0] and petObj[2] are selectable, with ids 1 and 2; the pet fact taps
		// petObj[2] to choose the wolf.
		On<SelectPet>(petObj[0], p => { p.PetID = 1; }); On<SelectPet>(petObj[2], p => { p.PetID = 2; });
		On<Pause>(Go("pause"), p => { p.labaObj = Many(2, i => Go("laba" + i)); p.MCobj = Many(2, i => Go("mc" + i)); p.gensui = Go("gensui"); p.FLobj = Many(2, i => Go("fl" + i)); });
		Go("spawner").AddComponent<SpawnPrefab2>().enabled = false; // the pets' spawner; Camp places the hero in its stead
		var liang = Go("storeLiang").transform;
		store = On<BuyStore>(Go("store"), b =>
		{
			// yes gets its click target once the UI loader exists.
			b.liang = liang; b.invpos = Many(9, i => Go("storePos" + i).transform); b.yes = yes = Go("yes");
			b.shuoming = Text("shuoming"); b.Det = deb; b.ZYnumText = Text("zynum");
		});
		// Nine store icons, each a button that calls store.GetCom and a BuyStoreicon with its
		// index as id; the store fact picks goods by this index.
		storeIcons = Many(9, i =>
		{
			var g = Go("storeIcon" + i); var b = g.AddComponent<UIButton>(); b.scriptWithMethodToInvoke = store; b.methodToInvoke = "GetCom";
			return On<BuyStoreicon>(g, s => { s.id = i; s.BS = store; });
		});
		ui = On<UIControlLoader>(Go("ui"), u =>
		{
			u.tou = new GameObject[4]; u.XPobj = Many(4, i => Go("xp" + i)); u.XPnum = Text("xpnum"); u.EZmoney = Text("money"); u.EZblood = Text("blood");
			u.CangText = Text("cangText"); u.SelInv = bag; u.sell = sale; u.BS = store;
		});
		// The sale script needs the UI loader, which is built after it, so the reference goes in
		// here.
		sale.UIL = ui;
		// Clicking the confirm button calls the UI loader's Buy.
		var ok = yes.AddComponent<UIButton>(); ok.scriptWithMethodToInvoke = ui; ok.methodToInvoke = "Buy";
		var onbag = Go("onguibag").transform; var onsell = Go("onguisell").transform; var oncang = Go("onguicangku").transform;
		// The bag panel's child isn't kept; only the sale and chest panels are checked.
		Panels("UIPanelManagerBag"); salePanel = Panels("UIPanelManagerSale"); cangPanel = Panels("UIPanelManagerCangku");
		// The merchant at (0, 0, 3) and the chest at (3, 0, 0) are each three units from the
		// origin, where Camp's hero stands.
		merchant = On<NPCui2>(Model("merchant", 0, 3), n =>
		{
			n.PanaelName1 = "UIPanelManagerBag"; n.PanaelName2 = "UIPanelManagerSale"; n.onguibag = onbag; n.onguisell = onsell; n.srans = sale; n.sransNum = 1;
		});
		chest = On<Warehouse>(Model("chest", 3, 0), w =>
		{
			w.PanaelName1 = "UIPanelManagerBag"; w.PanaelName2 = "UIPanelManagerCangku"; w.onguibag = onbag; w.onguicangku = oncang; w.UICL = ui;
		});
	}

	/// <summary>
	/// Registers Build as scene 5's builder and loads it. Calling Camp again reloads the camp,
	/// building fresh objects and refilling the fields while PlayerPrefs keep what was saved; this
	/// is how the chest fact checks that stored items persist.
	/// </summary>
	void Camp()
	{
		Host.Scene(5, "camp", Build);
		Host.LoadLevel(5);
		Host.Frame();
		hero = Go("HeroSelect"); hero.tag = "Player"; hero.SetActive(false);
		hero.AddComponent<NetworkView>(); hero.AddComponent<CharacterController>();
		// SelectID 1 matches the SelectP pref of 1 set in the constructor.
		ps = hero.AddComponent<PrivateStatus>(); ps.SelectID = 1;
		hero.SetActive(true);
		Host.Run(1f);
	}

	// Presses an icon, drags it onto a slot and lets go. The icon's button invokes on press, so the
	// icon follows the finger; iconfollow reads the drop on release.
	static void Drag(GameObject icon, GUITexture onto)
	{
		var f = icon.GetComponent<iconfollow>();
		// The button is held for a frame before the icon sees its press.
		Host.SetMouseButton(0, true); Host.Frame();
		f.OnMouseDown(); icon.GetComponent<UIButton>().Click(); Host.Frame(); Host.Frame();
		// Moves the pointer to the slot's centre, found through At, and releases over it.
		Host.SetMouse(At(onto)); Host.SetMouseButton(0, false); Host.Frame();
		f.OnMouseUp(); Host.Frame();
	}
	/// <summary>
	/// Invoke with zero delay runs the method on a later update, so one frame is run to let it
	/// happen.
	/// </summary>
	static void Press(MonoBehaviour target, string method) { target.Invoke(method, 0); Host.Frame(); }
	/// <summary>
	/// Fails the fact if anything logged an error, listing every error.
	/// </summary>
	static void Clean() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }

	[Fact]
	public void MerchantShowsNineWeaponsBuysSellsBuysBackAndSellsPotions()
	{
		PlayerPrefs.SetInt("ChaMoney", 100000); PlayerPrefs.SetInt("ChaBStone", 100); PlayerPrefs.SetInt("PI0", 111011);
		Camp();
		merchant.SendMessage("OnMouseDown"); Host.Run(3f);
		Assert.True(salePanel.active);
		// Opening the merchant fills all nine sale anchors with one icon each, and every item is
		// graded 8 to 10.
		var stock = sale.inventory.ToArray();
		Assert.All(stock, i => Assert.InRange(i.itemLevel, 8, 10));
		Assert.All(sale.InviconPos, p => Assert.Equal(1, p.childCount));
		Drag(sale.Invpre[0], mairu);
		// The bought item goes to PI1 because PI0 is taken.
		Assert.Equal(stock[0].itemID, PlayerPrefs.GetInt("PI1"));
		int money = 100000 - sale.ItemProperties(stock[0]);
		Assert.Equal(money, PlayerPrefs.GetInt("ChaMoney"));
		Assert.True(sale.Invpre[0] == null);
		// Selling the bag item empties PI0 and pays 150 gold.
		Drag(bag.Invpre[0], selled);
		Assert.Equal(0, PlayerPrefs.GetInt("PI0"));
		Assert.Equal(money += 150, PlayerPrefs.GetInt("ChaMoney"));
		// Switches to the tab of sold items, where the item just sold is first. Buying it back
		// costs 600, four times what it fetched, and returns it to PI0.
		Press(ui, "GetSelled");
		Assert.Equal(111011, sale.Invpre[0].GetComponent<iconfollow>().num);
		Drag(sale.Invpre[0], mairu);
		Assert.Equal(111011, PlayerPrefs.GetInt("PI0"));
		Assert.Equal(money -= 600, PlayerPrefs.GetInt("ChaMoney"));
		// On the potion tab the second potion is chosen, and its count is raised twice and lowered
		// once to 2. Buying them costs 400, which is 200 each.
		Press(ui, "GetYaoshui");
		sale.Invpre[1].GetComponent<UIButton>().Click(); Host.Frame();
		Press(sale, "YSjia"); Press(sale, "YSjia"); Press(sale, "YSjian");
		Assert.Equal("2", sale.YStext.Text);
		Press(sale, "YSgoumai"); Host.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("1ChaHPotion"));
		Assert.Equal(money -= 400, PlayerPrefs.GetInt("ChaMoney"));
		// The gold label shows the same running total.
		Assert.Equal(money.ToString(), ui.EZmoney.Text);
		Clean();
	}

	[Fact]
	public void ABoughtCatFollowsAndTappingTheOwnedWolfMakesItThePet()
	{
		PlayerPrefs.SetInt("ChaBStone", 250); PlayerPrefs.SetInt("PetWolf", 1);
		Camp();
		// With the wolf owned, petObj[2] and petObj[1] are shown and petObj[0] is hidden.
		Assert.True(petObj[2].active && petObj[1].active && !petObj[0].active);
		Press(ui, "GetYaoshui");
		// The fifth potion-tab entry is the cat. Buying it costs 200 stones, taking 250 down to
		// 50; it also sets PetCat to 1, selects pet 1 and spawns the cat's clone.
		sale.Invpre[4].GetComponent<UIButton>().Click(); Host.Frame();
		Press(sale, "YSgoumai"); Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("PetCat"));
		Assert.Equal(50, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(1, SpawnPrefab2.PetSelect);
		var cat = sale.Pet;
		Assert.Equal("PetCat(Clone)", cat.name);
		Assert.False(petObj[1].active);
		// Tapping the wolf model selects pet 2. The wolf clone appears two units left of the hero,
		// petObj[0] shows again, petObj[2] hides and the cat clone is destroyed.
		petObj[2].SendMessage("OnMouseDown"); Host.Frame(); Host.Frame();
		Assert.Equal(2, SpawnPrefab2.PetSelect);
		Assert.Equal("PetWolf(Clone)", sale.Pet.name);
		Assert.Equal(hero.transform.position - Vector3.right * 2, sale.Pet.position);
		Assert.True(petObj[0].active && !petObj[2].active);
		// A destroyed Unity object equals null only through Unity's own == operator, so == is used
		// here rather than Assert.Null.
		Assert.True(cat == null);
		Clean();
	}

	[Fact]
	public void TheChestOpensInReachAndKeepsWhatIsStoredAcrossALoad()
	{
		PlayerPrefs.SetInt("PI2", 111011);
		Camp();
		// One click opens the chest's panel from where the hero stands.
		chest.SendMessage("OnMouseDown"); Host.Frame();
		Assert.True(cangPanel.active);
		Assert.StartsWith("这是你的储物箱", ui.CangText.Text);
		// Moving bag slot 2 to chest slot 4 saves the item under CI4; moving it back to bag slot 6
		// clears CI4 and saves PI6.
		Drag(bag.Invpre[2], cangSlots[4]);
		Assert.Equal(111011, PlayerPrefs.GetInt("CI4"));
		Assert.Equal(0, PlayerPrefs.GetInt("PI0"));
		Drag(cang.Invpre[4], bagSlots[6]);
		Assert.Equal(111011, PlayerPrefs.GetInt("PI6"));
		Assert.Equal(0, PlayerPrefs.GetInt("CI4"));
		// The item is stored again in chest slot 1 and the camp is reloaded. The chest shows the
		// item from what was saved, and bag slot 6 is empty.
		Drag(bag.Invpre[6], cangSlots[1]);
		Camp();
		Assert.Equal(111011, cang.Invpre[1].GetComponent<iconfollow>().num);
		Assert.True(bag.Invpre[6] == null);
		Clean();
	}

	[Fact]
	public void TheStoreTradesStonesForGoldAndSellsThreeBombs()
	{
		PlayerPrefs.SetInt("ChaBStone", 161);
		Camp();
		// One purchase: press and release the store icon, check that the confirm button is up,
		// click it and give the trade two frames.
		Action<int> buy = id => { storeIcons[id].SendMessage("OnMouseDown"); storeIcons[id].SendMessage("OnMouseUp"); Host.Frame(); Assert.True(yes.active); yes.GetComponent<UIButton>().Click(); Host.Frame(); Host.Frame(); };
		// Good 7 trades 10 stones for 1200 gold. Good 6 then adds 120 gold for 1 stone, taking 151
		// down to 150.
		buy(7);
		Assert.Equal("花费 10 血石换取 1200 金币", store.shuoming.Text);
		Assert.Equal(1200, PlayerPrefs.GetInt("ChaMoney"));
		buy(6);
		Assert.Equal(1320, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(150, PlayerPrefs.GetInt("ChaBStone"));
		// Three bombs (good 8) use the remaining 150 stones, 50 each. The count-left label reads
		// 0, and exactly three bag slots hold the bomb's id.
		buy(8); buy(8); buy(8);
		Assert.Equal(3, PlayerPrefs.GetInt("ZYnum"));
		Assert.Equal("0", store.ZYnumText.Text);
		Assert.Equal(new[] { 989133, 989133, 989133 }, Many(9, i => PlayerPrefs.GetInt("PI" + i)).Where(i => i != 0));
		// A fourth bomb is refused with a message, and good 6 is then refused for lack of stones,
		// which stay at 0.
		buy(8);
		Assert.Equal("限量供应，你只需要3个炸弹", deb.tex.Text);
		buy(6);
		Assert.Equal("没有足够的血石!", deb.tex.Text);
		Assert.Equal(0, PlayerPrefs.GetInt("ChaBStone"));
		Clean();
	}

	[Fact]
	public void OnlyThePaymentSidesAnswerCreditsStonesToTheHero()
	{
		// Clears the record of Java calls so only this fact's calls are checked.
		AndroidJavaObject.calls.Clear();
		Camp();
		var pay = Go("pay").AddComponent<ReceiveBuyMessage>();
		// Lets a little over three seconds pass before the pay buttons are invoked.
		Host.Run(3.1f);
		// Each button starts its own activity, in the order pressed; no stones are credited until
		// a callback arrives.
		Press(pay, "AlipayInvoke"); Press(pay, "MobileInvoke"); Host.Run(1f);
		Assert.Equal(new[] { "com.unity3d.player.UnityPlayer.currentActivity.StartActivity0(one)", "com.unity3d.player.UnityPlayer.currentActivity.StartActivity1(one2)" }, AndroidJavaObject.calls);
		Assert.Equal(0, PlayerPrefs.GetInt("ChaBStone"));
		// The Alipay callback with this message credits 120 stones. A count of "5" followed by a
		// "success" Mobile callback adds 100 more, and the blood label shows 220.
		pay.SendMessage("Alipay", "充值10元购买120个血石"); Host.Frame(); Host.Frame();
		Assert.Equal(120, PlayerPrefs.GetInt("ChaBStone"));
		pay.SendMessage("GetCount", "5"); pay.SendMessage("Mobile", "success"); Host.Frame(); Host.Frame();
		Assert.Equal(220, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal("220", ui.EZblood.Text);
		// A "failed" callback credits nothing.
		pay.SendMessage("Mobile", "failed"); Host.Run(1f);
		Assert.Equal(220, ps.bloodstone);
		Clean();
	}

	// The merchant's rules: tab 2 leaves tab 1's stock alone and what tab 1 sold is gone from it;
	// a buy is refused, with the reason, when the gold or the stones it takes are short.
	[Fact]
	public void TheMerchantsStockAndPricesHold()
	{
		PlayerPrefs.SetInt("ChaMoney", 100000); PlayerPrefs.SetInt("ChaBStone", 104); PlayerPrefs.SetInt("PI0", 111099); PlayerPrefs.SetInt("PI2", 161577);
		Camp();
		merchant.SendMessage("OnMouseDown"); Host.Run(3f);
		// The item ids of the weapon tab's stock, taken before anything is bought.
		var stock = sale.inventory.Select(i => i.itemID).ToArray();
		Drag(sale.Invpre[0], mairu);
		Drag(bag.Invpre[0], selled);
		// After buying slot 0 and selling PI0's item, going to the sold tab and back to the weapon
		// tab leaves slot 0 empty and the other eight as they were.
		Press(ui, "GetSelled"); Press(ui, "Getwuqi");
		Assert.True(sale.Invpre[0] == null);
		Assert.Equal(stock.Skip(1), sale.Invpre.Skip(1).Select(g => g.GetComponent<iconfollow>().num));
		// Both the pref and the hero's PrivateStatus get the new amount, so the two stay in step.
		PlayerPrefs.SetInt("ChaBStone", 10); ps.bloodstone = 10;
		// With 10 stones, buying back the sold item is refused with the stones message; nothing is
		// taken and the item stays in the sold list.
		Press(ui, "GetSelled");
		Drag(sale.Invpre[0], mairu);
		Assert.Equal("没有足够的血石!", deb.tex.Text);
		Assert.Equal(10, PlayerPrefs.GetInt("ChaBStone"));
		Assert.NotNull(sale.Sellinventory[0]);
		// 14 / 4 truncates to 3.
		int quarter = bag.inventory[2].itemLevel / 4; // 161577: grade 14
		Drag(bag.Invpre[2], selled); Press(ui, "GetSelled");
		// Exactly quarter stones, 3, is refused: the stones stay and PI0 stays empty.
		PlayerPrefs.SetInt("ChaBStone", quarter); ps.bloodstone = quarter;
		Drag(sale.Invpre[1], mairu);
		Assert.Equal(quarter, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(0, PlayerPrefs.GetInt("PI0"));
		// With 6 stones the buy-back succeeds and leaves 2, so it cost 4, one more than the
		// truncated quarter. The item lands in the empty PI0.
		PlayerPrefs.SetInt("ChaBStone", quarter + 3); ps.bloodstone = quarter + 3;
		Drag(sale.Invpre[1], mairu);
		Assert.Equal(2, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(161577, PlayerPrefs.GetInt("PI0"));
		// With 10 gold a weapon buy is refused with the gold message, and the item stays in its
		// slot.
		PlayerPrefs.SetInt("ChaMoney", 10); ps.money = 10;
		Press(ui, "Getwuqi"); Drag(sale.Invpre[1], mairu);
		Assert.Equal("没有足够的金币.", deb.tex.Text);
		Assert.Equal(stock[1], sale.Invpre[1].GetComponent<iconfollow>().num);
		Clean();
	}
}

// The soul furnace, the potion quick-slot and the skill tree, each run from its start.
using System;
using System.Globalization;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test registers a scene number with a setup method through Host.Scene, loads it with
/// Host.LoadLevel, then drives it with button presses and frames, checking PlayerPrefs, hero stats
/// and which panels are active.
/// </summary>
public class FurnaceSkillTests : GameTest
{
	/// <summary>
	/// These are filled in by the setup methods below (Hero, Town, Field, Trainer), so they hold
	/// only what the most recent setup built.
	/// </summary>
	UIControlLoader ui; PrivateStatus ps; Furnace furn; SkillsStats ss; NPCui2 npc;

	/// <summary>
	/// xUnit makes a new instance for each test, so these static flags are reset before every test
	/// instead of carrying over from the last one; SelectP 1 matches the SelectID 1 that Hero gives
	/// the hero.
	/// </summary>
	public FurnaceSkillTests()
	{
		moveshow.show = true; Furnace.canfei = false; UIControlLoader.yaoshuiM = false; Jiahaokuang.jiahaoshan = false;
		PlayerPrefs.SetInt("SelectP", 1);
	}

	// A script added to an inactive object, set as the editor would, then woken.
	static T Off<T>(string name, Action<T> set) where T : Component
	{
		// The object stays inactive while the component is added and `set` runs, so Awake sees the
		// fields already filled in.
		var g = new GameObject(name); g.active = false;
		var c = g.AddComponent<T>(); set(c); g.active = true; return c;
	}
	static GameObject Child(GameObject parent, string name)
	{
		var g = new GameObject(name); g.transform.parent = parent.transform; return g;
	}
	static SpriteText Text(string name, GameObject parent = null)
	{
		var g = new GameObject(name); if (parent != null) g.transform.parent = parent.transform;
		return g.AddComponent<SpriteText>();
	}
	/// <summary>
	/// The children start inactive, and the tests check whether child 0 is active to see whether a
	/// panel was opened.
	/// </summary>
	static UIPanelManager Panels(string name, int n = 1)
	{
		var m = Add<UIPanelManager>(name);
		for (int i = 0; i < n; i++) Child(m.gameObject, name + i).active = false;
		return m;
	}
	/// <summary>
	/// The extra frame lets the invoked method run before the caller asserts.
	/// </summary>
	static void Press(MonoBehaviour script, string method)
	{
		var b = Add<UIButton>(method); b.scriptWithMethodToInvoke = script; b.methodToInvoke = method;
		b.Click(); Host.Frame();
	}

	// What every scene with the hero holds: the HUD loader, the bag, the score-text pool and the hero.
	void Hero(Action before = null)
	{
		// The order matters: `ui` exists before `before` runs, because the callbacks attach
		// objects to it; the bag and font pool come next; the hero is woken last, with SelectID
		// and playerID set while it is inactive.
		ui = Add<UIControlLoader>("UI");
		ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
		if (before != null) before();
		Off<SelectInventory>("bag", s => { s.liang = Make("liang").transform; s.liangred = Make("liangred").transform; s.Equpre = new GameObject[4]; });
		Off<EffectFontpool>("font", f => { f.EffectP = new EffectSSS[6]; for (int i = 0; i < 6; i++) f.EffectP[i] = new EffectSSS(); });
		var h = new GameObject("hero"); h.tag = "Player"; h.active = false;
		h.AddComponent<NetworkView>(); h.AddComponent<CharacterController>();
		ps = h.AddComponent<PrivateStatus>(); ps.SelectID = 1; ps.playerID = 1;
		h.active = true;
	}

	// An NPC two units from the hero that opens panel manager `panels` when tapped.
	NPCui2 Npc(int panduan, string panels)
	{
		// At z = 2 the NPC is two units from the hero, which stands at the origin.
		var g = Make("npc", typeof(Animation)); g.transform.position = new Vector3(0, 0, 2);
		var n = g.AddComponent<NPCui2>(); n.panduan = panduan; n.PanaelName1 = panels; n.PanaelName2 = panels;
		return n;
	}
	/// <summary>
	/// After the tap, the 3 s of play give the NPC time to open its panel before the test looks.
	/// </summary>
	void Tap(GameObject g) { g.SendMessage("OnMouseDown"); Host.Run(3f); }

	// The town (scene 5): the furnace screen and its NPC.
	void Town()
	{
		Hero();
		var panel = Panels("UIPanelManagerFurnace");
		ui.UIPFurnace = panel;
		furn = Add<Furnace>("furnace"); ui.Furn = furn;
		furn.quedingkuang = Make("queding");
		furn.FZ = new GameObject[3]; furn.fazhenObj = new Transform[3]; furn.kuloupos = new Transform[4];
		for (int i = 0; i < 3; i++) { furn.FZ[i] = Make("FZ" + i, typeof(MeshRenderer)); furn.fazhenObj[i] = Make("fazhen" + i).transform; }
		// The four points sit at x = 300, 350, 400 and 450; the circle-2 test expects the ghost's
		// target to be kuloupos[2], at x = 400.
		for (int i = 0; i < 4; i++) { furn.kuloupos[i] = Make("pos" + i).transform; furn.kuloupos[i].position = new Vector3(300 + 50 * i, 0, 0); }
		furn.bloodXS0 = Make("bloodXS0"); furn.XS0 = Make("XS0"); furn.bloodXS12 = Make("bloodXS12"); furn.XS12 = Make("XS12");
		furn.bloodXS24 = Make("bloodXS24"); furn.XS24 = Make("XS24");
		furn.tanchukuang = Make("tanchu"); furn.tankuangtext = Text("t1", furn.tanchukuang); furn.tankuangtext2 = Text("t2", furn.tanchukuang);
		furn.Soulnum = Text("Soulnum"); furn.SoulJia = Text("SoulJia");
		furn.mm = 1; furn.mm1 = 1; furn.wtime = 0.3f; furn.Speed = 10;
		furn.kulousou = Off<SoulGhost>("kulou", o => o.tt = 2); furn.kulousou.gameObject.active = false; // a prefab
		npc = Npc(4, "UIPanelManagerFurnace");
		// The other npcUI slots stay null; only slot 5 holds the furnace NPC.
		ui.npcUI = new NPCui2[6]; ui.npcUI[5] = npc;
	}

	/// <summary>
	/// Flow: 100 souls are poured into circle 2 after one cancel. The count drops to 0, and 100 is
	/// stored in "12hourfen". After a reload, the LJfen1 value the game stored decides the reward:
	/// 1 shows bloodXS12 and pays 4 blood stones, 2 shows XS12 and pays 50 money. Collecting clears
	/// "12houris".
	/// </summary>
	[Fact]
	public void FurnaceCircleTwoSmeltsSoulsAndPaysAfterReopening()
	{
		Host.Scene(5, "town", Town);
		PlayerPrefs.SetInt("1ChaSoul", 100);
		Host.LoadLevel(5); Host.Run(1f);
		Assert.Equal(100, ps.Soul);
		Tap(npc.gameObject);
		Assert.True(ui.UIPFurnace.transform.GetChild(0).gameObject.active);
		Assert.Equal("100", furn.Soulnum.Text);
		Press(ui, "FZzhuan2"); Host.Run(1f);
		Assert.True(furn.quedingkuang.active);
		Press(furn, "close"); // the player cancels once, then chooses the circle again
		Assert.False(furn.quedingkuang.active);
		Press(ui, "FZzhuan2"); Host.Run(1f);
		// Two frames pass before the ghost's target is checked.
		Press(ui, "zhuanhuan"); Host.Frame(); Host.Frame();
		Assert.Equal(furn.kuloupos[2], furn.kulouObj.target);
		Host.Run(2f);
		Assert.Equal("0", furn.Soulnum.Text);
		Assert.Equal(100, PlayerPrefs.GetInt("12hourfen"));
		Assert.Equal(0, PlayerPrefs.GetInt("1ChaSoul"));
		// The test reads the stored outcome instead of fixing it, so whichever value the game
		// picked is checked against the matching marker, text and payout.
		int won = PlayerPrefs.GetInt("LJfen1");
		Host.LoadLevel(5); Host.Run(1f);
		Assert.Equal(won == 1, furn.bloodXS12.active);
		Assert.Equal(won == 2, furn.XS12.active);
		Press(ui, "Furnacejia12");
		Assert.Equal(won == 1 ? "你获得了 4 血石" : "你获得了 50 金币", furn.tankuangtext2.Text);
		Press(ui, "QDjia");
		Assert.Equal(won == 1 ? 4 : 50, PlayerPrefs.GetInt(won == 1 ? "ChaBStone" : "ChaMoney"));
		Assert.False(furn.bloodXS12.active || furn.XS12.active || furn.tanchukuang.active);
		Assert.Equal(0, PlayerPrefs.GetInt("12houris"));
		Assert.Empty(Host.Errors);
	}

	// A field scene (9) with the potion quick-slot on the HUD.
	void Field()
	{
		// The quick-slot panels, XP slots and PotionManage are built inside `before`, so they
		// exist before the bag and the hero wake.
		Hero(() => {
			ui.UIPYaoshui = Panels("yaoshui"); ui.UIPPingzi = Panels("pingzi");
			ui.XPobjZong = Make("XP"); ui.XPnum = Text("XPnum");
			for (int i = 0; i < 4; i++) Child(ui.XPobjZong, "XP" + i);
			// XPobj[0..3] are children 0 to 3 of XPobjZong.
			for (int i = 0; i < 4; i++) ui.XPobj[i] = ui.XPobjZong.transform.GetChild(i).gameObject;
			ui.CDobj3 = Add<UIProgressBar>("CD3");
			Add<PotionManage>("potions");
		});
	}

	/// <summary>
	/// At level 50 the full hp is 2800. From 100, the first potion brings it to 2700. The second
	/// use, still in cooldown, leaves the stock at 1. After 3.5 s the third use ends at 2800, not
	/// 2700 + 2600, so healing stops at the full hp.
	/// </summary>
	[Fact]
	public void PotionQuickSlotPicksAHealthPotionHealsAndWaitsForTheCooldown()
	{
		Host.Scene(9, "field", Field);
		PlayerPrefs.SetInt("1ChaHPotion", 2); PlayerPrefs.SetInt("1beidong1", 3); PlayerPrefs.SetInt("1Chalv", 50);
		Host.LoadLevel(9); Host.Run(1f);
		Assert.Equal(2800, ps.hp);
		ps.hp = 100;
		Press(ui, "yaoshuimove");
		Assert.True(ui.UIPYaoshui.transform.GetChild(0).gameObject.active);
		Press(ui, "GetXP2"); Host.Frame();
		Assert.False(ui.UIPYaoshui.transform.GetChild(0).gameObject.active);
		Assert.Equal("2", ui.XPnum.Text);
		Assert.True(ui.XPobj[1].active && !ui.XPobj[0].active);
		Press(ui, "UseXP2");
		Assert.Equal(2700, ps.hp);
		Assert.Equal("1", ui.XPnum.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("1ChaHPotion"));
		Press(ui, "UseXP2");
		Assert.Equal(1, PlayerPrefs.GetInt("1ChaHPotion"));
		Host.Run(3.5f);
		Assert.False(ui.CDobj3.gameObject.active);
		Press(ui, "UseXP2");
		Assert.Equal(2800, ps.hp);
		Assert.Equal(0, PlayerPrefs.GetInt("1ChaHPotion"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Each of the four entries gets its own level text, two icons and a position, with names
	/// ending in 0 to 3 so that no two objects share a name.
	/// </summary>
	static SkillClass[] School(string n)
	{
		var a = new SkillClass[4];
		for (int i = 0; i < 4; i++)
			a[i] = new SkillClass { itemLevel = Text(n + i), EZicon1 = Make(n + "icon1" + i).transform, EZicon2 = Make(n + "icon2" + i).transform, pos = Make(n + "pos" + i).transform };
		return a;
	}

	// A scene (6) with the skill tree, its NPC (panduan 5) and the HUD's "+" hint.
	void Trainer()
	{
		Hero(() => {
			ss = Off<SkillsStats>("skills", s => {
				s.skilljiandun = School("jiandun"); s.skillshuangjian = School("shuangjian"); s.skilldajian = School("dajian");
				s.skilljuchui = School("juchui"); s.skillbeidong = School("beidong");
				s.jiandunLevel = new int[4]; s.shuangjianLevel = new int[4]; s.dajianLevel = new int[4]; s.juchuiLevel = new int[4]; s.beidongLevel = new int[4];
				s.EZSp = Text("EZSp"); s.quedingkuang = Make("skillqueding"); s.UIPanelM = Panels("UIPanelManagerSkill");
				s.xidianpre = Make("xidian"); s.biankuang = Make("biankuang").transform; s.List = Make("List"); s.UICL = ui;
			});
			Text("control_textSkill");
			ui.SS = ss; ui.xidian = ss.xidianpre; ui.jiadiantishi = Make("jiadian");
			ui.JHK = Add<Jiahaokuang>("jiahao"); ui.JHK.UIPM = Panels("jiahaoPanels", 2);
			ui.JHK.UIPM.transform.GetChild(0).gameObject.AddComponent<Shown>();
		});
		// This is assigned after Hero returns, because the bag is only created in Hero after the
		// callback has run.
		ss.ST = (SelectInventory)UnityEngine.Object.FindObjectOfType(typeof(SelectInventory));
		Off<Skillicon1>("plus", p => p.mmm = 90);
		// myname "jiandun" and myid 2 point at skilljiandun[2], whose saved key the test reads as
		// "1jiandun2".
		var icon = Make("icon").AddComponent<Skillicon>(); icon.myname = "jiandun"; icon.myid = 2;
		npc = Npc(5, "UIPanelManagerSkill"); npc.Skillsp = ss;
		// Only slot 3 of the four holds the skill NPC.
		ui.npcUI = new NPCui2[4]; ui.npcUI[3] = npc;
	}
	class Shown : MonoBehaviour { public int n; void OnEnable() { n++; } }

	/// <summary>
	/// The hero starts with 2 points, level 3 and 10 blood stones. NotSave throws away a raise;
	/// with 2 points, three raises stop at level 2 and leave "0" points; saved writes the level and
	/// spends the points; xidian gives them back for the blood stones.
	/// </summary>
	[Fact]
	public void SkillTreeRaisesASkillWhilePointsLastAndSavesOnClose()
	{
		Host.Scene(6, "trainer", Trainer);
		PlayerPrefs.SetInt("1ChaSP", 2); PlayerPrefs.SetInt("1Chalv", 3); PlayerPrefs.SetInt("ChaBStone", 10);
		Host.LoadLevel(6); Host.Run(3f);
		Assert.True(ui.jiadiantishi.active);
		Assert.True(ui.JHK.UIPM.transform.GetChild(0).GetComponent<Shown>().n >= 2);
		Tap(npc.gameObject);
		Assert.True(ss.UIPanelM.transform.GetChild(0).gameObject.active);
		var icon = (Skillicon)UnityEngine.Object.FindObjectOfType(typeof(Skillicon));
		icon.SendMessage("OnMouseUp"); Host.Run(0.2f);
		Assert.StartsWith("升龙 :", GameObject.Find("control_textSkill").GetComponent<SpriteText>().Text);
		Host.Run(3f);
		Assert.True(icon.Sk1.gameObject.active);  // the "+" shows for mmm / 2 seconds
		icon.Sk1.SendMessage("OnMouseUp"); Host.Frame();
		Press(ui, "closeSK");
		Press(ss, "NotSave");
		Assert.Equal("0", ss.skilljiandun[2].itemLevel.Text);
		// Only two points remain, so the third press leaves the level at 2.
		for (int i = 0; i < 3; i++) { icon.Sk1.SendMessage("OnMouseUp"); Host.Frame(); }
		Assert.Equal("2", ss.skilljiandun[2].itemLevel.Text);
		Assert.Equal("技能树 : 0", ss.EZSp.Text);
		Press(ui, "closeSK");
		Assert.True(ss.quedingkuang.active && ss.UIPanelM.transform.GetChild(0).gameObject.active);
		Press(ss, "saved");
		Assert.Equal(2, PlayerPrefs.GetInt("1jiandun2"));
		Assert.Equal(0, PlayerPrefs.GetInt("1ChaSP"));
		Assert.False(ui.jiadiantishi.active);
		// xidian sets the skill back to 0, returns both points and takes all 10 blood stones set
		// at the start.
		Press(ss, "xidian");
		Assert.Equal(0, PlayerPrefs.GetInt("1jiandun2"));
		Assert.Equal(2, PlayerPrefs.GetInt("1ChaSP"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChaBStone"));
		Host.Run(45f);
		Assert.False(icon.Sk1.gameObject.active);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CircleThreeShowsItsRewardsOnlyOnceAnHourHasPassed()
	{
		CultureInfo.CurrentCulture = new CultureInfo("zh-CN"); // the device writes "2026/1/5 09:05:00"
		Host.Scene(5, "town", Town);
		PlayerPrefs.SetInt("1ChaSoul", 250);
		Host.LoadLevel(5); Host.Run(1f);
		Press(ui, "FZzhuan3"); Host.Run(1f);
		System.Threading.Thread.Sleep(1100); // the player stays on the screen a while before pouring
		var poured = DateTime.Now;
		Press(ui, "zhuanhuan"); Host.Run(3f);
		Assert.Equal(250, PlayerPrefs.GetInt("24hourfen"));
		// The stored time is read in the invariant "MM/dd/yyyy HH:mm:ss" form, whatever the
		// current culture is. Because of the 1.1 s wait, a time no earlier than 1 s before pouring
		// shows it was taken at the pour, not when the circle was chosen.
		var saved = DateTime.ParseExact(PlayerPrefs.GetString("24hour"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		Assert.True(saved > poured.AddSeconds(-1));
		Host.LoadLevel(5); Host.Run(1f);
		Assert.False(furn.bloodXS24.active || furn.XS24.active);
		// Saved a minute before this hour began: under an hour ago (kept off an hour's last minutes and a month's first hour).
		var now = DateTime.Now;
		if (now.Minute < 58 && (now.Day > 1 || now.Hour > 0))
		{
			// Invariant ToString writes the same form that is parsed above; at 14:20, for example,
			// it stores 13:59, 21 minutes ago.
			PlayerPrefs.SetString("24hour", now.Date.AddHours(now.Hour).AddMinutes(-1).ToString(CultureInfo.InvariantCulture));
			Host.LoadLevel(5); Host.Run(1f);
			Assert.False(furn.bloodXS24.active || furn.XS24.active);
		}
		// Two hours ago is past the hour, so both markers show, and 250 souls pay 2 blood stones
		// and 250 money.
		PlayerPrefs.SetString("24hour", DateTime.Now.AddHours(-2).ToString(CultureInfo.InvariantCulture));
		Host.LoadLevel(5); Host.Run(1f);
		Assert.True(furn.bloodXS24.active && furn.XS24.active);
		Press(ui, "Furnacejia24");
		Assert.Equal("你获得了 2 血石 和 250 金币", furn.tankuangtext2.Text);
		Press(ui, "QDjia");
		Assert.Equal(250, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(2, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Empty(Host.Errors);
	}
}

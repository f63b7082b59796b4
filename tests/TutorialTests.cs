// The first-time hints, the tutorial levels 28 and 29, the explosives and the barrels (issue 17).
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// Builds n objects through Make, named name plus their index: Many("pic", 3) gives pic0, pic1
	/// and pic2.
	/// </summary>
	static GameObject[] Many(string name, int n) { return Enumerable.Range(0, n).Select(i => Make(name + i)).ToArray(); }

	// A stick as alljoy's prefab holds it: a 100 x 100 GUITexture at (x, 0.2) of the screen, its
	// Joystick or Joysticks and the overlay moveshow, armed for hint "help<joytype>".
	static GameObject Stick<T>(string name, float x, int joytype) where T : Component
	{
		// The position is in screen fractions, so x = 0.1 puts the stick a tenth of the way across
		// the screen and 0.2 up from the bottom.
		var g = Off(name); g.transform.position = new Vector3(x, 0.2f, 0);
		// The inset of -50, -50 with a size of 100 centres the square on the position, so the
		// rect's center in Touch lands on that point.
		g.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
		g.AddComponent<T>();
		// Only a positive joytype arms the hint; level 28 passes 0, so its move stick sets no
		// "help" key of its own.
		var ms = g.AddComponent<moveshow>(); ms.helpjoy = joytype > 0; ms.joytype = joytype;
		// The object is switched on only after every component and field is set, so the scripts
		// find their fields filled when they start.
		g.active = true;
		return g;
	}
	// A finger lands on the object's GUITexture, stays a second and lifts.
	static void Touch(GameObject stick)
	{
		var r = stick.guiTexture.GetScreenRect();
		// The touch begins in a single frame, is held Stationary for one second of frames, and
		// then an empty touch list lifts it in one more frame.
		Host.SetTouches(Host.Touch(r.center, TouchPhase.Began)); Host.Frame();
		Host.SetTouches(Host.Touch(r.center, TouchPhase.Stationary)); Host.Run(1f);
		Host.SetTouches(); Host.Frame();
	}

	// ---- job 1: in the town (scene 5) HelpPic slides in the move stick's picture until the
	// stick is first touched ("help1"), then the jump stick's ("help3"); a later visit shows none.
	// A tap on guide shows its title for 3 s; HelpScreenGUI's alpha rises and falls.
	static HelpPic Town()
	{
		// The scene is registered with an empty loader and then loaded, so code that reads the
		// current level sees index 5.
		Host.Scene(5, "town", () => { }); Host.LoadLevel(5);
		var g = Off("HelpPic"); var hp = g.AddComponent<HelpPic>();
		hp.pic = Many("pic", 3);
		// The panel manager gets a "slide" child for HelpPic to show the pictures through.
		hp.UIPM = Make("helppanels").AddComponent<UIPanelManager>(); Child("slide", hp.UIPM.gameObject);
		g.active = true;
		return hp;
	}

	[Fact]
	public void TheFirstTouchOfEachStickEndsItsHintForGoodGuideShowsOnATapAndHintsBlink()
	{
		var hp = Town();
		var move = Stick<Joystick>("move", 0.1f, 1); var jump = Stick<Joysticks>("jump", 0.9f, 3);
		// After 1.2 s the first picture has slid in, and the jump picture (index 2) must not show
		// before the move stick is used.
		Host.Run(1.2f);
		Assert.True(hp.pic[0].active && !hp.pic[2].active);
		Touch(move);
		Assert.Equal(1, PlayerPrefs.GetInt("help1"));
		// The 1.5 s wait lets the move picture leave and the jump picture arrive.
		Host.Run(1.5f);
		Assert.True(!hp.pic[0].active && hp.pic[2].active);
		Touch(jump);
		Assert.Equal(1, PlayerPrefs.GetInt("help3"));
		Host.Run(3f);
		Assert.DoesNotContain(hp.pic, p => p.active);

		// PlayerPrefs still hold help1 and help3 = 1 from above, so a fresh town with fresh sticks
		// must show no picture at all.
		hp = Town(); Stick<Joystick>("move", 0.1f, 1); Stick<Joysticks>("jump", 0.9f, 3);
		Host.Run(3f);
		Assert.DoesNotContain(hp.pic, p => p.active);

		var title = Make("title"); var guide = Make("guide").AddComponent<guide>(); guide.title = title;
		var blink = Child("blink", Make("hint")); blink.AddComponent<MeshRenderer>(); var gui = blink.AddComponent<HelpScreenGUI>();
		Host.Frame();
		Assert.False(title.active);
		// The tap is delivered straight as the OnMouseDown message, with no pointer or collider
		// involved.
		guide.gameObject.SendMessage("OnMouseDown");
		// At 2.9 s the title must still be up, and at 3.1 s it must be gone, which brackets the 3
		// s display.
		Host.Run(2.9f);
		Assert.True(title.active);
		Host.Run(0.2f);
		Assert.False(title.active);
		// Sixty frames of the blink's _TintColor alpha are sampled, so the check below sees both
		// ends of the fade.
		var alpha = Enumerable.Range(0, 60).Select(i => { Host.Frame(); return blink.renderer.material.GetColor("_TintColor").a; }).ToArray();
		// A peak above 1 and a low of at most 0.1 show the alpha really rises and falls, and does
		// not just sit at one value.
		Assert.True(alpha.Max() > 1 && alpha.Min() <= 0.1f);
		NoErrors();
	}

	// The selected hero (SelectP 1) with the HUD, the level's status, the bag and the item maker that its scripts look
	// up; the bag loads "PI<i>" and item 989133's icon (EZiconyShuiJing[9]) carries zhayao.
	static PrivateStatus Hero(params int[] bag)
	{
		PlayerPrefs.SetInt("SelectP", 1);
		// Each argument becomes one bag slot: Hero(989133, 989133) writes PI0 and PI1 = 989133,
		// and Hero() writes none and leaves the keys as they are.
		for (int i = 0; i < bag.Length; i++) PlayerPrefs.SetInt("PI" + i, bag[i]);
		var ui = Off("hud"); var bit = Make("bit"); new GameObject("GUICamera", typeof(Camera));
		var text = ui.AddComponent<SpriteText>(); var bar = ui.AddComponent<UIProgressBar>();
		var ha = ui.AddComponent<HeroAvatar>();
		// A single placeholder object fills every avatar field, so HeroAvatar finds no null
		// references when it starts.
		ha.man = ha.wom = ha.PetKuang = bit; ha.Panel = bit.transform; ha.PetTouxiang = new GameObject[0];
		ha.UIPM = Add<UIPanelManager>("hudpanels"); ha.Leveltext = ha.shuxingText = ha.hptext = ha.Soultext = text; ha.jingyan = ha.xuetiao = ha.nuqi = bar;
		ha.Starpre = new[] { bit }; ha.StarObj = new GameObject[5]; ha.star = Enumerable.Repeat(bit, 5).ToArray();
		ui.AddComponent<LevelStatus>(); var m = ui.AddComponent<Inventorymaker>(); m.loot = new InventoryItem();
		var icon = Off("bomb icon"); icon.AddComponent<UIButton>(); icon.AddComponent<zhayao>();
		var f = icon.AddComponent<iconfollow>(); f.iconGUI = new GUITexture[5]; f.iconbag = f.iconcang = new GUITexture[9];
		// All ten entries are the same prefab, so index 9, the one the bomb item uses, carries the
		// zhayao icon.
		m.EZiconyShuiJing = Enumerable.Repeat(Host.Prefab(icon), 10).ToArray();
		var inv = ui.AddComponent<SelectInventory>(); inv.liang = inv.liangred = bit.transform; inv.trans = inv;
		inv.inventoryLength = 9; inv.Invpre = new GameObject[9]; inv.Equpre = new GameObject[4];
		inv.InviconPos = Enumerable.Repeat(Make("slots").transform, 9).ToArray(); inv.iconbag = inv.iconcang = new GUITexture[9]; inv.iconhand = new GUITexture[4];
		ui.AddComponent<EffectFontpool>().EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS()).ToArray();
		var loader = ui.AddComponent<UIControlLoader>(); loader.tou = new GameObject[1]; loader.XPobj = new GameObject[1];
		var ps = StatusHero();
		// The HUD is switched on before the hero, so the hero's scripts can already reach its
		// components.
		ui.active = true; ps.gameObject.active = true;
		return ps;
	}

	static EffectGamepool Effects()
	{
		var g = Off("effects"); var fx = g.AddComponent<EffectGamepool>();
		// There are 38 empty effect slots; only slot 27 gets a prefab, the smoke that the barrel
		// test later finds as "smoke(Clone)".
		fx.EffectP = Enumerable.Range(0, 38).Select(i => new EffectSS()).ToArray();
		var smoke = Off("smoke"); fx.EffectP[27] = new EffectSS { effectprefab = Host.Prefab(smoke), cache = 1, dtime = 2 };
		g.active = true;
		return fx;
	}

	// ---- job 3: in scene 9 a rock (shitou 1) behind its blocker; ShiKuai's trigger beside it
	// brings in ZhaYaoControl's prompt, whose bomb icon calls UseZY.
	class Quarry { public ZhaYaoControl zyc; public UIButton use; public GameObject rock, blocker; public ShiKuai near; public JushiDes des; }

	static Quarry Rocks()
	{
		var q = new Quarry();
		Effects();
		var c = Off("ZhaYao"); q.zyc = c.AddComponent<ZhaYaoControl>();
		// Icon 0 is the bomb, shown when the bag holds one, and icon 1 the "none" picture, shown
		// when it holds none.
		q.zyc.ZhaYaoUI = Make("prompt"); q.zyc.ZhaYaoicon = new[] { Child("bomb", q.zyc.ZhaYaoUI), Child("none", q.zyc.ZhaYaoUI) };
		// The bomb button calls ZhaYaoControl.UseZY by name when clicked.
		q.use = q.zyc.ZhaYaoicon[0].AddComponent<UIButton>(); q.use.scriptWithMethodToInvoke = q.zyc; q.use.methodToInvoke = "UseZY";
		q.zyc.ZhaYaonum = Child("num", q.zyc.ZhaYaoUI).AddComponent<SpriteText>(); q.zyc.ZhaYaotishi = Add<SpriteText>("tishi");
		q.zyc.tex = Make("tex"); q.zyc.UIPM = Make("tishipanels").AddComponent<UIPanelManager>(); Child("tishipanel", q.zyc.UIPM.gameObject);
		c.active = true;
		q.rock = Off("rock"); q.rock.AddComponent<BoxCollider>(); q.rock.AddComponent<Animation>();
		Child("Particle", q.rock).AddComponent<ParticleEmitter>();
		// shitouID 1 is the rock whose state the test reads back as PlayerPrefs "shitou1".
		var b = q.rock.AddComponent<BombtongShikuai>(); b.shitouID = 1; b.pengzhuang = q.blocker = Make("blocker");
		q.rock.active = true;
		// The trigger beside the rock points at the rock's BombtongShikuai through par.
		var near = Off("near"); near.AddComponent<BoxCollider>(); q.near = near.AddComponent<ShiKuai>(); q.near.par = b; near.active = true;
		// The rock is placed at index 1 of JushiDes.shitou, which matches its shitouID of 1.
		q.des = Off("rocks").AddComponent<JushiDes>(); q.des.shitou = new[] { Make("r0"), q.rock, Make("r2") }; q.des.gameObject.active = true;
		return q;
	}

	[Fact]
	public void BesideARockTheBombInTheBagBlowsItForGoodAndWithoutOneThePromptSaysSo()
	{
		Host.Scene(9, "mine", () => { }); Host.LoadLevel(9);
		// Two bombs go into PI0 and PI1, so the prompt's count reads "2".
		var ps = Hero(989133, 989133);
		var q = Rocks();
		Host.Run(1f);
		Assert.False(q.zyc.ZhaYaoUI.active);
		Host.TriggerEnter(q.near.gameObject, ps.collider);
		Assert.True(q.zyc.ZhaYaoUI.active && q.zyc.ZhaYaoicon[0].active && !q.zyc.ZhaYaoicon[1].active);
		Assert.Equal("2", q.zyc.ZhaYaonum.Text);
		Assert.Equal("点击炸药图标以安装炸药", q.zyc.ZhaYaotishi.Text);
		// One click uses one bomb: PI0 is emptied to 0 and PI1 keeps its bomb.
		q.use.Click(); Host.Frame();
		Assert.False(q.zyc.ZhaYaoUI.active);
		Assert.Equal(0, PlayerPrefs.GetInt("PI0"));
		Assert.Equal(989133, PlayerPrefs.GetInt("PI1"));
		Assert.True(q.rock.GetComponentInChildren<ParticleEmitter>().emit);
		// After 3.1 s the blocker is destroyed, and a destroyed Unity object compares as false;
		// the rock plays "Take 001" and shitou1 is saved as 1.
		Host.Run(3.1f);
		Assert.False(q.blocker);
		Assert.True(q.rock.animation.IsPlaying("Take 001"));
		Assert.Equal(1, PlayerPrefs.GetInt("shitou1"));
		Host.Run(5f);
		Assert.False(q.rock);

		// Reloading the level keeps PlayerPrefs, so shitou1 = 1 stays and PI0 is already 0.
		Host.LoadLevel(9);
		// With PI1 cleared as well, the bag holds no bomb and the prompt switches to the "none"
		// icon and the other message.
		PlayerPrefs.SetInt("PI1", 0);
		ps = Hero(); q = Rocks();
		Host.Frame();
		// The saved shitou1 makes the rock start switched off on the second visit.
		Assert.False(q.rock.active);
		Host.TriggerEnter(q.near.gameObject, ps.collider);
		Assert.Equal("0", q.zyc.ZhaYaonum.Text);
		Assert.Equal("你需要找到商人购买强力炸弹来炸开岩石", q.zyc.ZhaYaotishi.Text);
		Assert.True(!q.zyc.ZhaYaoicon[0].active && q.zyc.ZhaYaoicon[1].active);
		NoErrors();
	}

	// ---- job 4: a barrel ten units before the camera, whose OnTouchDown relays a tap on it.
	[Fact]
	public void ATappedBarrelBurstsAndIsRemoved()
	{
		Effects();
		// The camera stays at the origin facing +z, so the barrel at z = 10 lies in front of it,
		// and OnTouchDown relays touches from this camera.
		var cam = Make("camera", typeof(Camera)); cam.AddComponent<OnTouchDown>();
		var barrel = Off("barrel"); barrel.transform.position = new Vector3(0, 0, 10);
		barrel.AddComponent<BoxCollider>(); barrel.AddComponent<Animation>();
		var fire = Child("Particle", barrel).AddComponent<ParticleEmitter>(); barrel.AddComponent<Bombtong>();
		barrel.active = true;
		Host.Frame();
		// The barrel's own screen point is used as the touch position, so the touch falls on its
		// collider.
		Host.SetTouches(Host.Touch(cam.camera.WorldToScreenPoint(barrel.transform.position), TouchPhase.Began)); Host.Frame();
		Host.SetTouches();
		Assert.True(fire.emit);
		Host.Run(3.1f);
		Assert.False(fire.emit);
		Assert.True(barrel.animation.IsPlaying("idle"));
		// The smoke from effect slot 27 appears where the barrel stood.
		Assert.Equal(barrel.transform.position, GameObject.Find("smoke(Clone)").transform.position);
		Host.Run(5f);
		Assert.False(barrel);
		NoErrors();
	}

	// ---- job 2: the tutorial's hints (helpscreencontrol) for the main quest's step helpId.
	static helpscreencontrol Hints(int helpId)
	{
		// There are four hint icons, indexed 0 to 3, for the hint numbers the tutorial objects
		// carry.
		var g = Off("help"); var h = g.AddComponent<helpscreencontrol>(); h.HelpID = helpId; h.helpicon = Many("hint", 4);
		// The panel manager gets two children, h0 and h1, which level 29 checks in turn.
		h.UIPM = Make("helppanels").AddComponent<UIPanelManager>(); Child("h0", h.UIPM.gameObject); Child("h1", h.UIPM.gameObject);
		g.active = true;
		return h;
	}
	/// <summary>
	/// Gives the index of the only active icon, and -1 when none or more than one is active; for
	/// example, only icon 2 lit gives 2, and icons 1 and 2 lit give -1.
	/// </summary>
	static int Shown(helpscreencontrol h) { return h.helpicon.Count(i => i.active) == 1 ? System.Array.FindIndex(h.helpicon, i => i.active) : -1; }

	// Level 28 at step 901001: the start hint, then the move stick's (helpJoyObj), the dodge
	// button's once rage covers it (dunshow), the tutorial task's hand-in (Taskwork.isHelpTask).
	[Fact]
	public void LevelTwentyEightShowsEachHintInItsTurnAndTheTutorialTaskPays()
	{
		Host.Scene(28, "tutorial", () => { }); Host.LoadLevel(28);
		// The main quest is placed at the tutorial step, and "1jiandun1" is set to 1 before the
		// dodge button is built.
		PlayerPrefs.SetInt("MainTask1", 901001); PlayerPrefs.SetInt("1jiandun1", 1);
		var hsc = Hints(901001); var ps = Hero();
		// The helper's num of 1 is the hint index that should appear after the first touch of this
		// stick.
		var move = Stick<Joystick>("move", 0.1f, 0); var hj = move.AddComponent<helpJoyObj>(); hj.num = 1; hj.JoyBool = true;
		var dodge = Off("dodge"); dodge.AddComponent<GUITexture>(); dodge.AddComponent<Joysticks>(); dodge.AddComponent<moveshow>();
		var d = dodge.AddComponent<dunshow>(); d.num = 2; d.JoyBool = true; d.PS = ps; d.quan = Add<GUITexture>("ring"); d.icon = new Texture2D[4];
		System.Func<SkillClass[]> skills = () => Enumerable.Range(0, 4).Select(i => new SkillClass()).ToArray();
		d.skilljiandun = skills(); d.skillshuangjian = skills(); d.skilldajian = skills(); d.skilljuchui = skills(); d.skillbeidong = skills();
		d.jiandunLevel = new int[4]; d.shuangjianLevel = new int[4]; d.dajianLevel = new int[4]; d.juchuiLevel = new int[4]; d.beidongLevel = new int[4];
		dodge.active = true;
		var npc = Off("guide npc"); npc.AddComponent<Animation>(); var n = npc.AddComponent<NPCui2>(); n.PanaelName1 = n.PanaelName2 = "UIPanelManagerTask";
		var task = Make("UIPanelManagerTask").AddComponent<UIPanelManager>(); npc.active = true;
		var tw = Make("ui").AddComponent<Taskwork>(); tw.UIhelp = n; tw.UIPtask = task; tw.num = 3; tw.JoyBool = true;
		// 3.2 s is left for the opening hint, index 0, to come up.
		Host.Run(3.2f);
		Assert.Equal(0, Shown(hsc));
		Touch(move); Host.Run(1f);
		Assert.Equal(1, Shown(hsc));
		// Twenty points of rage enable the dodge button's texture, and its dunshow, num 2, brings
		// up hint 2.
		ps.AddFury(20); Host.Run(1.6f);
		Assert.True(dodge.guiTexture.enabled);
		Assert.Equal(2, Shown(hsc));
		// The hand-in button calls Taskwork.isHelpTask, and tw.num of 3 brings up hint 3 and pays
		// 50 money and 50 experience.
		var b = Add<UIButton>("lingqu"); b.scriptWithMethodToInvoke = tw; b.methodToInvoke = "isHelpTask"; b.Click(); Host.Run(1.6f);
		Assert.Equal(3, Shown(hsc));
		Assert.Equal(50, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(50, ps.GetComponent<ThirdPersonStatus>().Experience);
		NoErrors();
	}

	// The tutorial boss a hundred units off, whose death leaves the body with destroybossbodyHelp.
	static EnemyDamage Boss(int hint)
	{
		// The health-bar pool gets three empty slots and its own classHP.
		var bars = Off("bars"); var xp = bars.AddComponent<EffectXuetiaopool>(); xp.hpObj = new classHP();
		xp.EffectP = Enumerable.Range(0, 3).Select(i => new EffectSSSs()).ToArray(); bars.active = true;
		var pk = Off("pickups"); var pool = pk.AddComponent<PickupGamepool>(); pool.PickupP = Enumerable.Range(0, 30).Select(i => new PickupSS()).ToArray();
		// Pickup slot 0 holds the bonus prefab, which the boss test later finds as "bonus(Clone)".
		pool.PickupP[0] = new PickupSS { pickupprefab = Host.Prefab(Off("bonus")), cache = 2 }; pk.active = true;
		// The body's destroybossbodyHelp takes the hint number: Boss(1) gives hint 1 when the body
		// appears.
		var body = Off("body"); body.AddComponent<BoxCollider>(); var db = body.AddComponent<destroybossbodyHelp>(); db.num = hint; db.JoyBool = true;
		var boss = Off("boss"); boss.transform.position = new Vector3(0, 0, 100);
		boss.AddComponent<CharacterController>(); boss.AddComponent<NetworkView>(); boss.AddComponent<Animation>();
		// The dead model is a prefab of the body, so the body left on death carries
		// destroybossbodyHelp.
		var em = boss.AddComponent<EnemyDamage>(); em.enemyType = EnemyType.Boss; em.hpObj = new classHP(); em.deadModelPrefab = Host.Prefab(body).transform;
		// HelpBossDamage is linked to both the EnemyDamage and the EnemyBoss on the same object.
		var hb = boss.AddComponent<HelpBossDamage>(); hb.EM = em; hb.ED = boss.AddComponent<EnemyBoss>();
		boss.active = true;
		return em;
	}

	// Level 29 at step 902002: the tutorial boss hits for 15 and has 600 HP; its death moves the
	// quest to 903001, slows time to 0.3 for its hint (helpboss) and drops the one-time bonus; at
	// 903001 a hint icon's tap (HelpScreenGUITexture) and opening the bag (helpmove) show theirs.
	[Fact]
	public void LevelTwentyNinesBossHitsSofterAndItsDeathSlowsTimeForItsHintAndMovesTheQuestOn()
	{
		Host.Scene(29, "church", () => { }); Host.LoadLevel(29);
		PlayerPrefs.SetInt("MainTask1", 902002);
		var hsc = Hints(902002); var ps = Hero(); Effects(); var em = Boss(1);
		// The 40-pixel tip sits at the screen centre, where the later mouse click lands.
		var tip = Off("tip"); tip.transform.position = new Vector3(0.5f, 0.5f, 0); tip.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
		var t = tip.AddComponent<HelpScreenGUITexture>(); t.num = 2; t.JoyBool = true; tip.active = true;
		Host.Run(0.5f);
		Assert.Equal(15, em.GetComponent<EnemyBoss>().damage);
		Assert.Equal(600, em.hitPoints);
		// The message carries the player's ID, 1000 damage and 7; 1000 is more than the boss's 600
		// HP, so this one hit kills it.
		em.SendMessage("ApplyDamage", new[] { ps.playerID, 1000, 7 });
		// By 2.2 s the body's hint, index 1, is up, the quest is at 903001 and time runs at 0.3.
		Host.Run(2.2f);
		Assert.Equal(903001, PlayerPrefs.GetInt("MainTask1"));
		Assert.Equal(1, Shown(hsc));
		Assert.Equal(0.3f, Time.timeScale);
		// 3.4 s later time is back to full speed.
		Host.Run(3.4f);
		Assert.Equal(1f, Time.timeScale);
		// After 5.2 s more, helpxueshi is 1, the bonus has dropped and no hint is left showing.
		Host.Run(5.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("helpxueshi"));
		Assert.Contains(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "bonus(Clone)");
		Assert.Equal(-1, Shown(hsc));

		// The mouse goes down at the screen centre for one frame and then comes up, which is a
		// click on the tip; its num of 2 brings up hint 2.
		Host.SetMouse(new Vector2(Screen.width / 2, Screen.height / 2)); Host.SetMouseButton(0, true); Host.Frame();
		Host.SetMouseButton(0, false); Host.Run(1.6f);
		Assert.Equal(2, Shown(hsc));
		var loader = Object.FindObjectOfType(typeof(UIControlLoader)) as UIControlLoader;
		// The loader is the one Hero built, given num 3 and a bag panel, so OpenBag brings up hint
		// 3.
		loader.num = 3; loader.JoyBool = true; loader.UIPMbag = Add<UIPanelManager>("bag"); loader.bagclose = Make("close");
		var b = Add<UIButton>("bag button"); b.scriptWithMethodToInvoke = loader; b.methodToInvoke = "OpenBag"; b.Click(); Host.Run(1.6f);
		Assert.Equal(3, Shown(hsc));
		// Right after hint 3, panel h0 is active, and 1.2 s later h1 is.
		Assert.True(hsc.UIPM.transform.GetChild(0).gameObject.active);
		Host.Run(1.2f);
		Assert.True(hsc.UIPM.transform.GetChild(1).gameObject.active);
		NoErrors();
	}
}

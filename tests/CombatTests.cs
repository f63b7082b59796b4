// Melee combat (issue 7): each weapon's attacks, the skill buttons, enemy damage, experience and
// level-up, and combos, each run from its start.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// What an enemy is sent, as the attack scripts send it; with `face` set it keeps in front of that
// hero, as an enemy in melee does (the stand-in's hero walks through bodies).
public class Struck : MonoBehaviour
{
	public List<int[]> hits = new List<int[]>();
	public List<string> sent = new List<string>();
	public Transform face;
	public void Update() { if (face) transform.position = face.position + face.forward * 1.5f; }
	public void ApplyDamage(int[] info) { hits.Add(info); }
	public void jitui() { sent.Add("jitui"); }
	public void jifei(bool dd) { sent.Add("jifei " + dd); }
	public void setyun() { sent.Add("setyun"); }
	public void slow(int i) { sent.Add("slow " + i); }
}

public class CombatTests : GameTest
{
	PrivateStatus ps; ThirdPersonStatus ts; HeroAvatar ha; ComboPoints combo; UIControlLoader ui;
	GameObject hero, fontPrefab;
	EffectFontpool fonts;

	public CombatTests()
	{
		ThirdPersonController.isControllable = true; ThirdPersonController.yun = ThirdPersonController.yun2 = false;
		changecolor.nq = false; moveshow.show = false; Jiahaokuang.jiahaoshan = false;
		PlayerPrefs.SetInt("SelectP", 1);
		LevelStatus.leve = 5;
	}

	static GameObject Off(string name, params Type[] types)
	{
		var g = new GameObject(name); g.active = false;
		foreach (var t in types) g.AddComponent(t);
		return g;
	}
	static T[] Many<T>(int n, Func<int, T> f) { return Enumerable.Range(0, n).Select(f).ToArray(); }
	static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }

	// A button of the HUD: the GUITexture at inset r, its stick, and the show script `show`.
	static GameObject Button(string name, Rect r, Type show)
	{
		var g = Off(name, typeof(GUITexture), typeof(Joysticks), typeof(moveshow));
		g.GetComponent<GUITexture>().pixelInset = r;
		var quan = new GameObject(name + " quan").AddComponent<GUITexture>();
		g.GetComponent<moveshow>().quan = quan;
		if (show != null)
		{
			var s = g.AddComponent(show);
			foreach (var f in show.GetFields().Where(f => f.FieldType == typeof(SkillClass[])))
				f.SetValue(s, Many(4, i => new SkillClass()));
			foreach (var f in show.GetFields().Where(f => f.FieldType == typeof(int[]) && f.Name.EndsWith("Level")))
				f.SetValue(s, new int[4]);
			show.GetField("icon").SetValue(s, Many(5, i => new Texture2D(8, 8)));
			show.GetField("quan").SetValue(s, quan);
		}
		return Host.Prefab(g);
	}

	// The level: cameras, the effect, text and bar pools, the HUD (avatar, combo board, UI loader),
	// the bag on "MoveControl" with the item maker, and hero 1 wearing what the save holds.
	void Level()
	{
		new GameObject("Main Camera", typeof(Camera), typeof(SpringFollowCamera2)).tag = "MainCamera";
		new GameObject("GUICamera", typeof(Camera));

		var fx = Host.Prefab(Off("fx"));
		var g = Off("effects", typeof(EffectGamepool));
		g.GetComponent<EffectGamepool>().EffectP = Many(50, i => new EffectSS { effectprefab = fx, cache = 1, dtime = 1 });
		g.active = true;

		var text = Off("text", typeof(SpriteText), typeof(UIPanelManager), typeof(EZtiao1), typeof(EZScore));
		var tiao = text.GetComponent<EZtiao1>();
		tiao.s = text.GetComponent<SpriteText>(); tiao.UIPM = text.GetComponent<UIPanelManager>();
		text.GetComponent<EZScore>().EZt = tiao;
		fontPrefab = Host.Prefab(text);
		g = Off("texts", typeof(EffectFontpool));
		fonts = g.GetComponent<EffectFontpool>();
		fonts.EffectP = Many(6, i => new EffectSSS { effectprefab = fontPrefab, cache = 2, dtime = 2 });
		g.active = true;

		var bar = Off("bar", typeof(UIProgressBar), typeof(SpriteText), typeof(EZxuetiao));
		var ez = bar.GetComponent<EZxuetiao>(); ez.sUI = bar.GetComponent<UIProgressBar>(); ez.LvText = bar.GetComponent<SpriteText>();
		Host.Prefab(bar);
		g = Off("bars", typeof(EffectXuetiaopool));
		var bars = g.GetComponent<EffectXuetiaopool>();
		bars.hpObj = new classHP();
		bars.EffectP = Many(3, i => new EffectSSSs { effectprefab = bar, cache = 2, dtime = 600 });
		g.active = true;

		g = Off("hud");
		var stars = new GameObject("stars"); var bit = new GameObject("bit");
		var label = g.AddComponent<SpriteText>(); var pb = g.AddComponent<UIProgressBar>();
		ha = g.AddComponent<HeroAvatar>();
		ha.man = ha.wom = ha.PetKuang = bit; ha.Panel = bit.transform; ha.PetTouxiang = new GameObject[0];
		ha.UIPM = new GameObject("hudpanels").AddComponent<UIPanelManager>();
		ha.Leveltext = ha.shuxingText = ha.hptext = ha.Soultext = label;
		ha.xuetiao = ha.nuqi = pb; ha.jingyan = new GameObject("exp").AddComponent<UIProgressBar>();
		ha.Starpre = new[] { new GameObject("star") }; ha.StarObj = new GameObject[5]; ha.star = Many(5, i => stars);
		combo = g.AddComponent<ComboPoints>();
		combo.numObj = new GameObject("num"); combo.numText = combo.numObj.AddComponent<SpriteText>();
		combo.PointText = new GameObject("points").AddComponent<SpriteText>();
		combo.PanelGet = new GameObject("get").AddComponent<UIPanelManager>();
		combo.PanelMove = new GameObject("move").AddComponent<UIPanelManager>();
		combo.fennum = new GameObject("fennum").transform;
		ui = g.AddComponent<UIControlLoader>(); ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
		ui.jiadiantishi = new GameObject("jiadian");
		g.active = true;

		g = Off("maker", typeof(Inventorymaker), typeof(LootTable));
		var maker = g.GetComponent<Inventorymaker>();
		maker.loot = new InventoryItem();
		var icon = Host.Prefab(Off("icon", typeof(UIButton), typeof(iconfollow)));
		var f = icon.GetComponent<iconfollow>(); f.iconGUI = new GUITexture[5]; f.iconbag = new GUITexture[9]; f.iconcang = new GUITexture[9];
		maker.EZiconjiandun = maker.EZicondoubsword = maker.EZiconLongsword = maker.EZiconhammer =
			maker.EZiconhelmet = maker.EZiconshoudle = maker.EZiconwrist = new[] { icon, icon };
		var mesh = Many(14, i => new Mesh());
		maker.shortswordModleMeshs = maker.dunModleMeshs = maker.LongswordModleMeshs = maker.hammerModleMeshs =
			maker.helmetModleMeshs = maker.shoudleModleMeshsL = maker.shoudleModleMeshsR =
			maker.wristModleMeshsL = maker.wristModleMeshsR = mesh;
		maker.Materials1 = maker.Materials2 = Many(3, i => new Material());
		maker.midlName = new[] { "铁", "钢", "银", "金" }; maker.backName = new[] { "", "锋利的", "精良的", "传说的" };
		maker.Effectshammer = maker.EffectsLongsword = maker.EffectsLongaxe = maker.Effectsshortsword =
			maker.Effectsshortaxe = maker.Effectsdun = maker.Effectsshoudle = new GameObject[4];
		g.active = true;

		g = Off("MoveControl", typeof(SelectInventory));
		var bag = g.GetComponent<SelectInventory>();
		bag.trans = bag; bag.liang = bag.liangred = bit.transform;
		bag.Invpre = new GameObject[0]; bag.Equpre = new GameObject[4];
		bag.EquiconPos = Many(4, i => new GameObject("gear" + i).transform);
		bag.iconhand = Many(4, i => new GameObject("hand" + i).AddComponent<GUITexture>());
		bag.iconbag = new GUITexture[9]; bag.TaskObjID = new int[0];
		g.active = true;

		var hits = Host.Prefab(Off("hits", typeof(hitsss)));

		hero = Off("hero", typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(AudioSource));
		hero.tag = "Player";
		ps = hero.AddComponent<PrivateStatus>(); ps.SelectID = ps.playerID = 1;
		hero.AddComponent<ThirdPersonController>();
		hero.AddComponent<tuifan1>();
		var snd = hero.AddComponent<playersound>();
		snd.walkSounds = new AudioClip[0]; snd.attacksounds = new[] { new AudioClip() }; snd.punchSounds = Many(5, i => new AudioClip());
		hero.AddComponent<ThirdPersonPlayerAnimation>();
		ts = hero.AddComponent<ThirdPersonStatus>(); ts.hitsssobject = hits;
		hero.AddComponent<Attack_Box>(); hero.AddComponent<Attack_Jiandun>(); hero.AddComponent<Attack_Shuangdao>();
		hero.AddComponent<Attack_Dajian>(); hero.AddComponent<Attack_Hammer>();
		var w = hero.AddComponent<WeaponSelectNet>();
		w.LeftWeapon = w.RightWeapon = w.BackWeapon = w.Backdao = w.Backdun = w.LeftJianjia = w.RightJianjia =
			w.LeftWrist = w.RightWrist = w.Head = new GameObject("mount").transform;
		w.Hair = new GameObject("hair");
		w.leftTrail = new GameObject("lt", typeof(TrailRenderer)); w.rightTrail = new GameObject("rt", typeof(TrailRenderer));
		var joy = hero.AddComponent<alljoy>();
		var move = Off("move", typeof(GUITexture), typeof(Joystick), typeof(moveshow));
		move.GetComponent<GUITexture>().pixelInset = new Rect(10, 10, 80, 80);
		joy.moveJoy = Host.Prefab(move);
		joy.jumpjoy = Button("jump", new Rect(300, 10, 40, 40), null);
		joy.attackjoy = Button("attack", new Rect(400, 10, 60, 60), typeof(attackshow));
		joy.skill1joy = Button("skill1", new Rect(0, 0, 10, 10), typeof(dunshow));
		joy.skill2joy = Button("skill2", new Rect(0, 0, 10, 10), typeof(chongshow));
		joy.skill3joy = Button("skill3", new Rect(0, 0, 10, 10), typeof(zhuanshow));
		hero.active = true;
		Host.Run(1.5f);
	}

	static GUITexture Stick(string name) { return GameObject.Find(name).GetComponent<GUITexture>(); }

	// A finger on the button for `seconds`, then lifted.
	static void Press(string name, float seconds = 0.1f)
	{
		var at = Stick(name).GetScreenRect().center;
		Host.SetTouches(Host.Touch(at, TouchPhase.Began)); Host.Frame();
		Host.SetTouches(Host.Touch(at, TouchPhase.Stationary)); Host.Run(seconds);
		Host.SetTouches(Host.Touch(at, TouchPhase.Ended)); Host.Frame();
		Host.SetTouches();
	}

	static Struck Enemy(Vector3 at)
	{
		var g = new GameObject("enemy"); g.tag = "Enemy"; g.transform.position = at;
		return g.AddComponent<Struck>();
	}

	// ---- job 1: the attack button strikes with the equipped weapon's script; the skill level
	// ("<id><weapon>0") scales the damage of every enemy in reach.
	[Theory]
	[InlineData(0, "jiandun", typeof(Attack_Box), 0.5f, 4)]
	[InlineData(111234, "jiandun", typeof(Attack_Jiandun), 1f, 6)]
	[InlineData(121234, "shuangjian", typeof(Attack_Shuangdao), 1f, 4)]
	[InlineData(131234, "dajian", typeof(Attack_Dajian), 1.2f, 7)]
	[InlineData(141234, "juchui", typeof(Attack_Hammer), 1.2f, 7)]
	public void EachWeaponStrikesTheEnemiesInReach(int item, string skill, Type attack, float f, int stun)
	{
		PlayerPrefs.SetInt("PE21", item);
		PlayerPrefs.SetInt("1" + skill + "0", 5);
		PlayerPrefs.SetInt("1Chada", 100);
		Level();
		var near = Enemy(new Vector3(0, 0, 2)); var far = Enemy(new Vector3(9, 0, 0));
		foreach (var a in new[] { typeof(Attack_Box), typeof(Attack_Jiandun), typeof(Attack_Shuangdao), typeof(Attack_Dajian), typeof(Attack_Hammer) })
			Assert.Equal(a == attack, ((Behaviour)hero.GetComponent(a)).enabled);
		Press("Joystick Attack");
		Host.Run(1f);
		NoErrors();
		var hit = Assert.Single(near.hits);
		Assert.Equal(1, hit[0]);
		Assert.InRange(hit[1], (int)(f * ps.Alldamage * 1.5f), (int)(f * (ps.Alldamage + 19) * 1.5f));
		Assert.Equal(stun, hit[2]);
		Assert.Empty(far.hits);
	}

	// ---- job 2: with sword and shield and its three skills learned, the skill buttons show once
	// the rage covers their cost; each press spends it and does the skill.
	[Fact]
	public void SkillButtonsShowWithRageAndDoTheSkills()
	{
		PlayerPrefs.SetInt("PE21", 111234);
		for (int k = 1; k < 4; k++) PlayerPrefs.SetInt("1jiandun" + k, 1);
		Level();
		var near = Enemy(Vector3.zero); near.face = hero.transform;
		string[] buttons = { "Joystick Skill1", "Joystick Skill2", "Joystick Skill3" };
		Assert.All(buttons, b => Assert.False(Stick(b).enabled));
		hero.SendMessage("AddFury", 100);
		Host.Frame();
		Assert.All(buttons, b => Assert.True(Stick(b).enabled));
		// the charge: 20 rage, 10 back for each enemy stunned
		Press("Joystick Skill1"); Host.Run(2f);
		Assert.Equal(new[] { "setyun" }, near.sent);
		Assert.Equal(90, ps.nuqi);
		// the double thrust: 20 rage, 4 back for the knock-back, then the launch
		Press("Joystick Skill2"); Host.Run(2f);
		Assert.Equal(new[] { "setyun", "jitui", "jifei False" }, near.sent);
		Assert.Equal(74, ps.nuqi);
		// the shield held (20 rage) and let go: the bash launches and slows
		Press("Joystick Skill3", 0.5f); Host.Run(2f);
		Assert.Equal(new[] { "setyun", "jitui", "jifei False", "jifei True", "slow 50" }, near.sent);
		Assert.Equal(54, ps.nuqi);
		Assert.Equal(4, near.hits.Count);
		NoErrors();
	}
}

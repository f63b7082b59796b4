// Melee combat (issue 7): each weapon's attacks, the skill buttons, enemy damage, experience and
// level-up, and combos, each run from its start.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// What an enemy is sent, as the attack scripts send it; with `face` set it keeps `ahead` in front
// of that hero, as an enemy in melee does (the stand-in's hero walks through bodies).
public class Struck : MonoBehaviour
{
	public List<int[]> hits = new List<int[]>();
	public List<string> sent = new List<string>();
	public Transform face;
	public float ahead = 1.5f;
	public void Update() { if (face) transform.position = face.position + face.forward * ahead; }
	public void ApplyDamage(int[] info) { hits.Add(info); }
	public void jitui() { sent.Add("jitui"); }
	public void jifei(bool dd) { sent.Add("jifei " + dd); }
	public void setyun() { sent.Add("setyun"); }
	public void slow(int i) { sent.Add("slow " + i); }
}

public class CombatTests : GameTest
{
	PrivateStatus ps; ThirdPersonStatus ts; HeroAvatar ha; ComboPoints combo; UIControlLoader ui;
	GameObject hero; EffectFontpool fonts;

	public CombatTests()
	{
		ThirdPersonController.isControllable = true; ThirdPersonController.yun = ThirdPersonController.yun2 = false;
		changecolor.nq = false; moveshow.show = false; Jiahaokuang.jiahaoshan = false;
		PlayerPrefs.SetInt("SelectP", 1);
		LevelStatus.leve = 5;
	}


	// The level: cameras, the effect, text and bar pools, the HUD (avatar, combo board, UI loader),
	// the bag on "MoveControl" with the item maker, and hero 1 wearing what the save holds.
	void Level()
	{
		new GameObject("Main Camera", typeof(Camera), typeof(SpringFollowCamera2)).tag = "MainCamera";
		new GameObject("GUICamera", typeof(Camera));

		fonts = Pools();
		var g = Hud();
		ha = g.GetComponent<HeroAvatar>(); combo = g.GetComponent<ComboPoints>(); ui = g.GetComponent<UIControlLoader>();
		var bit = ha.man;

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

	// A minion of the level (LevelStatus.leve 1: level 1, 50 hp, 12 xp) facing the hero from `at`,
	// its AI off; its body drops the level's pickups.
	EnemyDamage Minion(Vector3 at, int defense)
	{
		var body = Off("body", typeof(BoxCollider), typeof(destroybody));
		var g = Off("pickups", typeof(PickupGamepool));
		g.GetComponent<PickupGamepool>().PickupP = Many(21, i => new PickupSS { pickupprefab = Host.Prefab(Off("pickup" + i)), cache = 1 });
		g.active = true;
		var e = Off("minion", typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(AudioSource),
			typeof(EnemyDamage), typeof(EnemyXiaobing), typeof(jituishot), typeof(jifeilong));
		e.tag = "Enemy"; e.transform.position = at; e.transform.rotation = Quaternion.Euler(0, 180, 0);
		e.GetComponent<EnemyXiaobing>().enabled = false;
		var d = e.GetComponent<EnemyDamage>();
		d.hpObj = new classHP(); d.defense = defense; d.deadModelPrefab = Host.Prefab(body).transform;
		LevelStatus.leve = 1;
		e.active = true;
		return d;
	}
	string[] Texts() { return fonts.GetComponentsInChildren<SpriteText>().Select(t => t.Text).ToArray(); }

	// ---- job 3: hits take the damage less the defence off the hp, the bar and the number show it;
	// the killing blow gives the killer the experience and the kill, and the body drops its loot.
	[Fact]
	public void EnemyTakesDamageAndDiesOnce()
	{
		Level();
		var d = Minion(new Vector3(0, 0, 3), 20);
		Host.Frame();
		var bar = d.EZxt;
		Assert.False(bar.gameObject.active);
		d.SendMessage("ApplyDamage", new[] { 1, 30, 4 });
		Host.Frame();
		Assert.Equal(26, d.hitPoints);
		Assert.True(bar.gameObject.active);
		Assert.Equal(0.52f, bar.sUI.Value, 3);
		Assert.Contains("24", Texts());
		// a hit within 0.3 s of the last is ignored, but not after the killing blow: that one dies once
		d.SendMessage("ApplyDamage", new[] { 1, 30, 4 });
		Host.Run(0.4f);
		d.SendMessage("ApplyDamage", new[] { 1, 30, 4 });
		Assert.Equal(2, d.hitPoints);
		Host.Run(0.4f);
		d.SendMessage("ApplyDamage", new[] { 1, 30, 4 });
		d.SendMessage("ApplyDamage", new[] { 1, 30, 4 });
		Host.Frame();
		Assert.Equal(12, ts.Experience);
		Assert.Contains("+12XP", Texts());
		Assert.Equal(1, PlayerPrefs.GetInt("1kill"));
		Assert.True(d == null);  // gone; its body lies in its place
		Host.Run(1f);
		Assert.Single(GameObject.FindObjectsOfType(typeof(destroybody)));
		var all = GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>();
		Assert.Contains(all, t => t.name == "pickup2(Clone)" && t.position == new Vector3(0, 0, 3));
		NoErrors();
	}

	// ---- job 4: experience from a kill is added and saved; crossing the level's threshold (2000
	// at level 1) levels up: the save, a skill point and its hint, the text, and the HUD's bar.
	[Fact]
	public void ExperienceLevelsTheHeroUp()
	{
		Level();
		Host.Run(9f);  // experience is saved at most once in 10 s of play
		hero.SendMessage("AddExp", 2500);
		Host.Run(1.5f);
		NoErrors();
		Assert.Equal(2, ps.level);
		Assert.Equal(2500, PlayerPrefs.GetInt("1Exp"));
		Assert.Equal(2, PlayerPrefs.GetInt("1Chalv"));
		Assert.Equal(1, PlayerPrefs.GetInt("1ChaSP"));
		Assert.Equal(new[] { "Level upgrade!", "+2500XP" }, Texts().Where(t => t != "").ToArray());
		Assert.True(ui.jiadiantishi.active);
		Assert.Equal("Lv. 2", ha.Leveltext.Text);
		// 500 of the 2000 from level 2 to 3
		Assert.InRange(ha.jingyan.Value, 0.25f, 0.26f);
	}

	// ---- job 5: hits under 2 s apart count on the combo board; 2 s after the last, the board
	// pays ten experience a hit once its panel has grown and risen.
	[Fact]
	public void CombosCountAndPayExperience()
	{
		Level();
		var d = Minion(new Vector3(0, 0, 3), 0);
		Host.Frame();
		for (int i = 0; i < 3; i++) { d.SendMessage("ApplyDamage", new[] { 1, 1, 4 }); Host.Run(0.5f); }
		Assert.True(combo.numObj.active);
		Assert.Equal("3", combo.numText.Text);
		Host.Run(2f);
		Assert.False(combo.numObj.active);
		Assert.Equal("+ 30 XP", combo.PointText.Text);
		// EZ GUI's transition of the score panel: it grows, then rises
		combo.fennum.localScale = Vector3.one; Host.Frame();
		combo.fennum.localPosition = new Vector3(0, 300, 0); Host.Frame();
		Assert.Equal(30, ts.Experience);
		Assert.False(combo.PointText.gameObject.active);
		NoErrors();
	}

	// ---- rage (changecolor): when its 20 s run out every mesh of the hero is white again, and the
	// effects that it put on both hands are gone.
	[Fact]
	public void RageEndsOnEveryMeshAndOnBothHands()
	{
		var body = Make("hero"); body.tag = "Player";
		var meshes = Many(2, i => Child("mesh" + i, body).AddComponent<SkinnedMeshRenderer>());
		Child("left", body).tag = "handl"; Child("right", body).tag = "handr";
		var rage = Off("rage", typeof(changecolor));
		rage.GetComponent<changecolor>().shixueffect = Host.Prefab(Off("shixue")).transform;
		On(rage);
		changecolor.nq = true; changecolor.lasttime = 0;  // as rage sets them when it starts
		foreach (var m in meshes) m.material.color = Color.red;
		rage.SendMessage("HandEffect");
		Host.Run(21f);
		Assert.All(meshes, m => Assert.Equal(Color.white, m.material.color));
		Assert.Null(GameObject.Find("shixue(Clone)"));
		NoErrors();
	}

	// ---- an effect (destroyw) fades out by db of its alpha per second.
	[Fact]
	public void AnEffectFadesOut()
	{
		var fx = Off("fx", typeof(MeshRenderer), typeof(destroyw));
		fx.GetComponent<destroyw>().db = 1;
		On(fx);
		Host.Run(0.5f);
		Assert.InRange(fx.renderer.material.color.a, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal(0f, fx.renderer.material.color.a);
	}

	// ---- the rules the jobs rest on: the fists' charge (skill 1, learned on the sword-and-shield
	// tree) sends its effect 0 as an int, as the other attacks send their sound 0.
	[Fact]
	public void FistsChargeStunsWithItsEffect()
	{
		PlayerPrefs.SetInt("1jiandun1", 1);
		Level();
		var near = Enemy(Vector3.zero); near.face = hero.transform;
		hero.SendMessage("AddFury", 30);
		Host.Frame();
		Press("Joystick Skill1"); Host.Run(1.5f);
		Assert.Equal(new[] { "setyun" }, near.sent);
		Assert.Equal(20, ps.nuqi);
		NoErrors();
	}

	// A skill's hit keeps its own reach and damage when an attack starts while it waits: the
	// fists' charge, the greatsword's cleave (its wave 6 ahead) and the twin blades' lunge strike
	// an enemy standing where only the skill reaches, with the damage of skill 1's level (5).
	[Theory]
	[InlineData(0, "jiandun", 0.4f, 2.5f, "setyun", 1.5f)]
	[InlineData(131234, "dajian", 0.5f, 8f, "jitui jitui", 1.5f)]
	[InlineData(121234, "shuangjian", 0f, 4.5f, "setyun", 3f)]
	public void ASkillHitKeepsItsReachWhenAnAttackStartsMeanwhile(int item, string skill, float gap, float ahead, string sent, float f)
	{
		PlayerPrefs.SetInt("PE21", item);
		PlayerPrefs.SetInt("1" + skill + "0", 1);
		PlayerPrefs.SetInt("1" + skill + "1", 5);
		PlayerPrefs.SetInt("1Chada", 100);
		Level();
		var near = Enemy(Vector3.zero); near.face = hero.transform; near.ahead = ahead;
		hero.SendMessage("AddFury", 100);
		Host.Frame();
		Press("Joystick Skill1"); Host.Run(gap);
		Press("Joystick Attack"); Host.Run(2f);
		Assert.Equal(sent, string.Join(" ", near.sent));
		Assert.All(near.hits, x => Assert.InRange(x[1], (int)(f * ps.Alldamage), (int)(f * (ps.Alldamage + 19))));
		NoErrors();
	}

	// The twin blades' combo goes on for a press 1.2 s after the last, however late in its second
	// that one fell.
	[Fact]
	public void TwinBladesComboGoesOnLateInASecond()
	{
		PlayerPrefs.SetInt("PE21", 121234);
		PlayerPrefs.SetInt("1shuangjian0", 1);
		Level();
		Host.RunUntil(() => Time.time % 1 > 0.8f, 1f);
		Press("Joystick Attack"); Host.Run(1f);
		Press("Joystick Attack");
		Assert.True(hero.animation.IsPlaying("shuang02"));
		NoErrors();
	}

	// The hammer's spin, its button held, takes its rage once.
	[Fact]
	public void HammerSpinHeldTakesItsRageOnce()
	{
		PlayerPrefs.SetInt("PE21", 141234);
		PlayerPrefs.SetInt("1juchui0", 1); PlayerPrefs.SetInt("1juchui3", 1);
		Level();
		Host.Run(1f);
		changecolor.nq = true;  // in rage the spin costs 30
		hero.SendMessage("AddFury", 100);
		Host.Frame();
		Press("Joystick Skill3", 0.3f);
		Assert.Equal(70, ps.nuqi);
		NoErrors();
	}

	// The companion's attack scripts (here on the hero, its FollowerAI's buttons set as that AI
	// sets them) and the greatsword boss's (EnemyBoss1's): the attack button held late in a second
	// strikes once, as the 0.2 s lock holds; a skill's hit keeps its own reach when an attack
	// starts while it waits.
	[Theory]
	[InlineData(typeof(Attack_Box1), 0.4f, 2.5f, "setyun")]
	[InlineData(typeof(Attack_Dajian1), 0.6f, 8f, "jitui jitui")]
	[InlineData(typeof(Attack_Shuangdao1), 0.2f, 4.5f, "setyun")]
	[InlineData(typeof(Attack_Dajian2), 0.6f, 6.5f, "jitui jitui")]
	public void AiAttacksStrikeOncePerLockAndSkillsKeepTheirReach(Type attack, float gap, float ahead, string sent)
	{
		Level();
		var near = Enemy(Vector3.zero);
		var body = hero;
		if (attack == typeof(Attack_Dajian2))
		{
			body = Off("boss", typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(NetworkSyncAnimation), typeof(EnemyBoss1), attack);
			body.transform.position = new Vector3(0, 0, 40); near.tag = "Player";
			body.GetComponent<EnemyBoss1>().enabled = false; On(body);
		}
		else { body.AddComponent<FollowerAI>().enabled = false; body.AddComponent(attack); }
		dynamic ai = body.GetComponent(attack == typeof(Attack_Dajian2) ? typeof(EnemyBoss1) : typeof(FollowerAI));
		near.face = body.transform;
		Host.RunUntil(() => Time.time % 1 > 0.6f, 1f);
		ai.attackButton = true; Host.Run(0.15f); ai.attackButton = false;
		Host.Run(2f);
		Assert.Single(near.hits);
		Host.Run(2f);
		near.sent.Clear(); near.ahead = ahead;
		ai.skill1Button = true; Host.Frame(); ai.skill1Button = false; Host.Run(gap);
		ai.attackButton = true; Host.Frame(); ai.attackButton = false; Host.Run(2f);
		Assert.Equal(sent, string.Join(" ", near.sent));
		NoErrors();
	}
}

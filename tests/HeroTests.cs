// Hero select, the first save, spawning into a level, moving and the camera (issue 6).
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test here registers a scene builder with Host.Scene, loads that level, then drives frames
/// and touches and checks the scene and the save.
/// </summary>
public class HeroTests : GameTest
{




	[Fact]
	public void FirstRunSeedsTheSaveOnce()
	{
		// Scene 3 holds only an active SelectAI; loading it is what writes the first save.
		Host.Scene(3, "select", () => new GameObject("hero").AddComponent<SelectAI>());
		Host.LoadLevel(3);
		Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(10, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(110111, PlayerPrefs.GetInt("PE01"));
		Assert.Equal(110111, PlayerPrefs.GetInt("PE12"));
		Assert.Equal(3, PlayerPrefs.GetInt("2ChaMHPotion"));
		Assert.Equal(3, PlayerPrefs.GetInt("1ChaTRoll"));
		// The second load keeps the 50 instead of going back to 200, which shows the seed is
		// written only once.
		PlayerPrefs.SetInt("ChaMoney", 50);
		Host.LoadLevel(3);
		Assert.Equal(50, PlayerPrefs.GetInt("ChaMoney"));
	}

	[Fact]
	public void ATapReachesTheColliderUnderIt()
	{
		// -1 means no level has loaded yet. The handler records the index of the loaded level.
		int loaded = -1;
		Host.LevelLoaded += (i, n) => loaded = i;
		// The tap goes through OnTouchDown on a main camera at the origin. The button sits 10
		// units in front of it, and the touch at (240, 160) has to reach its collider.
		MainCamera(Vector3.zero).gameObject.AddComponent<OnTouchDown>();
		var button = Make("danren", typeof(BoxCollider), typeof(UIButton));
		button.transform.position = new Vector3(0, 0, 10);
		var choose = Add<ChooseGame>("choose");
		choose.Levelnum = 20; choose.Loaded01 = 5;
		var b = button.GetComponent<UIButton>();
		// UIButton invokes ChooseGame's danren method by name.
		b.scriptWithMethodToInvoke = choose; b.methodToInvoke = "danren";
		// Began, then Ended, then no touches, one frame each. The level index is checked only
		// after all three frames.
		Host.SetTouches(Host.Touch(new Vector2(240, 160), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(240, 160), TouchPhase.Ended));
		Host.Frame();
		Host.SetTouches();
		Host.Frame();
		// Levelnum 20 is the level that loads, and Loaded01 5 is saved under Loaded.
		Assert.Equal(20, loaded);
		Assert.Equal(5, PlayerPrefs.GetInt("Loaded"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHeroAppearsAtTheSavedSpotWithCameraAndSticks()
	{
		SpringFollowCamera2 cam;
		var hero = SpawnedHero(out cam);
		// (30, 0, 40) is the point SpawnedHero saved under 5LevelPoint.
		Assert.Equal(new Vector3(30, 0, 40), hero.transform.position);
		Assert.Same(hero.transform, cam.target);
		Assert.NotNull(GameObject.Find("Joystick Move"));
		Assert.NotNull(GameObject.Find("Joystick Jump"));
		// No object named Joystick Attack exists after the spawn.
		Assert.Null(GameObject.Find("Joystick Attack"));
		Assert.Empty(Host.Errors);
	}

	// Loads the camp (scene 5) with hero 1 spawned at (30, 0, 40) and runs until it is in control.
	static GameObject SpawnedHero(out SpringFollowCamera2 cam)
	{
		// These statics are set explicitly before the spawn, rather than relying on the values the
		// constructor restored.
		ThirdPersonController.isControllable = true; ThirdPersonController.yun = false;
		alljoy.v = alljoy.h = 0; alljoy.jumpButton = false;
		SpawnPrefab2.cooper = false; SpawnPrefab2.PetSelect = 0;
		// SelectP 1 chooses hero 1, and 5LevelPoint holds the spawn point for scene 5.
		PlayerPrefs.SetInt("SelectP", 1);
		PlayerPre.SetVector3("5LevelPoint", new Vector3(30, 0, 40));
		SpringFollowCamera2 c = null;
		// The builder runs during LoadLevel, so c is assigned only then.
		Host.Scene(5, "camp", () =>
		{
			c = LevelScene();
			// The spawner is built inactive so that playerPrefab1 is set before it wakes.
			var spawn = Off("spawn", typeof(SpawnPrefab2));
			spawn.GetComponent<SpawnPrefab2>().playerPrefab1 = HeroPrefab(1);
			On(spawn);
		});
		Host.LoadLevel(5);
		// One second of frames lets the spawn complete and the hero take control.
		Host.Run(1f);
		cam = c;
		// Found through the Player tag that HeroPrefab gives the hero.
		return GameObject.FindWithTag("Player");
	}

	[Fact]
	public void HoldingTheStickRunsTheHeroAndTheCameraFollows()
	{
		SpringFollowCamera2 cam;
		var hero = SpawnedHero(out cam);
		float camX = cam.transform.position.x;
		// (70, 70) lands inside the move stick. Moving the touch to (120, 70) pushes the stick 50
		// pixels to the right.
		Host.SetTouches(Host.Touch(new Vector2(70, 70), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(120, 70), TouchPhase.Moved));
		Host.Run(1f);
		// After one second the hero has moved about 5–6.5 units right of x 30, with z still near
		// 40.
		Assert.InRange(hero.transform.position.x, 35f, 36.5f);
		Assert.InRange(hero.transform.position.z, 39f, 41f);
		Assert.True(hero.animation.IsPlaying("run"));
		Assert.True(cam.transform.position.x > camX + 3);
		// The stick is released: Ended for one frame, then no touches.
		Host.SetTouches(Host.Touch(new Vector2(120, 70), TouchPhase.Ended));
		Host.Frame();
		Host.SetTouches();
		Host.Frame();
		float x = hero.transform.position.x;
		Host.Run(0.5f);
		// Once released, the hero stays exactly where it stopped for half a second.
		Assert.Equal(x, hero.transform.position.x);
		Assert.True(hero.animation.IsPlaying("idle"));

		// (410, 50) lands inside the jump stick, which is x 380–440 and y 20–80.
		Host.SetTouches(Host.Touch(new Vector2(410, 50), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(410, 50), TouchPhase.Stationary));
		Host.Run(0.1f);
		Assert.True(hero.GetComponent<ThirdPersonController>().IsJumping());
		Assert.True(hero.transform.position.y > 0);
		Host.SetTouches();
		// Half a second without touches brings the hero back to the ground at y 0.
		Host.Run(0.5f);
		Assert.False(hero.GetComponent<ThirdPersonController>().jumping);
		Assert.True(hero.animation.IsPlaying("jumpend"));
		Assert.Equal(0f, hero.transform.position.y);
		Assert.True(hero.GetComponent<CharacterController>().isGrounded);
		// A single tap, without holding, starts another jump.
		Host.SetTouches(Host.Touch(new Vector2(410, 50), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches();
		Host.Run(0.1f);
		Assert.True(hero.GetComponent<ThirdPersonController>().IsJumping());
		Assert.Empty(Host.Errors);
	}

	// A panel manager with n panels (its children).
	static UIPanelManager Panels(string name, int n)
	{
		var pm = Add<UIPanelManager>(name);
		// The children are named name0 through name(n - 1) and are created active under the
		// manager.
		for (int i = 0; i < n; i++) Make(name + i).transform.parent = pm.transform;
		return pm;
	}


	// The hero select scene (3): two heroes before the camera, each with its spot to run out to,
	// the bag, the item maker, the bars over the heads, the portraits and the prompt.
	static GameObject[] SelectScene(out SelectInventory inv, out UIControlLoader ui)
	{
		// Taps reach the heroes through OnTouchDown on the main camera at (0, 1, -10).
		MainCamera(new Vector3(0, 1, -10)).gameObject.AddComponent<OnTouchDown>();
		Make("GUICamera", typeof(Camera));
		var bar = Off("bar", typeof(EZxuetiao));
		bar.GetComponent<EZxuetiao>().LvText = Add<SpriteText>("lv");
		bar.GetComponent<EZxuetiao>().LvText.transform.parent = bar.transform;
		var pool = Off("bars", typeof(EffectXuetiaopool)).GetComponent<EffectXuetiaopool>();
		pool.hpObj = new classHP();
		// Host.Prefab(bar) is called once for each of the two entries, both with dtime 1000.
		pool.EffectP = Many(2, i => new EffectSSSs { effectprefab = Host.Prefab(bar), cache = 2, dtime = 1000 });
		On(pool.gameObject);

		inv = Bag();

		var uiGo = Off("UI", typeof(UIControlLoader));
		ui = uiGo.GetComponent<UIControlLoader>();
		ui.SelInv = inv;
		ui.tou = Many(4, i => Make("tou" + i));
		ui.XPobj = new GameObject[1];
		// SelectBag is a manager with two child panels.
		ui.SelectBag = Panels("selectbag", 2);
		ui.adwall = Make("adwall");
		On(uiGo);
		var debGo = Off("deb", typeof(DebugText));
		var deb = debGo.GetComponent<DebugText>();
		deb.tex = Add<SpriteText>("prompt"); deb.UIPM = Panels("prompts", 1); deb.Str = "请选择英雄";
		On(debGo);
		var iconT = Add<UIRadioBtn>("red");
		var iconstart = Make("iconstart");

		var heroes = new GameObject[2];
		// Hero 1 stands at x -2 and hero 2 at x 2. Each hero's spot is 4 units toward +z, so the
		// test reads z > 3 as out and z < 1 as back.
		for (int i = 0; i < 2; i++)
		{
			var hero = Off("select" + (i + 1), typeof(NetworkView), typeof(CharacterController), typeof(Animation),
				typeof(PrivateStatus), typeof(SelectWeapon), typeof(SelectAnimation), typeof(SelectAI));
			hero.tag = "Player";
			hero.transform.position = new Vector3(i == 0 ? -2 : 2, 0, 0);
			var ps = hero.GetComponent<PrivateStatus>();
			ps.SelectID = ps.playerID = i + 1;
			ps.oo = hero.GetComponent<SelectWeapon>();
			var w = ps.oo;
			// All five weapon mounts point at the hero's own transform.
			w.LeftWeapon = w.RightWeapon = w.BackWeapon = w.Backdao = w.Backdun = hero.transform;
			w.leftTrail = Make("trailL", typeof(TrailRenderer)); w.rightTrail = Make("trailR", typeof(TrailRenderer));
			w.Hair = Make("hair");
			var ai = hero.GetComponent<SelectAI>();
			ai.Ftarget = Make("spot" + i).transform;
			ai.Ftarget.position = hero.transform.position + new Vector3(0, 0, 4);
			// Both SelectAI share the same bag, UI loader, prompt and icons.
			ai.SelectInv = inv; ai.UIL = ui; ai.deb = deb; ai.iconT = iconT; ai.iconstart = iconstart;
			heroes[i] = hero;
		}
		// Both heroes are woken only after both are fully set up.
		foreach (var h in heroes) On(h);
		return heroes;
	}

	static void Tap(Vector3 world)
	{
		// Projects the world point through Camera.main. The touch list is cleared at the end
		// without running another frame.
		var at = Camera.main.WorldToScreenPoint(world);
		Host.SetTouches(Host.Touch(new Vector2(at.x, at.y), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(at.x, at.y), TouchPhase.Ended));
		Host.Frame();
		Host.SetTouches();
	}

	[Fact]
	public void TappingAHeroSelectsItLoadsItsGearAndItRunsOutAndBack()
	{
		// SelectAI's statics are set before the scene loads.
		SelectAI.ptime = -3; SelectAI.se = SelectAI.sb = false;
		SelectInventory inv = null; UIControlLoader ui = null; GameObject[] heroes = null;
		Host.Scene(3, "select", () => heroes = SelectScene(out inv, out ui));
		Host.LoadLevel(3);
		// After one second, hero 1 is selected by default and its portrait tou[0] is shown.
		Host.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectP"));
		Assert.True(ui.tou[0].active);
		var bars = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(EZxuetiao)), b => ((EZxuetiao)b).LvText.Text);
		// The texts are sorted, so the check does not depend on the order the bars are found in.
		Assert.Equal(new[] { "ANGELA\n    Lv.1", "CAESAR\n    Lv.1" }, bars.OrderBy(t => t));
		Tap(heroes[1].transform.position);
		Host.Run(0.5f);
		Assert.True(heroes[1].animation.IsPlaying("walk2"));
		Host.Run(1.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("SelectP"));
		// Hero 2's gear is loaded: slot 2 holds item 110111, and its icon sits under equ2.
		Assert.Equal(110111, inv.equipped[2].itemID);
		Assert.Same(inv.EquiconPos[2], inv.Equpre[2].transform.parent);
		Assert.True(ui.tou[1].active && !ui.tou[0].active);
		Assert.True(heroes[1].transform.position.z > 3);
		Host.Run(3f);
		Tap(heroes[0].transform.position);
		// After tapping hero 1, hero 2 has six seconds to walk back and idle while hero 1 runs
		// out.
		Host.Run(6f);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectP"));
		Assert.True(heroes[1].transform.position.z < 1);
		Assert.True(heroes[1].animation.IsPlaying("idle"));
		Assert.True(heroes[0].transform.position.z > 3);
		Assert.Empty(Host.Errors);
	}

	// SelectInventory.AwakeInv handed the loaded gear to WeaponSelectNet where it had tested for a
	// WeaponSelect, so a companion (WeaponSelect, no WeaponSelectNet) threw in its Awake.
	[Fact]
	public void TheCompanionArrivesWithItsGear()
	{
		// SelectP is 1, and PE12 holds item 110111, the value the first save seeds it with.
		PlayerPrefs.SetInt("SelectP", 1);
		PlayerPrefs.SetInt("PE12", 110111);
		Bag();
		// The companion carries WeaponSelect only. It is built inactive, and the copy
		// Network.Instantiate makes from its prefab is the one checked.
		var c = Off("companion", typeof(NetworkView), typeof(CharacterController), typeof(PrivateStatus), typeof(WeaponSelect));
		c.tag = "Player";
		c.GetComponent<PrivateStatus>().SelectID = c.GetComponent<PrivateStatus>().playerID = 2;
		var copy = (GameObject)Network.Instantiate(Host.Prefab(c), Vector3.zero, Quaternion.identity, 0);
		Assert.Equal(110111, copy.GetComponent<WeaponSelect>().equipped[2].itemID);
		Assert.Empty(Host.Errors);
	}

	// The hero's mover had no receiver for the stun (PrivateStatus.yun sends setyunself).
	[Fact]
	public void AStunHoldsTheHeroThenLetsGo()
	{
		SpringFollowCamera2 cam;
		var hero = SpawnedHero(out cam);
		// The stick is held to the right, then the stun RPC goes to all.
		Host.SetTouches(Host.Touch(new Vector2(70, 70), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(120, 70), TouchPhase.Moved));
		hero.networkView.RPC("yun", RPCMode.All);
		float x = hero.transform.position.x;
		Host.Run(2.5f);
		// For 2.5 s the hero moves no more than 0.3 units either way.
		Assert.InRange(hero.transform.position.x - x, -0.3f, 0.3f);
		Assert.True(hero.animation.IsPlaying("yun"));
		Host.Run(1f);
		// Within the following second it moves on by more than one unit.
		Assert.True(hero.transform.position.x > x + 1);

		// Only errors that mention setyunself are checked here.
		Assert.DoesNotContain(Host.Errors, e => e.Contains("setyunself"));
	}
}

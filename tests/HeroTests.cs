// Hero select, the first save, spawning into a level, moving and the camera (issue 6).
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
	// An object built inactive, so that its scripts wake up only once the test has set the fields
	// the editor would set (On(go) wakes it).
	static GameObject Off(string name, params Type[] types)
	{
		var go = new GameObject(name);
		go.active = false;
		foreach (var t in types) go.AddComponent(t);
		return go;
	}
	static GameObject On(GameObject go) { go.SetActive(true); return go; }

	static Camera MainCamera(Vector3 at)
	{
		var cam = Make("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = at;
		return cam.camera;
	}


	// What the level scenes share: the bag (SelectInventory on "MoveControl"), the HUD's loader, the
	// camera with its spring, "Main Cameranear", and the hero prefab (SelectID 1) with its sticks.
	static Transform HeroPrefab(int selectID)
	{
		var hero = Off("Hero" + selectID, typeof(NetworkView), typeof(CharacterController), typeof(Animation),
			typeof(PrivateStatus), typeof(tuifan1), typeof(playai), typeof(NetworkInterpolatedTransform),
			typeof(ThirdPersonController), typeof(ThirdPersonPlayerAnimation), typeof(alljoy), typeof(ThirdPersonNetworkInit));
		hero.tag = "Player";
		hero.GetComponent<PrivateStatus>().SelectID = selectID;
		var joy = hero.GetComponent<alljoy>();
		joy.moveJoy = Host.Prefab(Stick(typeof(Joystick), new Rect(20, 20, 100, 100)));
		joy.jumpjoy = Host.Prefab(Stick(typeof(Joysticks), new Rect(380, 20, 60, 60)));
		return Host.Prefab(hero).transform;
	}
	static GameObject Stick(Type type, Rect inset)
	{
		var go = Off(type.Name, typeof(GUITexture));
		go.guiTexture.pixelInset = inset;
		go.AddComponent(type);
		return go;
	}
	static SpringFollowCamera2 LevelScene()
	{
		var cam = MainCamera(new Vector3(0, 5, -10));
		cam.transform.LookAt(Vector3.zero);
		Make("Main Cameranear");
		var bag = Off("MoveControl", typeof(SelectInventory));
		var inv = bag.GetComponent<SelectInventory>();
		inv.liang = Make("liang").transform; inv.liangred = Make("liangred").transform;
		inv.Invpre = new GameObject[0]; inv.Equpre = new GameObject[4];
		On(bag);
		var ui = Off("UI", typeof(UIControlLoader));
		ui.GetComponent<UIControlLoader>().tou = new GameObject[4];
		ui.GetComponent<UIControlLoader>().XPobj = new GameObject[1];
		On(ui);
		// The sanctuary's furnace screen is shut in these jobs.
		var furnace = Add<Furnace>("furnace");
		furnace.Soulnum = Add<SpriteText>("soul");
		furnace.enabled = false;
		return cam.gameObject.AddComponent<SpringFollowCamera2>();
	}

	[Fact]
	public void FirstRunSeedsTheSaveOnce()
	{
		Host.Scene(3, "select", () => new GameObject("hero").AddComponent<SelectAI>());
		Host.LoadLevel(3);
		Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
		Assert.Equal(10, PlayerPrefs.GetInt("ChaBStone"));
		Assert.Equal(110111, PlayerPrefs.GetInt("PE01"));
		Assert.Equal(110111, PlayerPrefs.GetInt("PE12"));
		Assert.Equal(3, PlayerPrefs.GetInt("2ChaMHPotion"));
		Assert.Equal(3, PlayerPrefs.GetInt("1ChaTRoll"));
		PlayerPrefs.SetInt("ChaMoney", 50);
		Host.LoadLevel(3);
		Assert.Equal(50, PlayerPrefs.GetInt("ChaMoney"));
	}

	[Fact]
	public void ATapReachesTheColliderUnderIt()
	{
		int loaded = -1;
		Host.LevelLoaded += (i, n) => loaded = i;
		MainCamera(Vector3.zero).gameObject.AddComponent<OnTouchDown>();
		var button = Make("danren", typeof(BoxCollider), typeof(UIButton));
		button.transform.position = new Vector3(0, 0, 10);
		var choose = Add<ChooseGame>("choose");
		choose.Levelnum = 20; choose.Loaded01 = 5;
		var b = button.GetComponent<UIButton>();
		b.scriptWithMethodToInvoke = choose; b.methodToInvoke = "danren";
		Host.SetTouches(Host.Touch(new Vector2(240, 160), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(240, 160), TouchPhase.Ended));
		Host.Frame();
		Host.SetTouches();
		Host.Frame();
		Assert.Equal(20, loaded);
		Assert.Equal(5, PlayerPrefs.GetInt("Loaded"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHeroAppearsAtTheSavedSpotWithCameraAndSticks()
	{
		SpringFollowCamera2 cam;
		var hero = SpawnedHero(out cam);
		Assert.Equal(new Vector3(30, 0, 40), hero.transform.position);
		Assert.Same(hero.transform, cam.target);
		Assert.NotNull(GameObject.Find("Joystick Move"));
		Assert.NotNull(GameObject.Find("Joystick Jump"));
		Assert.Null(GameObject.Find("Joystick Attack"));
		Assert.Empty(Host.Errors);
	}

	// Loads the camp (scene 5) with hero 1 spawned at (30, 0, 40) and runs until it is in control.
	static GameObject SpawnedHero(out SpringFollowCamera2 cam)
	{
		ThirdPersonController.isControllable = true; ThirdPersonController.yun = false;
		alljoy.v = alljoy.h = 0; alljoy.jumpButton = false;
		SpawnPrefab2.cooper = false; SpawnPrefab2.PetSelect = 0;
		PlayerPrefs.SetInt("SelectP", 1);
		PlayerPre.SetVector3("5LevelPoint", new Vector3(30, 0, 40));
		SpringFollowCamera2 c = null;
		Host.Scene(5, "camp", () =>
		{
			c = LevelScene();
			var spawn = Off("spawn", typeof(SpawnPrefab2));
			spawn.GetComponent<SpawnPrefab2>().playerPrefab1 = HeroPrefab(1);
			On(spawn);
		});
		Host.LoadLevel(5);
		Host.Run(1f);
		cam = c;
		return GameObject.FindWithTag("Player");
	}

	[Fact]
	public void HoldingTheStickRunsTheHeroAndTheCameraFollows()
	{
		SpringFollowCamera2 cam;
		var hero = SpawnedHero(out cam);
		float camX = cam.transform.position.x;
		Host.SetTouches(Host.Touch(new Vector2(70, 70), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(120, 70), TouchPhase.Moved));
		Host.Run(1f);
		Assert.InRange(hero.transform.position.x, 35f, 36.5f);
		Assert.InRange(hero.transform.position.z, 39f, 41f);
		Assert.True(hero.animation.IsPlaying("run"));
		Assert.True(cam.transform.position.x > camX + 3);
		Host.SetTouches(Host.Touch(new Vector2(120, 70), TouchPhase.Ended));
		Host.Frame();
		Host.SetTouches();
		Host.Frame();
		float x = hero.transform.position.x;
		Host.Run(0.5f);
		Assert.Equal(x, hero.transform.position.x);
		Assert.True(hero.animation.IsPlaying("idle"));

		Host.SetTouches(Host.Touch(new Vector2(410, 50), TouchPhase.Began));
		Host.Frame();
		Host.SetTouches(Host.Touch(new Vector2(410, 50), TouchPhase.Stationary));
		Host.Run(0.1f);
		Assert.True(hero.GetComponent<ThirdPersonController>().IsJumping());
		Assert.True(hero.transform.position.y > 0);
		Host.SetTouches();
		Host.Run(0.5f);
		Assert.False(hero.GetComponent<ThirdPersonController>().jumping);
		Assert.True(hero.animation.IsPlaying("jumpend"));
		Assert.Empty(Host.Errors);
	}
}

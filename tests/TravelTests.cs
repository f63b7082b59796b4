// Travel: exits and loading screens, the town portal and the return gate, the random dungeons.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TravelTests : GameTest
{
    // The loading screens 20 to 23 (20 is the one named "LoadLevel").
    static void LoadScreens()
    {
        for (int i = 20; i < 24; i++)
            Host.Scene(i, i == 20 ? "LoadLevel" : null, () =>
            {
                var go = new GameObject("load");
                go.SetActive(false);
                var s = go.AddComponent<LoadScreen>();
                s.EZtext = go.AddComponent<SpriteText>();
                go.SetActive(true);
            });
    }

    // A level's hero spawner (SpawnPrefab2) at `at`, with the near camera, the hero prefab and the
    // bag that the hero's PrivateStatus wakes; its Start (the hero's own set-up) is left off.
    static void Spawner(Vector3 at)
    {
        new GameObject("Main Cameranear");
        var inv = new GameObject("inv");
        inv.SetActive(false);
        var si = inv.AddComponent<SelectInventory>();
        si.liang = new GameObject("liang").transform; si.liangred = new GameObject("liangred").transform;
        si.Invpre = new GameObject[0]; si.Equpre = new GameObject[4];
        inv.SetActive(true);
        var hero = new GameObject("hero") { tag = "Player" };
        hero.SetActive(false);
        hero.AddComponent<NetworkView>(); hero.AddComponent<CharacterController>();
        hero.AddComponent<PrivateStatus>().enabled = false;
        var sp = new GameObject("spawn").AddComponent<SpawnPrefab2>();
        sp.transform.position = at;
        sp.playerPrefab1 = Host.Prefab(hero).transform;
        var cube = new GameObject("cube");
        cube.SetActive(false);
        sp.cube = Host.Prefab(cube).transform;
    }

    static GameObject Hero() { return GameObject.FindGameObjectsWithTag("Player").Single(); }

    // An exit (Loadlevel) to `level` whose saved spot is its child "intPiont" at `spot`.
    static GameObject Exit(int level, Vector3 spot)
    {
        var go = new GameObject("exit");
        var p = new GameObject("intPiont").transform;
        p.parent = go.transform; p.position = spot;
        go.AddComponent<Loadlevel>().Level = level;
        return go;
    }

    // Job 1: leaving the camp (5) with the main quest at 909002 clears the saved spots and the
    // random floor; an exit saves its spot, and coming back puts the hero there.
    [Fact]
    public void ExitsGoThroughALoadingScreenAndComeBackAtTheSavedSpot()
    {
        PlayerPrefs.SetInt("SelectP", 1);
        PlayerPrefs.SetInt("MainTask1", 909002);
        PlayerPre.SetVector3("8LevelPoint", new Vector3(9, 9, 9));
        PlayerPrefs.SetInt("RDnum", 3); PlayerPrefs.SetInt("RDxia", 1);
        LoadScreens();
        Host.Scene(5, null, () => { Spawner(new Vector3(100, 0, 0)); Exit(8, new Vector3(101, 0, 0)).GetComponent<Loadlevel>().waiyu = true; });
        Host.Scene(8, null, () => { Spawner(Vector3.zero); Exit(9, new Vector3(5, 0, 7)); });
        Host.Scene(9, null, () => { Spawner(new Vector3(50, 0, 0)); Exit(8, new Vector3(51, 0, 0)); });
        Host.LoadLevel(5);
        Host.Run(0.2f);
        var levels = new System.Collections.Generic.List<int>();
        Host.LevelLoaded += (i, n) => levels.Add(i);
        Host.TriggerEnter(GameObject.Find("exit"), Hero().collider);
        Assert.Empty(levels);
        Host.Run(0.2f);
        Assert.Equal(909003, PlayerPrefs.GetInt("MainTask1"));
        Assert.InRange(levels[0], 20, 23);
        Assert.Equal(8, levels[1]);
        Assert.Equal(Vector3.zero, Hero().transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("RDnum", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("RDxia", -1));
        Host.TriggerEnter(GameObject.Find("exit"), Hero().collider);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(50, 0, 0), Hero().transform.position);
        Host.TriggerEnter(GameObject.Find("exit"), Hero().collider);
        Host.Run(0.2f);
        Assert.Equal(8, Application.loadedLevel);
        Assert.Equal(new Vector3(5, 0, 7), Hero().transform.position);
        Assert.Empty(Host.Errors);
    }

    static GameObject WithPoint(string name, Vector3 local)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var p = new GameObject("intPiont").transform;
        p.parent = go.transform; p.localPosition = local;
        return go;
    }

    // Job 2: the scroll opens the portal (effect 46 of the pool) in front of the hero; it leads
    // to the camp, where the gate takes the hero back to the portal's spot.
    [Fact]
    public void ScrollOpensAPortalToTheCampAndTheGateTakesTheHeroBack()
    {
        PlayerPrefs.SetInt("SelectP", 1);
        PlayerPrefs.SetInt("1ChaTRoll", 2);
        LoadScreens();
        UIControlLoader ui = null;
        Host.Scene(8, null, () =>
        {
            Spawner(Vector3.zero);
            var portal = WithPoint("portal", new Vector3(0, 0, 1));
            portal.AddComponent<BackHome>();
            var fx = new GameObject("fx");
            fx.SetActive(false);
            var pool = fx.AddComponent<EffectGamepool>();
            pool.EffectP = Enumerable.Range(0, 47).Select(i => new EffectSS()).ToArray();
            // The portal prefab is saved inactive, so that its pooled copies wake (and save the
            // spot) when spawned, not when the pool fills.
            Host.Prefab(portal).SetActive(false);
            pool.EffectP[46] = new EffectSS { effectprefab = portal, cache = 1, dtime = 30, offsetforward = 3 };
            fx.SetActive(true);
            new GameObject("potions").AddComponent<PotionManage>();
            var go = new GameObject("ui");
            go.SetActive(false);
            ui = go.AddComponent<UIControlLoader>();
            ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
            ui.XPnum = go.AddComponent<SpriteText>(); ui.CDobj3 = go.AddComponent<UIProgressBar>();
            go.SetActive(true);
        });
        Host.Scene(5, null, () =>
        {
            Spawner(new Vector3(100, 0, 0));
            var gate = WithPoint("gate", Vector3.zero);
            gate.AddComponent<Gate>();
            ((SpawnPrefab2)Object.FindObjectOfType(typeof(SpawnPrefab2))).GatePrefab = Host.Prefab(gate).transform;
        });
        Host.LoadLevel(8);
        Host.Run(0.2f);
        ui.PS = Hero().GetComponent<PrivateStatus>(); // what the hero's PrivateStatus.Start hands it
        ui.Invoke("UseXP4", 0);
        Host.Frame();
        Assert.Equal("1", ui.XPnum.Text);
        var home = (BackHome)Object.FindObjectOfType(typeof(BackHome));
        Assert.Equal(new Vector3(0, 0, 3), home.transform.position);
        Assert.Equal(new Vector3(0, 0, 4), PlayerPre.GetVector3("TransmissionPoint"));
        Assert.Equal(8, PlayerPrefs.GetInt("TransmissionLevel"));
        Host.TriggerEnter(home.gameObject, Hero().collider);
        Host.Run(1f);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal(new Vector3(100, 0, 0), Hero().transform.position);
        var back = (Gate)Object.FindObjectOfType(typeof(Gate));
        Host.TriggerEnter(back.gameObject, Hero().collider);
        Host.Run(1f);
        Assert.Equal(8, Application.loadedLevel);
        Assert.Equal(new Vector3(0, 0, 4), Hero().transform.position);
        Assert.Empty(Host.Errors);
    }

    // A random floor (scene 24): the spawner, the map builder with its 16 tiles, the stairs down
    // (their return spot at (3, 0, 40)) and up.
    static void Floor()
    {
        Spawner(new Vector3(0, 1, 0));
        var go = new GameObject("lc");
        go.SetActive(false);
        var l = go.AddComponent<lc>();
        l.maps = Enumerable.Range(0, 16).Select(i =>
        {
            var t = new GameObject("t" + i);
            t.SetActive(false);
            return new MapClass { map = Host.Prefab(t).transform };
        }).ToArray();
        l.xianshi = new MapClass[25];
        go.SetActive(true);
        var down = WithPoint("down", new Vector3(3, 0, 40));
        var r = down.AddComponent<RandomLevel>();
        r.down = true; r.pp = down.transform.Find("intPiont");
        down.SetActive(true);
        new GameObject("up").AddComponent<RandomLevel>();
    }

    static string Layout()
    {
        var l = (lc)Object.FindObjectOfType(typeof(lc));
        return string.Join(" ", l.RealMap.Cast<Transform>().Select(t => t == null ? "-" : t.name + t.position));
    }

    // Job 3: down a floor and back up: the floor seen again has the same layout and the hero
    // stands at the stairs he took; up from the first floor leads back to scene 8.
    [Fact]
    public void StairsGoDownAndUpAndAFloorKeepsItsLayout()
    {
        PlayerPrefs.SetInt("SelectP", 1);
        PlayerPre.SetVector3("8LevelPoint", new Vector3(5, 0, 7));
        LoadScreens();
        Host.Scene(24, null, Floor);
        Host.Scene(8, null, () => Spawner(Vector3.zero));
        Host.LoadLevel(24);
        Host.Run(1f);
        var first = Layout();
        Assert.Contains("t15(Clone)", first);
        int seed = PlayerPrefs.GetInt("RandomMap0");
        Assert.InRange(seed, 1000, 9999);
        Host.TriggerEnter(GameObject.Find("down"), Hero().collider);
        Host.Run(1f);
        Assert.Equal(24, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("RDnum"));
        Assert.Equal(new Vector3(0, 1, 0), Hero().transform.position);
        Assert.NotEqual(0, PlayerPrefs.GetInt("RandomMap1"));
        Host.TriggerEnter(GameObject.Find("up"), Hero().collider);
        Host.Run(1f);
        Assert.Equal(0, PlayerPrefs.GetInt("RDnum"));
        Assert.Equal(first, Layout());
        Assert.Equal(seed, PlayerPrefs.GetInt("RandomMap0"));
        Assert.Equal(new Vector3(3, 0, 40), Hero().transform.position);
        Host.TriggerEnter(GameObject.Find("up"), Hero().collider);
        Host.Run(0.2f);
        Assert.Equal(8, Application.loadedLevel);
        Assert.Equal(new Vector3(5, 0, 7), Hero().transform.position);
        Assert.Empty(Host.Errors);
    }

    // The seed's middle-square step keeps four digits: 4736 squared is 22429696, giving 2429.
    [Fact]
    public void SeedStepTakesFourMiddleDigits()
    {
        Assert.Equal(2429, Add<lc>("lc").GetNum(4736));
    }
}

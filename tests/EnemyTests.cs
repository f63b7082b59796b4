// Enemies, bosses and traps; the hero hurt, killed and revived (issue 8).
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    // Takes the messages that ThirdPersonController receives (stun, freeze), so a test sees them.
    public class Held : MonoBehaviour
    {
        public bool yun; public float frezz;
        public void setyunself() { yun = true; }
        public void Frezz(float s) { frezz = s; }
    }

    // Marks a copy that Network.Instantiate made, which every peer receives.
    public class Sent : MonoBehaviour
    {
        public bool toAll;
        public void OnNetworkInstantiate(NetworkMessageInfo info) { toAll = true; }
    }

    PrivateStatus hero; HeroAvatar hud; DieBack die; DebugText deb;

    static T UI<T>(string name = "ui") where T : Component { return new GameObject(name).AddComponent<T>(); }
    // A script on its own object, its fields set (as the editor does) before it wakes.
    static T Build<T>(Action<T> set) where T : MonoBehaviour
    {
        var g = new GameObject(typeof(T).Name);
        g.SetActive(false);
        var c = g.AddComponent<T>();
        set(c);
        g.SetActive(true);
        return c;
    }
    // The player's tap on a button that calls `method` on `script` (it runs in the next frame).
    static void Click(MonoBehaviour script, string method)
    {
        var b = UI<UIButton>("button");
        b.scriptWithMethodToInvoke = script; b.methodToInvoke = method;
        b.Click();
        Host.Frame();
    }
    static GameObject Prefab(string name, params Type[] types)
    {
        var g = new GameObject(name); g.SetActive(false);
        foreach (var t in types) g.AddComponent(t);
        return Host.Prefab(g);
    }

    // An enemy prefab as the editor makes it: tagged "Enemy", its network init and sync, its
    // level, damage and health bar (EnemyDamage) and its AI.
    static GameObject Enemy(params Type[] ai)
    {
        var g = new GameObject("enemy") { tag = "Enemy" };
        g.SetActive(false);
        foreach (var t in new[] { typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(AudioSource),
            typeof(NetworkSyncAnimation), typeof(NetworkInterpolatedTransform), typeof(MonsterNetInit) })
            g.AddComponent(t);
        g.AddComponent<EnemyDamage>().hpObj = new classHP();
        foreach (var t in ai) g.AddComponent(t);
        return Host.Prefab(g);
    }

    // A caster (magicAI) with its bolt (`shot`) and two waypoints, 35 and 25 units ahead.
    static GameObject Caster(Type shot)
    {
        var prefab = Enemy(typeof(magicAI));
        var w = new[] { 35, 25 }.Select(k => Make("waypoint", typeof(AutoWayPoint)).GetComponent<AutoWayPoint>()).ToArray();
        w[0].transform.position = new Vector3(0, 0, 35); w[1].transform.position = new Vector3(0, 0, 25);
        w[0].connected = new[] { w[1] }; w[1].connected = new[] { w[0] };
        prefab.GetComponent<magicAI>().projectile = Prefab("shot", typeof(SphereCollider), typeof(Rigidbody), shot).rigidbody;
        return prefab;
    }

    // On the server (BuildServer), a spawn trigger 10 units ahead with its sphere (SpawnSub), its
    // spawn point (SpawnObjDes), a minion prefab and levelcontrol.
    static SpawnMonster Spawner()
    {
        Make("server", typeof(NetworkView), typeof(BuildServer));
        var spawn = Make("spawn", typeof(levelcontrol), typeof(SpawnMonster));
        var m = spawn.GetComponent<SpawnMonster>();
        m.enemyPrefab = Enemy(typeof(EnemyXiaobing));
        m.sphere = Make("sphere", typeof(SpawnSub));
        m.ObjDes = Make("des", typeof(SpawnObjDes));
        m.sphere.GetComponent<SpawnSub>().Parent = m.ObjDes.GetComponent<SpawnObjDes>().Parent = spawn;
        foreach (var g in new[] { spawn, m.sphere, m.ObjDes }) g.transform.position = new Vector3(0, 0, 10);
        return m;
    }

    // A level as the editor leaves it: cameras, the effect, number and health-bar pools, the HUD,
    // the bag, the revive screen and the hero (hero 1 at `level`, at the origin), then 1 s of play.
    void Level(int level = 1)
    {
        ThirdPersonController.isControllable = true; ThirdPersonController.yun = false;
        PlayerPrefs.SetInt("SelectP", 1); PlayerPrefs.SetInt("1Chalv", level);
        Make("Main Camera", typeof(Camera), typeof(SpringFollowCamera2)).tag = "MainCamera";
        Make("GUICamera", typeof(Camera));
        Build<LevelStatus>(l => { });
        Build<EffectGamepool>(p => p.EffectP = Enumerable.Range(0, 50).Select(i => new EffectSS()).ToArray());
        Build<EffectFontpool>(p => p.EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS()).ToArray());
        Build<EffectXuetiaopool>(p => { p.hpObj = new classHP(); p.EffectP = Enumerable.Range(0, 3).Select(i => new EffectSSSs()).ToArray(); });
        Build<SelectInventory>(s => { s.liang = s.liangred = s.transform; s.Invpre = new GameObject[0]; s.Equpre = new GameObject[4]; });
        Build<UIControlLoader>(u => { u.XPobj = new GameObject[1]; u.tou = new GameObject[1]; });
        Build<ComboPoints>(c => { c.numObj = new GameObject(); c.PointText = UI<SpriteText>(); });
        var star = Prefab("star");
        hud = Build<HeroAvatar>(h =>
        {
            h.man = h.wom = h.PetKuang = new GameObject(); h.PetTouxiang = new[] { new GameObject() }; h.Panel = h.transform;
            h.UIPM = UI<UIPanelManager>(); h.Starpre = new[] { star, star, star }; h.StarObj = new GameObject[5];
            h.star = Enumerable.Repeat(new GameObject(), 5).ToArray();
            h.Leveltext = h.shuxingText = h.Soultext = UI<SpriteText>(); h.hptext = UI<SpriteText>("hp");
            h.xuetiao = UI<UIProgressBar>(); h.xuetiao.Value = 1; h.nuqi = h.jingyan = h.Petxuetiao = UI<UIProgressBar>(); h.PetLv = UI<SpriteText>();
        });
        deb = Build<DebugText>(d => { d.tex = UI<SpriteText>("deb"); d.UIPM = UI<UIPanelManager>(); });
        die = Build<DieBack>(d =>
        {
            d.ground = new GameObject("ground"); d.look = d.FHobj = new GameObject(); d.needblood = UI<SpriteText>(); d.deb = deb;
        });
        var hits = Prefab("hits", typeof(hitsss));
        var g = new GameObject("hero") { tag = "Player" };
        g.SetActive(false);
        foreach (var t in new[] { typeof(NetworkView), typeof(Animation), typeof(AudioSource), typeof(Held) }) g.AddComponent(t);
        var cc = g.AddComponent<CharacterController>();
        cc.height = 4; cc.center = new Vector3(0, 2, 0);
        hero = g.AddComponent<PrivateStatus>();
        hero.SelectID = 1; hero.struckSounds = new[] { new AudioClip() };
        g.AddComponent<tuifan1>(); g.AddComponent<ThirdPersonController>();
        g.AddComponent<ThirdPersonStatus>().hitsssobject = hits;
        g.SetActive(true);
        Host.Run(1f);
    }

    // Job 1: on the server, the hero entering a spawn trigger brings its enemy, at the level that
    // LevelStatus sets from the hero's (12 for 13, plus 0 to 2), which comes and hits the hero;
    // leaving its sphere sends the enemy back, and the spawn point lets it go once it stands there.
    // bossRespawn brings two bosses every reloadtime (here 4 s); EnemyRespawn2 brings one of its
    // enemies while a hero is inside.
    [Fact]
    public void SpawnTriggersBringEnemiesAndLetThemGo()
    {
        Level(13);
        var m = Spawner();
        var spawn = m.gameObject;
        var boss = Make("boss", typeof(NetworkView), typeof(bossRespawn)).GetComponent<bossRespawn>();
        boss.transform.position = new Vector3(40, 0, 0);
        boss.reloadtime = 4; boss.EnemyPrefab = Enemy(typeof(EnemyBoss)).transform;
        Host.Frame();
        Host.TriggerEnter(spawn, hero.collider);
        Host.TriggerEnter(m.sphere, hero.collider);
        var e = m.currentEnemy;
        Assert.InRange(e.GetComponent<EnemyDamage>().MonsterLevel, 12, 14);
        Host.RunUntil(() => hero.hp < 876, 15f);
        Assert.True(hero.hp < 876 && e.transform.position.z < 5);
        Host.TriggerExit(m.sphere, hero.collider);
        Host.RunUntil(() => (e.transform.position - m.ObjDes.transform.position).magnitude < 1, 10f);
        Host.TriggerStay(m.ObjDes, e.collider);
        Host.Frame();
        Assert.False(e);
        Host.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(EnemyBoss)), 7f);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(EnemyBoss)).Length);
        // On a client the spawner brings none itself: the server's pair reaches every peer.
        Network.Disconnect(); Network.Connect(Host.OpenRoom("Big Sword", "room", "", 4));
        Host.Run(7f);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(EnemyBoss)).Length);
        var r = Make("respawn", typeof(EnemyRespawn2)).GetComponent<EnemyRespawn2>();
        r.ObjectPrefab = new[] { Enemy(typeof(EnemyXiaobing)) };
        Host.TriggerEnter(r.gameObject, hero.collider);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(EnemyXiaobing)));
        Host.TriggerExit(r.gameObject, hero.collider);
        Host.Frame();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(EnemyXiaobing)));
        Assert.Empty(Host.Errors);
    }

    // Job 2: each kind of enemy, put `z` units ahead of the hero, comes at it (to within `near`
    // to `far`) and hits it: the minion punches; the caster, out of sight at 40, patrols its
    // waypoints (35, then 25) until it sees the hero, then keeps its range and shoots a bolt or an
    // arrow, which the engine then finds touching the hero; the first boss punches and the
    // greatsword boss swings through Attack_Dajian2.
    [Theory]
    [InlineData(typeof(EnemyXiaobing), null, 12, 0, 4)]
    [InlineData(typeof(magicAI), typeof(magicdamage), 40, 10, 15)]
    [InlineData(typeof(magicAI), typeof(jiandamage), 40, 10, 15)]
    [InlineData(typeof(EnemyBoss), null, 20, 0, 5)]
    [InlineData(typeof(EnemyBoss1), typeof(Attack_Dajian2), 20, 0, 5)]
    public void EnemiesComeAtTheHeroAndHitIt(Type ai, Type more, float z, float near, float far)
    {
        Level();
        var prefab = ai == typeof(magicAI) ? Caster(more) : Enemy(ai);
        if (ai != typeof(magicAI) && more != null) prefab.AddComponent(more);
        var e = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity);
        Host.RunUntil(() =>
        {
            var bolt = ai == typeof(magicAI) ? (Component)UnityEngine.Object.FindObjectOfType(more) : null;
            if (bolt) Host.CollisionEnter(bolt.gameObject, new Collision { collider = hero.collider });
            return hero.hp < 252;
        }, 20f);
        Assert.InRange(hero.hp, 1, 251);
        Assert.InRange(e.transform.position.z, near, far);
        Assert.Empty(Host.Errors);
    }

    // Job 2, what the enemies see: a wall between the caster and the hero hides the hero, so the
    // caster keeps to its waypoints and shoots nothing; once the hero is gone, a minion and a
    // caster wait for the next one without errors.
    [Fact]
    public void AWallHidesTheHeroAndEnemiesOutliveTheirTarget()
    {
        Level();
        var wall = Make("wall", typeof(BoxCollider));
        wall.transform.position = new Vector3(0, 0, 10); ((BoxCollider)wall.collider).size = new Vector3(100, 20, 1);
        var caster = (GameObject)UnityEngine.Object.Instantiate(Caster(typeof(magicdamage)), new Vector3(0, 0, 20), Quaternion.identity);
        Host.Run(10f);
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(magicdamage)));
        Assert.Equal(252, hero.hp);
        Assert.InRange(caster.transform.position.z, 15, 40);

        UnityEngine.Object.Destroy(wall);
        UnityEngine.Object.Instantiate(Enemy(typeof(EnemyXiaobing)), new Vector3(0, 0, 12), Quaternion.identity);
        Host.Run(2f);
        UnityEngine.Object.Destroy(hero.gameObject);
        Host.Run(5f);
        Assert.Empty(Host.Errors);
    }

    // Job 2, paused: a caster circling within 4 units of the hero turns to it a step each frame,
    // so frames go on while the game is paused (time scale 0) and, once it runs again, it shoots.
    [Fact]
    public void ACasterCloseToTheHeroLetsThePausedGameRun()
    {
        Level();
        var caster = (GameObject)UnityEngine.Object.Instantiate(Caster(typeof(magicdamage)), new Vector3(0, 0, 2), Quaternion.identity);
        Host.RunUntil(() => caster.transform.position.z > 2, 2f);
        Time.timeScale = 0;
        Assert.True(System.Threading.Tasks.Task.Run(() => { for (int i = 0; i < 120; i++) Host.Frame(); }).Wait(10000));
        Time.timeScale = 1;
        Host.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(magicdamage)), 4f);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(magicdamage)));
        Assert.Empty(Host.Errors);
    }

    // Job 2, the kill: Die reaches every peer, and each makes its own crawling model of a type 1
    // enemy (a roll below 40), so no peer sends one to the others.
    [Fact]
    public void AKilledEnemyLeavesOneCrawlingModelOnEachPeer()
    {
        Level();
        Network.InitializeServer(32, 25002, false);
        var prefab = Enemy(typeof(EnemyXiaobing));
        prefab.GetComponent<EnemyDamage>().monsterType = 1;
        prefab.GetComponent<EnemyDamage>().PaModelPrefab = Prefab("pa", typeof(Sent)).transform;
        var e = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 12), Quaternion.identity);
        Host.Frame();
        e.networkView.RPC("Die", RPCMode.All, 10);
        var pa = (Sent)UnityEngine.Object.FindObjectOfType(typeof(Sent));
        Assert.Equal(new Vector3(0, 0, 12), pa.transform.position);
        Assert.False(pa.toAll);
        Assert.Empty(Host.Errors);
    }

    // Job 3: a hit {attacker, damage, stun} takes hp (less 1% per 10 defence), holds the hero for
    // stun * 0.05 s, the HP bar runs down to it and a tenth of the loss becomes rage; a knock-back
    // (jitui) pushes the hero back and a stun (setyun) reaches ThirdPersonController.
    [Fact]
    public void TheHeroHurtLosesHpIsHeldPushedAndBuildsRage()
    {
        Level(5);
        hero.SendMessage("ApplyDamage", new[] { 0, 200, 20 });
        Assert.Equal(460 - 198, hero.hp);
        Assert.False(ThirdPersonController.isControllable);
        Host.Run(3.5f);
        Assert.True(ThirdPersonController.isControllable);
        Assert.Equal("262/460", hud.hptext.Text);
        Assert.InRange(hud.xuetiao.Value, 0.56f, 0.58f);
        Assert.Equal(19, hero.nuqi);
        hero.SendMessage("jitui");
        Host.Run(0.2f);
        Assert.InRange(hero.transform.position.z, -2.2f, -1.9f);
        hero.SendMessage("setyun");
        Assert.True(hero.GetComponent<Held>().yun);
        Assert.Empty(Host.Errors);
    }

    // Job 4: the clamp trap that a "Player" steps in snaps shut, hurts the hero and freezes it for
    // stime, and is gone 3 s later.
    [Fact]
    public void TheClampTrapHurtsAndHoldsTheHeroAndIsRemoved()
    {
        Level();
        var trap = new GameObject("shoujia");
        var jaw = new GameObject("jiazi"); jaw.SetActive(false);
        jaw.transform.parent = trap.transform;
        jaw.AddComponent<Animation>();
        var j = jaw.AddComponent<jiazidamage>();
        j.shoujia = trap.transform; j.hitbomb = Prefab("bomb").transform;
        jaw.SetActive(true);
        Host.TriggerEnter(jaw, hero.collider);
        Assert.Equal(252 - 99, hero.hp);
        Assert.Equal(2f, hero.GetComponent<Held>().frezz);
        Assert.True(jaw.animation.IsPlaying("attack") && GameObject.Find("bomb(Clone)"));
        Host.Run(3.1f);
        Assert.False(trap);
        Assert.Empty(Host.Errors);
    }

    // Job 5: a killing blow leaves the hero out of control and, 4.5 s on, DieBack shows the revive
    // cost ((level - 2) / 2 blood stones); fu without enough stones says so, with enough it takes
    // them and the hero stands up 2 s later at full hp.
    [Fact]
    public void AKilledHeroIsRevivedForBloodStones()
    {
        PlayerPrefs.SetInt("ChaBStone", 1);
        Level(7);
        hero.SendMessage("ApplyDamage", new[] { 0, 1000, 4 });
        Assert.True(hero.dead && hero.hp == 0);
        Assert.False(ThirdPersonController.isControllable || moveshow.show);
        Host.Run(4.6f);
        Assert.True(die.ground.active);
        Assert.Equal("need 2", die.needblood.Text);
        Click(die, "fu");
        Host.Frame();
        Assert.Equal("没有足够的血石!", deb.tex.Text);
        hero.SendMessage("AddBloodStone", 2);
        Click(die, "fu");
        Host.Run(2.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("ChaBStone"));
        Assert.False(die.ground.active || hero.dead);
        Assert.True(hero.hp == 564 && ThirdPersonController.isControllable);
        Assert.Empty(Host.Errors);
    }

    // Job 5, the other ways: falling out of the world brings up the revive screen too; its
    // backcamp button loads a camp (20 to 23, the loading screen then going to 5) and backchoose
    // the hero select (4).
    [Theory]
    [InlineData("backcamp", 20, 23)]
    [InlineData("backchoose", 4, 4)]
    public void FallingOutBringsTheReviveScreenWhoseButtonsLeave(string button, int from, int to)
    {
        Level(3);
        Host.TriggerEnter(Make("fall", typeof(BoxCollider), typeof(FalloutDeath)), hero.collider);
        Assert.True(die.ground.active);
        Assert.Equal("need 0", die.needblood.Text);
        Click(die, button);
        Assert.InRange(Application.loadedLevel, from, to);
        if (button == "backcamp") Assert.Equal(5, PlayerPrefs.GetInt("Loaded"));
        Assert.Empty(Host.Errors);
    }

    // Below level 10 levelcontrol turns the spawner off, and then a hero entering it brings
    // nothing (trigger messages reach a disabled script, as the engine sends them).
    [Fact]
    public void BelowLevelTenALevelControlledSpawnerBringsNothing()
    {
        Level(9);
        var m = Spawner();
        Host.Frame();
        Host.TriggerEnter(m.gameObject, hero.collider);
        Host.Frame();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(EnemyXiaobing)));
        Assert.Empty(Host.Errors);
    }

    // The hero's pet, hit, loses hp and builds rage as the hero does (PrivateStatusPet).
    [Fact]
    public void APetHitBuildsRageToo()
    {
        Level();
        var g = new GameObject("pet") { tag = "Player" };
        g.SetActive(false);
        foreach (var t in new[] { typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(AudioSource), typeof(tuifanPet) })
            g.AddComponent(t);
        var pet = g.AddComponent<PrivateStatusPet>();
        pet.SelectID = 1; pet.struckSounds = new[] { new AudioClip() };
        g.SetActive(true);
        Host.Run(1f);
        int hp = pet.hp;
        g.SendMessage("ApplyDamage", new[] { 0, 200, 4 });
        Assert.Equal(hp - 198, pet.hp);
        Assert.Equal(19, pet.nuqi);
        Assert.Empty(Host.Errors);
    }
}

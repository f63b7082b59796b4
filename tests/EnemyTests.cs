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

    PrivateStatus hero; HeroAvatar hud; DieBack die; DebugText deb;

    static T UI<T>(string name = "ui") where T : Component { return new GameObject(name).AddComponent<T>(); }
    // A script on its own object, its fields set (as the editor does) before it wakes.
    static T Build<T>(Action<T> set, string tag = "Untagged") where T : MonoBehaviour
    {
        var g = new GameObject(typeof(T).Name) { tag = tag };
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
            h.man = h.wom = h.PetKuang = new GameObject(); h.PetTouxiang = new GameObject[0]; h.Panel = h.transform;
            h.UIPM = UI<UIPanelManager>(); h.Starpre = new[] { star, star, star }; h.StarObj = new GameObject[5];
            h.star = Enumerable.Repeat(new GameObject(), 5).ToArray();
            h.Leveltext = h.shuxingText = h.Soultext = UI<SpriteText>(); h.hptext = UI<SpriteText>("hp");
            h.xuetiao = UI<UIProgressBar>(); h.xuetiao.Value = 1; h.nuqi = h.jingyan = UI<UIProgressBar>();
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
        g.AddComponent<CharacterController>().height = 4;
        hero = g.AddComponent<PrivateStatus>();
        hero.SelectID = 1; hero.struckSounds = new[] { new AudioClip() };
        g.AddComponent<tuifan1>(); g.AddComponent<ThirdPersonController>();
        g.AddComponent<ThirdPersonStatus>().hitsssobject = hits;
        g.SetActive(true);
        Host.Run(1f);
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
        Assert.InRange(hero.transform.position.z, -1.1f, -0.9f);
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
}

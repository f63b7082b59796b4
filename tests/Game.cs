// What every test shares: a fresh engine (objects, save, time, input) and the helpers that build
// the objects a scene would hold with the fields the editor would set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class here. xUnit makes a new instance for each test method, so the
/// constructor runs before every test and Dispose after it. Game statics are shared by the whole
/// process, so the assembly attribute above turns off parallel test runs.
/// </summary>
public abstract class GameTest : IDisposable
{
    // The game's static fields as a fresh start has them: each test is a new start of the game.
    static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(PrivateStatus).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

    /// <summary>
    /// The statics list is built once, when GameTest is first used. It skips fields of open generic
    /// types, const fields and readonly fields, so every entry can be both read and written back
    /// here.
    /// </summary>
    protected GameTest()
    {
        // The host is reset before the statics are written back, and Dispose resets it again, so
        // each test starts and ends with a reset host.
        Host.Reset();
        // Puts back the value each static field had when the list was captured, undoing whatever
        // an earlier test assigned. Values go back by reference: an array or list captured here is
        // restored as that same object.
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
    }
    public void Dispose() { Host.Reset(); }

    /// <summary>
    /// Builds an active object, so its scripts wake as they are added. Use Off instead when fields
    /// must be set first.
    /// </summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }
    /// <summary>
    /// A new active object holding a single component T, returned as that component.
    /// </summary>
    protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // An object built inactive, so that its scripts wake up only once the test has set the fields
    // the editor would set (On(go) wakes it).
    protected static GameObject Off(string name, params Type[] types)
    {
        var go = new GameObject(name);
        // Turned off before any component is added, so no script on it wakes until On activates
        // it.
        go.active = false;
        foreach (var t in types) go.AddComponent(t);
        return go;
    }
    /// <summary>
    /// Activating wakes the scripts Off held back. The same object is returned so it can be
    /// chained.
    /// </summary>
    protected static GameObject On(GameObject go) { go.SetActive(true); return go; }
    /// <summary>
    /// The child is created active and is parented only through its transform.
    /// </summary>
    protected static GameObject Child(string name, GameObject parent) { var g = new GameObject(name); g.transform.parent = parent.transform; return g; }
    // Hero 1, built inactive, with the status scripts that its jobs read (PrivateStatus and
    // ThirdPersonStatus with its combo counter).
    protected static PrivateStatus StatusHero()
    {
        // The Player tag is what FindWithTag("Player") looks for, as SpawnedHero in the hero tests
        // does.
        var hero = Off("hero"); hero.tag = "Player";
        hero.AddComponent<NetworkView>(); hero.AddComponent<CharacterController>();
        // One chained assignment sets both SelectID and playerID to 1.
        var ps = hero.AddComponent<PrivateStatus>(); ps.SelectID = ps.playerID = 1;
        // ThirdPersonStatus gets an hitsss holder that is also built inactive and is never
        // switched on here.
        hero.AddComponent<ThirdPersonStatus>().hitsssobject = Off("hits", typeof(hitsss));
        // The hero comes back still inactive, and the caller wakes it with On.
        return ps;
    }
    /// <summary>
    /// Fails when the host logged any error, listing them one per line in the failure message.
    /// </summary>
    protected static void NoErrors() { Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors)); }

    protected static Camera MainCamera(Vector3 at)
    {
        var cam = Make("Main Camera", typeof(Camera));
        // The MainCamera tag is what Camera.main resolves through; Tap in the hero tests depends
        // on it.
        cam.tag = "MainCamera";
        cam.transform.position = at;
        return cam.camera;
    }

    // What the level scenes share: the bag (SelectInventory on "MoveControl"), the HUD's loader, the
    // camera with its spring, "Main Cameranear", and the hero prefab (SelectID 1) with its sticks.
    protected static Transform HeroPrefab(int selectID, Type init = null, params Type[] more)
    {
        // The components the spawned hero carries, in this order. The init script defaults to
        // ThirdPersonNetworkInit, and VsHero passes PersonNetworkInitVS in its place.
        var hero = Off("Hero" + selectID, typeof(NetworkView), typeof(CharacterController), typeof(Animation),
            typeof(PrivateStatus), typeof(tuifan1), typeof(playai), typeof(NetworkInterpolatedTransform),
            typeof(ThirdPersonController), typeof(ThirdPersonPlayerAnimation), typeof(alljoy), init ?? typeof(ThirdPersonNetworkInit));
        // Extra components go on after the init script.
        foreach (var t in more) hero.AddComponent(t);
        hero.tag = "Player";
        // Only SelectID is set here, and playerID keeps its default. VsHero sets it afterwards.
        hero.GetComponent<PrivateStatus>().SelectID = selectID;
        var joy = hero.GetComponent<alljoy>();
        // Worked insets: the move stick covers x 20–120 and y 20–120, and the jump stick x 380–440
        // and y 20–80. A touch at (70, 70) therefore grabs the move stick, and one at (410, 50)
        // grabs jump.
        joy.moveJoy = Host.Prefab(Stick(typeof(Joystick), new Rect(20, 20, 100, 100)));
        joy.jumpjoy = Host.Prefab(Stick(typeof(Joysticks), new Rect(380, 20, 60, 60)));
        // Button already returns a prefab, so these four are not wrapped in Host.Prefab again.
        joy.attackjoy = Button("attack", new Rect(380, 100, 60, 60), typeof(attackshow));
        joy.skill1joy = Button("skill1", new Rect(300, 20, 50, 50), typeof(dunshow));
        joy.skill2joy = Button("skill2", new Rect(300, 80, 50, 50), typeof(chongshow));
        joy.skill3joy = Button("skill3", new Rect(300, 140, 50, 50), typeof(zhuanshow));
        // The hero is turned into a prefab while still inactive, ready for a spawner or
        // Network.Instantiate to copy.
        return Host.Prefab(hero).transform;
    }
    protected static GameObject Stick(Type type, Rect inset)
    {
        // The object is named after the script type, for example Joystick or Joysticks.
        var go = Off(type.Name, typeof(GUITexture));
        go.guiTexture.pixelInset = inset;
        // The stick script is added only after its inset is set.
        go.AddComponent(type);
        return go;
    }
    // A button of the HUD: the GUITexture at inset r, its stick, and the show script `show`.
    protected static GameObject Button(string name, Rect r, Type show)
    {
        // Every button is a Joysticks stick with moveshow. The same quan GUITexture is given to
        // moveshow and, if there is one, to the show script.
        var g = Off(name, typeof(GUITexture), typeof(Joysticks), typeof(moveshow));
        g.GetComponent<GUITexture>().pixelInset = r;
        // quan is a separate active object and is not parented under the button.
        var quan = new GameObject(name + " quan").AddComponent<GUITexture>();
        g.GetComponent<moveshow>().quan = quan;
        // With a null show, the button keeps only its stick and moveshow.
        if (show != null)
        {
            var s = g.AddComponent(show);
            // Fills the show script by reflection. Each public SkillClass[] field gets four new
            // SkillClass, and each public int[] field whose name ends in Level gets four zeros.
            foreach (var f in show.GetFields().Where(f => f.FieldType == typeof(SkillClass[])))
                f.SetValue(s, Many(4, i => new SkillClass()));
            foreach (var f in show.GetFields().Where(f => f.FieldType == typeof(int[]) && f.Name.EndsWith("Level")))
                f.SetValue(s, new int[4]);
            // Every show type passed in needs public icon and quan fields. Otherwise GetField
            // returns null and the SetValue call throws.
            show.GetField("icon").SetValue(s, Many(5, i => new Texture2D(8, 8)));
            show.GetField("quan").SetValue(s, quan);
        }
        return Host.Prefab(g);
    }

    // The level's effect, floating-text and HP-bar pools.
    protected static EffectFontpool Pools()
    {
        // All 50 effect entries share one inactive empty prefab, with cache 1 and dtime 1.
        var fx = Host.Prefab(Off("fx"));
        var g = Off("effects", typeof(EffectGamepool));
        g.GetComponent<EffectGamepool>().EffectP = Many(50, i => new EffectSS { effectprefab = fx, cache = 1, dtime = 1 });
        // The pool is activated only after EffectP is filled, so it wakes with its entries in
        // place.
        g.active = true;

        // The floating-text template wires EZtiao1 to its own SpriteText and UIPanelManager, and
        // EZScore to that EZtiao1.
        var text = Off("text", typeof(SpriteText), typeof(UIPanelManager), typeof(EZtiao1), typeof(EZScore));
        var tiao = text.GetComponent<EZtiao1>();
        tiao.s = text.GetComponent<SpriteText>(); tiao.UIPM = text.GetComponent<UIPanelManager>();
        text.GetComponent<EZScore>().EZt = tiao;
        Host.Prefab(text);
        g = Off("texts", typeof(EffectFontpool));
        var fonts = g.GetComponent<EffectFontpool>();
        // Six floating-text entries, each with cache 2 and dtime 2.
        fonts.EffectP = Many(6, i => new EffectSSS { effectprefab = text, cache = 2, dtime = 2 });
        g.active = true;

        var bar = Off("bar", typeof(UIProgressBar), typeof(SpriteText), typeof(EZxuetiao));
        var ez = bar.GetComponent<EZxuetiao>(); ez.sUI = bar.GetComponent<UIProgressBar>(); ez.LvText = bar.GetComponent<SpriteText>();
        Host.Prefab(bar);
        g = Off("bars", typeof(EffectXuetiaopool));
        var bars = g.GetComponent<EffectXuetiaopool>();
        bars.hpObj = new classHP();
        // Three HP-bar entries with dtime 600, next to a fresh classHP.
        bars.EffectP = Many(3, i => new EffectSSSs { effectprefab = bar, cache = 2, dtime = 600 });
        g.active = true;
        // Only the floating-text pool is returned; VsMap ignores it.
        return fonts;
    }

    // The HUD: the hero's avatar and bars, the combo board and the UI loader.
    protected static GameObject Hud()
    {
        // The HUD stays inactive until every field below is set and is switched on at the end.
        var g = Off("hud");
        var stars = new GameObject("stars"); var bit = new GameObject("bit");
        var label = g.AddComponent<SpriteText>(); var pb = g.AddComponent<UIProgressBar>();
        var ha = g.AddComponent<HeroAvatar>();
        // man, wom and PetKuang all share the object bit, whose transform is also Panel.
        // PetTouxiang is an empty array.
        ha.man = ha.wom = ha.PetKuang = bit; ha.Panel = bit.transform; ha.PetTouxiang = new GameObject[0];
        ha.UIPM = new GameObject("hudpanels").AddComponent<UIPanelManager>();
        ha.Leveltext = new GameObject("lv").AddComponent<SpriteText>(); ha.shuxingText = ha.hptext = ha.Soultext = label;
        ha.xuetiao = ha.nuqi = pb; ha.jingyan = new GameObject("exp").AddComponent<UIProgressBar>();
        // Many calls the lambda once per slot, so every Starpre and star slot holds the same stars
        // object. StarObj is five nulls.
        ha.Starpre = Many(3, i => stars); ha.StarObj = new GameObject[5]; ha.star = Many(5, i => stars);
        var combo = g.AddComponent<ComboPoints>();
        combo.numObj = new GameObject("num"); combo.numText = combo.numObj.AddComponent<SpriteText>();
        combo.PointText = new GameObject("points").AddComponent<SpriteText>();
        combo.PanelGet = new GameObject("get").AddComponent<UIPanelManager>();
        combo.PanelMove = new GameObject("move").AddComponent<UIPanelManager>();
        combo.fennum = new GameObject("fennum").transform;
        combo.fennum.localScale = Vector3.zero; combo.fennum.localPosition = new Vector3(217.8698f, 182.0239f, 82.16553f);
        // tou and XPobj are four-slot arrays of nulls.
        var ui = g.AddComponent<UIControlLoader>(); ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
        ui.jiadiantishi = new GameObject("jiadian");
        g.active = true;
        return g;
    }

    /// <summary>
    /// Builds what every level shares and returns the SpringFollowCamera2 added to the main camera.
    /// SpawnedHero calls it inside a scene builder.
    /// </summary>
    protected static SpringFollowCamera2 LevelScene()
    {
        var cam = MainCamera(new Vector3(0, 5, -10));
        cam.transform.LookAt(Vector3.zero);
        // Main Cameranear is only an empty object with that name.
        Make("Main Cameranear");
        Bag();
        var ui = Off("UI", typeof(UIControlLoader));
        // This loader gets four null tou slots and a single null XPobj slot.
        ui.GetComponent<UIControlLoader>().tou = new GameObject[4];
        ui.GetComponent<UIControlLoader>().XPobj = new GameObject[1];
        On(ui);
        // The sanctuary's furnace screen is shut in these jobs.
        var furnace = Add<Furnace>("furnace");
        furnace.Soulnum = Add<SpriteText>("soul");
        // Add builds the furnace active, so it has already woken; disabling the component only
        // stops its per-frame updates.
        furnace.enabled = false;
        // The follow camera is added last, once the rest of the level is in place.
        return cam.gameObject.AddComponent<SpringFollowCamera2>();
    }

    /// <summary>
    /// Fills n slots by calling make(0) through make(n - 1). If make returns one shared object,
    /// every slot holds that object.
    /// </summary>
    protected static T[] Many<T>(int n, Func<int, T> make) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = make(i); return a; }

    // The item maker (enough for the sword and shield 110111 of the first save) and the bag
    // (SelectInventory on "MoveControl") with its gear slots.
    protected static SelectInventory Bag()
    {
        // Item maker with one icon prefab, one mesh shared by sword and shield, three materials,
        // one effect slot and one-entry name lists.
        var maker = Add<Inventorymaker>("maker");
        var icon = Off("icon", typeof(UIButton), typeof(iconfollow));
        icon.GetComponent<iconfollow>().iconbag = new GUITexture[9];
        icon.GetComponent<iconfollow>().iconGUI = new GUITexture[5];
        maker.loot = new InventoryItem();
        maker.EZiconjiandun = new[] { Host.Prefab(icon) };
        maker.shortswordModleMeshs = maker.dunModleMeshs = new[] { new Mesh() };
        maker.Materials2 = Many(3, i => new Material());
        maker.Effectsshortsword = maker.Effectsdun = new GameObject[1];
        maker.midlName = new[] { "铁" }; maker.backName = new[] { "" };

        var bag = Off("MoveControl", typeof(SelectInventory));
        var inv = bag.GetComponent<SelectInventory>();
        // trans is set to the inventory itself.
        inv.trans = inv;
        inv.liang = Make("liang").transform; inv.liangred = Make("liangred").transform;
        // Equpre starts as four nulls. The select test later expects slot 2 to hold the gear icon,
        // parented under EquiconPos[2].
        inv.Invpre = new GameObject[0]; inv.Equpre = new GameObject[4];
        inv.EquiconPos = Many(4, i => Make("equ" + i).transform);
        inv.iconhand = new GUITexture[4]; inv.iconbag = new GUITexture[9];
        // The bag is switched on only after all of its arrays are set.
        On(bag);
        return inv;
    }
}

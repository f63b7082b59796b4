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

public abstract class GameTest : IDisposable
{
    // The game's static fields as a fresh start has them: each test is a new start of the game.
    static readonly List<KeyValuePair<FieldInfo, object>> statics = typeof(PrivateStatus).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Host.Reset();
        foreach (var s in statics) s.Key.SetValue(null, s.Value);
    }
    public void Dispose() { Host.Reset(); }

    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }
    protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // An object built inactive, so that its scripts wake up only once the test has set the fields
    // the editor would set (On(go) wakes it).
    protected static GameObject Off(string name, params Type[] types)
    {
        var go = new GameObject(name);
        go.active = false;
        foreach (var t in types) go.AddComponent(t);
        return go;
    }
    protected static GameObject On(GameObject go) { go.SetActive(true); return go; }

    protected static Camera MainCamera(Vector3 at)
    {
        var cam = Make("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = at;
        return cam.camera;
    }

    // What the level scenes share: the bag (SelectInventory on "MoveControl"), the HUD's loader, the
    // camera with its spring, "Main Cameranear", and the hero prefab (SelectID 1) with its sticks.
    protected static Transform HeroPrefab(int selectID, Type init = null)
    {
        var hero = Off("Hero" + selectID, typeof(NetworkView), typeof(CharacterController), typeof(Animation),
            typeof(PrivateStatus), typeof(tuifan1), typeof(playai), typeof(NetworkInterpolatedTransform),
            typeof(ThirdPersonController), typeof(ThirdPersonPlayerAnimation), typeof(alljoy), init ?? typeof(ThirdPersonNetworkInit));
        hero.tag = "Player";
        hero.GetComponent<PrivateStatus>().SelectID = selectID;
        var joy = hero.GetComponent<alljoy>();
        joy.moveJoy = Host.Prefab(Stick(typeof(Joystick), new Rect(20, 20, 100, 100)));
        joy.jumpjoy = Host.Prefab(Stick(typeof(Joysticks), new Rect(380, 20, 60, 60)));
        joy.attackjoy = Host.Prefab(Stick(typeof(Joysticks), new Rect(380, 100, 60, 60), typeof(attackshow)));
        joy.skill1joy = Host.Prefab(Stick(typeof(Joysticks), new Rect(300, 20, 50, 50), typeof(dunshow)));
        joy.skill2joy = Host.Prefab(Stick(typeof(Joysticks), new Rect(300, 80, 50, 50), typeof(chongshow)));
        joy.skill3joy = Host.Prefab(Stick(typeof(Joysticks), new Rect(300, 140, 50, 50), typeof(zhuanshow)));
        return Host.Prefab(hero).transform;
    }
    protected static GameObject Stick(Type type, Rect inset, params Type[] more)
    {
        var go = Off(type.Name, typeof(GUITexture));
        go.guiTexture.pixelInset = inset;
        go.AddComponent(type);
        foreach (var t in more) go.AddComponent(t);
        return go;
    }
    protected static SpringFollowCamera2 LevelScene()
    {
        var cam = MainCamera(new Vector3(0, 5, -10));
        cam.transform.LookAt(Vector3.zero);
        Make("Main Cameranear");
        Bag();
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

    protected static T[] Many<T>(int n, Func<int, T> make) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = make(i); return a; }

    // The item maker (enough for the sword and shield 110111 of the first save) and the bag
    // (SelectInventory on "MoveControl") with its gear slots.
    protected static SelectInventory Bag()
    {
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
        inv.trans = inv;
        inv.liang = Make("liang").transform; inv.liangred = Make("liangred").transform;
        inv.Invpre = new GameObject[0]; inv.Equpre = new GameObject[4];
        inv.EquiconPos = Many(4, i => Make("equ" + i).transform);
        inv.iconhand = new GUITexture[4]; inv.iconbag = new GUITexture[9];
        On(bag);
        return inv;
    }
}

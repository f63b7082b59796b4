// The companion (the other hero, led by FollowerAI), the pet (FollowerAIPet) and the follow and
// attack commands, run from SpawnPrefab2 in a field scene (level 9).
using System;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the three hero prefabs and the field through Field, loads level 9 with Play,
/// then moves the hero and the enemy, feeds triggers and clicks the pause menu's buttons through
/// Host, and checks hit points, the last attacker (pnumber), animations and the debug text.
/// </summary>
public class CompanionTests : GameTest
{
    /// <summary>
    /// Templates made by BuildPrefabs and handed to the spawner; the copies that spawn are found by
    /// type in Play and kept in the fields below.
    /// </summary>
    Transform heroPrefab, matePrefab, petPrefab;
    ThirdPersonStatus hero;
    /// <summary>
    /// Stays null when SpawnPrefab2.cooper is left false, as in the pet test, which asserts exactly
    /// that.
    /// </summary>
    FollowerAI mate;
    FollowerAIPet pet;
    /// <summary>
    /// The field's one enemy, placed 30 units ahead when the scene is built; each test moves it
    /// into or out of reach.
    /// </summary>
    EnemyDamage foe;
    DebugText deb;
    Pause pause;

    /// <summary>
    /// Static fields keep their values from one test to the next, so each test starts with no
    /// companion and no pet, the attack and minimap flags on and level 0; SelectP 1 makes hero 1
    /// the player's hero.
    /// </summary>
    public CompanionTests()
    {
        SpawnPrefab2.cooper = SpawnPrefab2.cooperdie = false; SpawnPrefab2.PetSelect = 0;
        qiuai.objs = null; qiuai.oang = 180; Pause.fattack = Pause.minimap = true; LevelStatus.leve = 0;
        PlayerPrefs.SetInt("SelectP", 1);
    }

    // The enemy's AI, which takes the stun of each hit (ApplyD).
    public class Minion : MonoBehaviour { public void ApplyD(float d) { } }

    static GameObject Go(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g;
    }
    // A script on an object of its own, its fields set as the editor would before it wakes.
    static T Put<T>(string name, Action<T> set = null, Transform parent = null, string tag = "Untagged") where T : Component
    {
        var g = Go(name, parent);
        g.tag = tag;
        // The object is inactive while the component is added and set is run, so its Awake and
        // OnEnable wait until it is reactivated, and then see the fields already filled in.
        g.SetActive(false);
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        g.SetActive(true);
        return c;
    }
    // Every empty object, transform, text, bar or panel field of a UI script gets an object.
    static T Wire<T>(T c) where T : Component
    {
        // Only public instance fields that are still null get filled, so anything set before Wire
        // is kept; each array gets five objects, e.g. a GameObject[] field FLobj becomes FLobj0 to
        // FLobj4, which the Pause setup indexes at 0 and 1.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
        {
            var t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(c, Go(f.Name));
            else if (t == typeof(GameObject[])) f.SetValue(c, Enumerable.Range(0, 5).Select(i => Go(f.Name + i)).ToArray());
            else if (t == typeof(Transform)) f.SetValue(c, Go(f.Name).transform);
            else if (t == typeof(Transform[])) f.SetValue(c, Enumerable.Range(0, 5).Select(i => Go(f.Name + i).transform).ToArray());
            else if (t == typeof(SpriteText) || t == typeof(UIProgressBar) || t == typeof(UIPanelManager)) f.SetValue(c, Go(f.Name).AddComponent(t));
        }
        return c;
    }
    static void Button(GameObject g, MonoBehaviour script, string method)
    {
        var b = g.AddComponent<UIButton>();
        // The UIButton calls the named method on the script when clicked, which Click below
        // triggers.
        b.scriptWithMethodToInvoke = script; b.methodToInvoke = method;
    }
    static GameObject Prefab(string name, params Type[] types)
    {
        var g = Go(name);
        // Components are added while the template is inactive, so none of them runs on the
        // template itself.
        g.SetActive(false);
        foreach (var t in types) g.AddComponent(t);
        return g;
    }
    // A hero as its prefab holds it: the body, its status and sounds, and a trigger child.
    static GameObject Body(string name, int id, string tag, params Type[] types)
    {
        // The four body components come first, followed by the extra types in the order given.
        var g = Prefab(name, new[] { typeof(CharacterController), typeof(Animation), typeof(AudioSource), typeof(NetworkView) }.Concat(types).ToArray());
        g.tag = tag;
        // Each block runs only if the body carries that component; the sound arrays are sized but
        // their clips stay null.
        var s = g.GetComponent<playersound>();
        if (s != null) { s.walkSounds = new AudioClip[0]; s.attacksounds = new AudioClip[1]; s.punchSounds = new AudioClip[5]; }
        var ps = g.GetComponent<PrivateStatus>();
        // The id becomes SelectID: 1 for the hero and 2 for the heroine, which the first test
        // checks; the wolf carries PrivateStatusPet and gets no id.
        if (ps != null) { ps.SelectID = id; ps.struckSounds = new AudioClip[1]; }
        var pp = g.GetComponent<PrivateStatusPet>();
        if (pp != null) pp.struckSounds = new AudioClip[1];
        return g;
    }

    void BuildPrefabs()
    {
        var combo = Prefab("hitsss", typeof(hitsss));
        var hero = Body("Hero", 1, "Player", typeof(PrivateStatus), typeof(ThirdPersonStatus), typeof(tuifan1), typeof(playersound));
        hero.GetComponent<ThirdPersonStatus>().hitsssobject = Host.Prefab(combo);
        // The hero's qiuai child is a trigger sphere that places the biao marker; the
        // attack-command test feeds it the foe's collider.
        var eye = Go("qiuai", hero.transform);
        eye.AddComponent<SphereCollider>().isTrigger = true;
        var q = eye.AddComponent<qiuai>();
        q.biao = Host.Prefab(Prefab("biao")).transform;
        q.Status = hero.GetComponent<PrivateStatus>();
        heroPrefab = Host.Prefab(hero).transform;

        // The heroine carries all five AI attack scripts; which one ends up enabled follows the
        // item saved under PE32, as the weapon tests check.
        var mate = Body("Heroine", 2, "Player", typeof(PrivateStatus), typeof(FollowerAI), typeof(FollowAIAnimation), typeof(WeaponSelect),
            typeof(Attack_Box1), typeof(Attack_Jiandun1), typeof(Attack_Shuangdao1), typeof(Attack_Dajian1), typeof(Attack_Hammer1),
            typeof(tuifan1), typeof(playersound));
        var ws = mate.GetComponent<WeaponSelect>();
        // Every Transform field of WeaponSelect gets its own child of the heroine, so mounts such
        // as BackWeapon exist when the worn weapon is attached.
        foreach (var f in typeof(WeaponSelect).GetFields().Where(f => f.FieldType == typeof(Transform)))
            f.SetValue(ws, Go(f.Name, mate.transform).transform);
        ws.Hair = Go("Hair", mate.transform);
        ws.leftTrail = Go("leftTrail", mate.transform); ws.leftTrail.AddComponent<TrailRenderer>();
        ws.rightTrail = Go("rightTrail", mate.transform); ws.rightTrail.AddComponent<TrailRenderer>();
        var ear = Go("qiuai1", mate.transform);
        ear.AddComponent<SphereCollider>().isTrigger = true;
        // The qiuai1 trigger is linked to the heroine's FollowerAI; Meet puts the hero inside it.
        ear.AddComponent<qiuai1>().follower = mate.GetComponent<FollowerAI>();
        matePrefab = Host.Prefab(mate).transform;

        petPrefab = Host.Prefab(Body("Wolf", 0, "Player", typeof(PrivateStatusPet), typeof(FollowerAIPet), typeof(FollowAIAnimationPet),
            typeof(tuifanPet), typeof(playersound))).transform;
    }

    // Level 9, a field: the spawner, the UI that the heroes report to, the bag (MoveControl), the
    // item maker, the effect pools, the pause menu and one enemy 30 units ahead of the spawn.
    void Field()
    {
        // The templates must exist before the scene callback runs, since the spawner set up inside
        // it reads heroPrefab, matePrefab and petPrefab.
        BuildPrefabs();
        // The callback builds level 9's objects; Play loads the level, and the pet test loads it a
        // second time to check what spawns then.
        Host.Scene(9, null, () =>
        {
            Go("Main Cameranear"); Go("MapCamera");
            Go("GUICamera").AddComponent<Camera>();
            Put<UIControlLoader>("UI", u => { u.tou = new GameObject[1]; u.XPobj = new GameObject[1]; });
            Put<HeroAvatar>("HeroAvatar", h => Wire(h));
            Put<ComboPoints>("Combo", c => Wire(c));
            // The effect, text and bar pools get 50, 6 and 3 default entries.
            Put<EffectGamepool>("Effects", p => p.EffectP = Enumerable.Range(0, 50).Select(i => new EffectSS()).ToArray());
            Put<EffectFontpool>("Fonts", p => p.EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS()).ToArray());
            Put<EffectXuetiaopool>("Bars", p => { p.hpObj = new classHP(); p.EffectP = Enumerable.Range(0, 3).Select(i => new EffectSSSs()).ToArray(); });
            var icon = Prefab("icon", typeof(UIButton), typeof(iconfollow));
            var f = icon.GetComponent<iconfollow>();
            f.iconbag = new GUITexture[9]; f.iconcang = new GUITexture[9]; f.iconGUI = new GUITexture[5];
            Host.Prefab(icon);
            Put<Inventorymaker>("Inventorymaker", m =>
            {
                m.loot = new InventoryItem(); m.midlName = new[] { "精良" }; m.backName = new[] { "" };
                // Every Mesh[], Material[] and GameObject[] field of the item maker gets one
                // element: the EZicon fields get the icon template, the other GameObject arrays
                // one empty slot.
                foreach (var a in typeof(Inventorymaker).GetFields())
                    if (a.FieldType == typeof(Mesh[])) a.SetValue(m, new[] { new Mesh() });
                    else if (a.FieldType == typeof(Material[])) a.SetValue(m, new[] { new Material() });
                    else if (a.FieldType == typeof(GameObject[])) a.SetValue(m, a.Name.StartsWith("EZicon") ? new[] { icon } : new GameObject[1]);
            });
            Put<SelectInventory>("MoveControl", s =>
            {
                // Wire runs first, then trans is pointed at the script itself and the listed
                // arrays replace whatever Wire made.
                Wire(s); s.trans = s; s.Invpre = new GameObject[0];
                s.iconbag = new GUITexture[9]; s.iconhand = new GUITexture[4];
            });
            deb = Put<DebugText>("DebugText", d => Wire(d));
            var cs = Put<conScript>("conScript");
            pause = Put<Pause>("Pause", p =>
            {
                Wire(p); p.CS = cs;
                // FLobj[1] calls folowON and FLobj[0] calls folowOFF; the tests click FLobj[1] to
                // call the companion back and FLobj[0] to send it at the enemy.
                Button(p.FLobj[1], p, "folowON"); Button(p.FLobj[0], p, "folowOFF");
            });
            foe = Put<EnemyDamage>("Enemy", e => { e.hpObj = new classHP(); e.hitPoints = 200; e.gameObject.AddComponent<CharacterController>(); e.gameObject.AddComponent<NetworkView>(); e.gameObject.AddComponent<Minion>(); }, null, "Enemy");
            foe.transform.position = new Vector3(0, 0, 30);
            Put<SpawnPrefab2>("Spawn", s => { s.playerPrefab1 = heroPrefab; s.followPrefab2 = matePrefab; s.PetPrefab = new[] { petPrefab }; });
        });
    }

    /// <summary>
    /// Returns the first object of that type, or null when there is none, which is how the pet test
    /// sees that no companion spawned.
    /// </summary>
    static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    // Loads the field with hero 1 as the player's hero, and finds who spawned.
    void Play()
    {
        Field();
        Host.LoadLevel(9);
        // 0.2 s lets the spawner place the hero, the companion and the pet before they are looked
        // up.
        Host.Run(0.2f);
        hero = Find<ThirdPersonStatus>(); mate = Find<FollowerAI>(); pet = Find<FollowerAIPet>();
    }
    // The hero stays inside the companion's trigger (qiuai1), as it does at the spawn.
    void Meet(Component other) { Host.TriggerStay(mate.transform.Find("qiuai1").gameObject, other.collider); }
    /// <summary>
    /// One frame after the click lets the method it called take effect before the test asserts.
    /// </summary>
    static void Click(GameObject button) { button.GetComponent<UIButton>().Click(); Host.Frame(); }
    static float Gap(Component a, Component b) { return Vector3.Distance(a.transform.position, b.transform.position); }
    /// <summary>
    /// Heroes carry PrivateStatus and the pet carries PrivateStatusPet; the id is compared with
    /// foe.pnumber to see who struck last.
    /// </summary>
    int Id(Component c) { return c.GetComponent<PrivateStatus>() != null ? c.GetComponent<PrivateStatus>().playerID : c.GetComponent<PrivateStatusPet>().playerID; }

    [Fact]
    public void TheCompanionFollowsCatchesUpAndFightsWithTheOtherHerosWeapon()
    {
        SpawnPrefab2.cooper = true;
        // Item 131050 in the heroine's slot, with her dajian skill learned, should mount the
        // greatsword and enable Attack_Dajian1.
        PlayerPrefs.SetInt("PE32", 131050);
        PlayerPrefs.SetInt("2dajian0", 1);
        Play();
        Assert.Equal(2, mate.GetComponent<PrivateStatus>().SelectID);
        Meet(hero);
        Host.Run(2.5f);
        var ws = mate.GetComponent<WeaponSelect>();
        Assert.Equal("makeditem1131050", ws.BackWeapon.GetChild(0).name);
        Assert.True(mate.GetComponent<Attack_Dajian1>().enabled);
        Assert.False(mate.GetComponent<Attack_Box1>().enabled);

        // 20 units behind, the companion should run but still trail by 10 to 17 after 2 s; from
        // 100 units behind it should close to within 3 after 5 s.
        hero.transform.position = new Vector3(0, 0, -20);
        Host.Run(2f);
        Assert.True(mate.animation.IsPlaying("run"));
        Assert.InRange(Gap(mate, hero), 10, 17);
        hero.transform.position = new Vector3(0, 0, -100);
        Host.Run(5f);
        Assert.InRange(Gap(mate, hero), 0, 3);

        // 3 units ahead of the companion the foe is in reach; a strike drops its hit points and
        // records the companion's id.
        foe.transform.position = mate.transform.position + new Vector3(0, 0, 3);
        Host.Run(1.5f);
        Assert.InRange(foe.hitPoints, 1, 999);
        Assert.Equal(Id(mate), foe.pnumber);
        Assert.Empty(Host.Errors);
    }

    // Every attack script of the companion hits with the weapon it wears (no weapon: the fists);
    // each strike's sound goes to playersound with its index.
    [Theory]
    [InlineData(0, "", typeof(Attack_Box1))]
    [InlineData(111050, "", typeof(Attack_Jiandun1))]
    [InlineData(121050, "2shuangjian0", typeof(Attack_Shuangdao1))]
    [InlineData(141050, "2juchui0", typeof(Attack_Hammer1))]
    public void EachWeaponTheCompanionWearsHitsTheEnemy(int item, string skill, Type attack)
    {
        SpawnPrefab2.cooper = true;
        PlayerPrefs.SetInt("PE32", item);
        if (skill != "") PlayerPrefs.SetInt(skill, 1);
        Play();
        Meet(hero);
        Host.Run(2.5f);
        Assert.True(((Behaviour)mate.GetComponent(attack)).enabled);
        foe.transform.position = mate.transform.position + mate.transform.forward * 1.5f;
        Host.Run(1.5f);
        Assert.Equal(Id(mate), foe.pnumber);
        Assert.InRange(foe.hitPoints, 1, 999);
        // Its skills answer its own AI, not the skill buttons that the player holds.
        mate.GetComponent<PrivateStatus>().nuqi = 100;
        // With the foe far off and full rage, the player's static skill buttons must not start the
        // companion's xuli or changzhuan animations.
        foe.transform.position = new Vector3(0, 0, 300);
        alljoy.skill2Button = alljoy.skill3Button = true;
        Host.Run(0.5f);
        Assert.False(mate.animation.IsPlaying("xuli") || mate.animation.IsPlaying("changzhuan"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePetFollowsFightsOnTheAttackButtonAndDiesForGood()
    {
        SpawnPrefab2.PetSelect = 1;
        Play();
        // Only the pet was selected, so no companion spawned.
        Assert.Null(mate);
        Host.Run(2.5f);
        Assert.Same(hero.transform, pet.Ftarget);
        Assert.True(pause.gensui.active && pause.FLobj[0].active);
        hero.transform.position = new Vector3(0, 0, -20);
        Host.Run(3f);
        Assert.InRange(Gap(pet, hero), 0, 5);

        // FLobj[0] sends the pet at the enemy 3 units behind it; 2 s later the pet should have hit
        // it.
        foe.transform.position = pet.transform.position + new Vector3(0, 0, -3);
        Click(pause.FLobj[0]);
        Host.Run(2f);
        Assert.Equal(Id(pet), foe.pnumber);
        Assert.InRange(foe.hitPoints, 1, 999);

        // Killed as it runs at the enemy again, 4 to 8 units from the hero, the pet walks no more.
        foe.transform.position = hero.transform.position + new Vector3(0, 0, 12);
        Host.Run(1.3f);
        // A blow far above any hit-point total kills the pet; PetSelect then drops to 0.
        pet.SendMessage("ApplyDamage", new[] { foe.playerID, 100000, 4 });
        Host.Frame();
        Assert.False(pet.animation.IsPlaying("walk"));
        Assert.Equal(0, SpawnPrefab2.PetSelect);
        // Calling a dead partner back shows the death message in the debug text.
        Click(pause.FLobj[1]);
        Host.Frame();
        Assert.Equal("你的搭档已经死亡。", deb.tex.Text);
        Assert.Empty(Host.Errors);
        // After reloading the level with PetSelect at 0, no pet spawns.
        Host.LoadLevel(9);
        Host.Run(0.2f);
        Assert.Null(Find<FollowerAIPet>());
    }

    [Fact]
    public void FollowCallsTheCompanionBackAttackSendsItAtTheHerosTargetAndADeadOneIsReported()
    {
        SpawnPrefab2.cooper = true;
        PlayerPrefs.SetInt("PE32", 131050);
        PlayerPrefs.SetInt("2dajian0", 1);
        Play();
        Meet(hero);
        Assert.Same(hero.transform, mate.Ftarget);
        Host.Run(2.5f);
        Click(pause.FLobj[1]);
        // The follow command sets flt and swaps the buttons: attack shown, follow hidden.
        Assert.True(mate.flt && pause.FLobj[0].active && !pause.FLobj[1].active);
        hero.transform.position = new Vector3(0, 0, -20);
        // While following, the companion stays within 5 units of the hero and leaves the nearby
        // foe untouched.
        foe.transform.position = new Vector3(0, 0, -13);
        Host.Run(4f);
        Assert.InRange(Gap(mate, hero), 0, 5);
        Assert.Equal(1000, foe.hitPoints);

        var eye = hero.transform.Find("qiuai").gameObject;
        // A foe that enters and then leaves the hero's trigger sends the biao marker down to y
        // -1000.
        Host.TriggerStay(eye, foe.collider); Host.TriggerExit(eye, foe.collider); Host.Frame();
        Assert.Equal(-1000, GameObject.Find("biao(Clone)").transform.position.y);  // a foe that walks out loses the marker
        // The hero has run on, out of the companion's 5 units, when the attack is ordered: the
        // companion stops following and fights the enemy.
        hero.transform.position = new Vector3(0, 0, -40);
        // The hero is now 40 units off, out of the companion's 5-unit follow range, so the attack
        // order makes the foe its target and it fights instead of following.
        foe.transform.position = mate.transform.position + new Vector3(0, 0, 3);
        Host.Run(0.1f);
        Host.TriggerStay(eye, foe.collider);
        Click(pause.FLobj[0]);
        Assert.Same(foe.transform, mate.target);
        Host.Run(3f);
        Assert.Equal(Id(mate), foe.pnumber);
        Assert.InRange(foe.hitPoints, 1, 999);

        // After the companion is killed, 7 s pass before the follow command is clicked, which
        // shows the death message and makes its text visible.
        mate.SendMessage("ApplyDamage", new[] { foe.playerID, 100000, 4 });
        Host.Run(7f);
        Click(pause.FLobj[1]);
        Host.Frame();
        Assert.Equal("你的搭档已经死亡。", deb.tex.Text);
        Assert.True(deb.tex.gameObject.active);
        Assert.Empty(Host.Errors);
    }
}

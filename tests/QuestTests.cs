// The daily NPC quests, the main quest and the quest log (issue 13).
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a hero, NPCs and panels in code, taps NPCs and presses buttons. It then checks
/// quest states saved in PlayerPrefs, which mark an NPC shows and the texts the panels list. Each
/// test ends with NoErrors.
/// </summary>
public class QuestTests : GameTest
{
    static GameObject[] Marks(GameObject npc) { return new[] { Child("m0", npc), Child("m1", npc), Child("m2", npc) }; }
    /// <summary>
    /// Shown gives the index of the single active mark, or -1 when none or several are active. For
    /// example, only m1 active gives 1.
    /// </summary>
    static int Shown(GameObject[] marks) { return marks.Count(m => m.active) == 1 ? System.Array.FindIndex(marks, m => m.active) : -1; }
    static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<SpriteText>().Text; }
    /// <summary>
    /// A tap is a mouse-down on the NPC followed by 1.5 s of frames.
    /// </summary>
    static void Tap(GameObject npc) { npc.SendMessage("OnMouseDown"); Host.Run(1.5f); }
    static void Click(UIButton b) { b.Click(); Host.Run(0.2f); }
    /// <summary>
    /// Press wires a fresh button to the named method of s and clicks it, as the editor's buttons
    /// do.
    /// </summary>
    static void Press(MonoBehaviour s, string m) { var b = Add<UIButton>("button"); b.scriptWithMethodToInvoke = s; b.methodToInvoke = m; Click(b); }

    // The selected hero (SelectP 1) one unit from the NPCs, with the HUD, bag, combo board, font
    // pool and UI loader that its scripts look up; the joystick overlay has shown the controls.
    static PrivateStatus Hero(out UIControlLoader loader)
    {
        PlayerPrefs.SetInt("SelectP", 1); moveshow.show = true;
        // The HUD scripts all sit on one object, which is activated only after every field is set,
        // together with the hero.
        var ui = Off("hud"); var bit = Make("bit"); var stars = Make("stars");
        var text = ui.AddComponent<SpriteText>(); var bar = ui.AddComponent<UIProgressBar>();
        var combo = ui.AddComponent<ComboPoints>(); combo.numObj = Make("num"); combo.PointText = Add<SpriteText>("points");
        var ha = ui.AddComponent<HeroAvatar>();
        ha.man = ha.wom = ha.PetKuang = bit; ha.Panel = bit.transform; ha.PetTouxiang = new GameObject[0];
        ha.UIPM = Add<UIPanelManager>("hudpanels"); ha.Leveltext = ha.shuxingText = ha.hptext = ha.Soultext = text; ha.jingyan = ha.xuetiao = ha.nuqi = bar;
        // Five empty StarObj slots, and one object repeated as all five stars.
        ha.Starpre = new[] { Make("star") }; ha.StarObj = new GameObject[5]; ha.star = Enumerable.Repeat(stars, 5).ToArray();
        var bag = ui.AddComponent<SelectInventory>(); bag.liang = bag.liangred = bit.transform; bag.Equpre = new GameObject[4]; bag.Invpre = new GameObject[0];
        var fonts = ui.AddComponent<EffectFontpool>(); fonts.EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS()).ToArray();
        loader = ui.AddComponent<UIControlLoader>(); loader.tou = new GameObject[1]; loader.XPobj = new GameObject[1];
        var furnace = ui.AddComponent<Furnace>(); furnace.enabled = false; furnace.Soulnum = text;
        // The hero stands one unit along z from the origin, where the NPCs stand.
        var ps = StatusHero(); ps.transform.position = new Vector3(0, 0, 1);
        ui.active = true; ps.gameObject.active = true;
        return ps;
    }

    // An NPC at the origin facing the hero, whose taps open the panels of the manager `panels`.
    static NPCui2 Npc(string name, string panels, int taskId)
    {
        var npc = Off(name); npc.AddComponent<Animation>();
        // Both panel names name the same manager, which DailyBoard and the main-quest test create
        // with that object name.
        var n = npc.AddComponent<NPCui2>(); n.panduan = 3; n.TaskID = taskId; n.PanaelName1 = n.PanaelName2 = panels;
        return n;
    }

    // ---- job 1: the town's quest board, three NPCs giving quests 1 to 3 (Taskwork's UI21, UI22
    // and UI2), the quest panel with one list per state and its button (TaskNum), hidden until an
    // NPC brings it in.
    class Board { public Taskwork work; public NPCui2[] npcs; public GameObject[][] marks; public GameObject panel; public UIScrollList[] lists; public UIListItem button; public PrivateStatus ps; }

    static Board DailyBoard()
    {
        UIControlLoader loader; var b = new Board(); b.ps = Hero(out loader);
        LevelStatus.leve = 5;  // the rewards' experience is 60, 100 or 40 a level
        b.npcs = new NPCui2[3]; b.marks = new GameObject[3][];
        // NPC i + 1 carries quest i + 1 and an NPCicon with the same id, plus its three marks. It
        // is activated as soon as it is wired.
        for (int i = 0; i < 3; i++)
        {
            b.npcs[i] = Npc("npc" + (i + 1), "UIPanelManagerTask", i + 1);
            var icon = b.npcs[i].gameObject.AddComponent<NPCicon>(); icon.NPCID = i + 1; icon.fuhao = b.marks[i] = Marks(b.npcs[i].gameObject);
            b.npcs[i].gameObject.active = true;
        }
        // The manager's name is the one the NPCs were given as their panel name.
        var manager = Make("UIPanelManagerTask"); manager.AddComponent<UIPanelManager>();
        b.panel = Child("taskpanel", manager);
        var item = Make("TaskText"); Child("control_textTask", item).AddComponent<SpriteText>();
        b.lists = new UIScrollList[4];
        // There is one list per quest state. Each clones the TaskText item, whose control_textTask
        // child ListText reads.
        for (int i = 0; i < 4; i++)
        {
            b.lists[i] = Child("list" + i, b.panel).AddComponent<UIScrollList>();
            b.lists[i].prefabItems = new[] { new PrefabListItem { item = item } };
        }
        var qt = b.panel.AddComponent<TaskQuedingText>(); qt.UIList = b.lists; qt.touxiang = Marks(b.panel);
        b.work = Make("ui").AddComponent<Taskwork>();
        b.work.UIPtask = manager.GetComponent<UIPanelManager>(); b.work.TaskQT = qt;
        // The three NPC fields map UI21 to quest 1, UI22 to quest 2 and UI2 to quest 3.
        b.work.UI21 = b.npcs[0]; b.work.UI22 = b.npcs[1]; b.work.UI2 = b.npcs[2];
        var button = Off("queding"); button.transform.parent = b.panel.transform;
        b.button = button.AddComponent<UIListItem>();
        var tn = button.AddComponent<TaskNum>(); tn.UIlist = b.button; tn.TaskQT = qt; qt.TN = tn;
        button.active = true;
        // After 0.2 s of start-up the whole panel is hidden, so a tap must bring it back.
        Host.Run(0.2f);
        b.panel.SetActiveRecursively(false);
        return b;
    }

    /// <summary>
    /// This reads the first cloned item's text in the list for a state. The offer is read from list
    /// 0 and the hand-in from list 2.
    /// </summary>
    static string ListText(Board b, int state) { return Text(b.lists[state].gameObject, "Mover/TaskText(Clone)/control_textTask"); }

    [Fact]
    public void DailyQuestsAreAcceptedDoneHandedInAndOpenAgainOnANewDay()
    {
        var b = DailyBoard();
        // An untouched quest shows mark 0.
        Assert.Equal(0, Shown(b.marks[0]));
        // The tap opens the panel with the offer, and the button is set to isGetTask10. Clicking
        // it saves Task1 as 1, hides the panel and switches to mark 1.
        Tap(b.npcs[0].gameObject);
        Assert.True(b.panel.active);
        Assert.StartsWith("这里的不死生物实在是太多了", ListText(b, 0));
        Assert.Equal("isGetTask10", b.button.methodToInvoke);
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("Task1"));
        Assert.False(b.panel.active);
        Assert.Equal(1, Shown(b.marks[0]));

        // With 20 kills saved under 1Taskkill, the next tap moves Task1 to 2 and the button to
        // isGetTask12.
        PlayerPrefs.SetInt("1Taskkill", 20);
        Tap(b.npcs[0].gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("Task1"));
        Assert.Equal("isGetTask12", b.button.methodToInvoke);
        // Handing in must pay 200 gold, bring experience to 350 and set state 3, after which no
        // mark shows.
        Click(b.button);
        Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(350, b.ps.GetComponent<ThirdPersonStatus>().Experience);
        Assert.Equal(3, PlayerPrefs.GetInt("Task1"));
        Assert.Equal(-1, Shown(b.marks[0]));

        // Quest 3 is accepted and handed in at once. Its pay brings gold from 200 to 250.
        Tap(b.npcs[2].gameObject);
        Click(b.button);
        Tap(b.npcs[2].gameObject);
        Assert.StartsWith("哈,欢迎回来", ListText(b, 2));
        Click(b.button);
        Assert.Equal(250, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(3, PlayerPrefs.GetInt("Task3"));

        // TaskDay moves to the next day, wrapping 28 back to 1: 28 % 28 + 1 = 1, and 5 % 28 + 1 =
        // 6.
        PlayerPrefs.SetInt("TaskDay", PlayerPrefs.GetInt("TaskDay") % 28 + 1);
        // The tap on the new day must reset quests 1 and 3 to 0 and offer quest 1 again.
        Tap(b.npcs[0].gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("Task1") + PlayerPrefs.GetInt("Task3"));
        Assert.Equal("isGetTask10", b.button.methodToInvoke);
        NoErrors();
    }

    // Quest 2: a boss flag left from before is cleared on accepting; the boss then completes it.
    [Fact]
    public void AcceptingQuestTwoClearsTheHerosBossFlagAndItsHandInPaysABloodStone()
    {
        var b = DailyBoard();
        Tap(b.npcs[1].gameObject);
        // The flag is set between the tap and the accept, so only the accept can clear it.
        PlayerPrefs.SetInt("1killboss", 1);
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("Task2"));
        Assert.Equal(0, PlayerPrefs.GetInt("1killboss"));

        // With the flag set again, the next tap moves quest 2 to its hand-in. That pays one blood
        // stone and 200 gold, and leaves no mark.
        PlayerPrefs.SetInt("1killboss", 1);
        Tap(b.npcs[1].gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("Task2"));
        Assert.StartsWith("哟，竟然活着回来了", ListText(b, 2));
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("ChaBStone"));
        Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(-1, Shown(b.marks[1]));
        NoErrors();
    }

    // ---- job 2, the main quest: MainTask's tables hold "title<i>", "npc<i>", "man<i>" and i * 10 gold
    // for the index i = chapter * 10 + step.
    static MainTask Tables(GameObject on)
    {
        var mt = on.AddComponent<MainTask>();
        // Each table has 108 entries, so every index up to 107 is valid. Entry i holds its key
        // plus i, i * 10 gold and i experience, with no blood stones; index 11 gives "title11" and
        // 110 gold.
        System.Func<string, string[]> texts = k => Enumerable.Range(0, 108).Select(i => k + i).ToArray();
        mt.textTitle = texts("title"); mt.mainNPC = texts("npc"); mt.sainNPC = texts("back"); mt.textPlayerMan = texts("man"); mt.textPlayerWom = texts("woman");
        mt.GoldNum = Enumerable.Range(0, 108).Select(i => i * 10).ToArray(); mt.ExpNum = Enumerable.Range(0, 108).ToArray(); mt.BloodNum = new int[108];
        mt.JiangLiID = new[] { 902002 }; mt.useST = new SpriteText[3]; mt.touicon = new[] { Make("t0"), Make("t1"), Make("t2") };
        return mt;
    }

    static GameObject Item(string name, string text) { var g = Make(name); Child(text, g).AddComponent<SpriteText>(); return g; }
    static UIListItem Answer(MainTask mt) { return mt.TaskListObj.transform.Find("Mover/TaskQuedinMain(Clone)").GetComponent<UIListItem>(); }

    [Fact]
    public void TheElderOffersEachMainStepQuedingSavesTheNextAndPaysItsRewardAndTheGateMovesItOn()
    {
        // Level 5 is registered with an empty builder, only so the town is the loaded level.
        Host.Scene(5, "town", () => { }); Host.LoadLevel(5);
        UIControlLoader loader; var ps = Hero(out loader);
        var manager = Make("UIPanelManagerMain"); var panel = Child("mainpanel", manager);
        loader.UIPMainTask = manager.AddComponent<UIPanelManager>();
        var answer = Item("TaskQuedinMain", "control_quedingMain");
        var ok = answer.AddComponent<UIListItem>(); ok.methodToInvoke = "Queding"; answer.AddComponent<TaskQuedingObj>().UIlist = ok;
        var list = Host.Prefab(Make("TaskMain list")).AddComponent<UIScrollList>();
        // The title, text and answer items, in that order, are the list's prefabs. Answer finds
        // the cloned answer under its Mover.
        list.prefabItems = new[] { Item("TaskBiaoti", "control_text"), Item("TaskTextMain", "control_textTaskMain"), answer }.Select(i => new PrefabListItem { item = i }).ToArray();
        var mt = Tables(Make("main")); mt.UICL = loader; mt.TaskList = list.gameObject; mt.TaskListPos = Child("pos", panel).transform;
        // The elder has quest id 0 and is flagged as a main-quest NPC. maintasknpc with npcid 1
        // drives its marks.
        var npc = Npc("elder", "UIPanelManagerMain", 0); npc.isMainTask = true;
        var mtn = npc.gameObject.AddComponent<maintasknpc>(); mtn.fuhao = Marks(npc.gameObject); mtn.npcid = 1; mtn.ui2 = npc; npc.MTN = mtn;
        npc.gameObject.active = true;
        Host.Run(0.2f);
        panel.SetActiveRecursively(false);
        // At the start the elder shows mark 1.
        Assert.Equal(1, Shown(mtn.fuhao));

        // The first tap shows index 11, i.e. chapter 1, step 1: "title11", "npc11" and "man11".
        Tap(npc.gameObject);
        Assert.True(panel.active);
        Assert.Equal("title11", Text(mt.TaskListObj, "Mover/TaskBiaoti(Clone)/control_text"));
        Assert.Equal("npc11", Text(mt.TaskListObj, "Mover/TaskTextMain(Clone)/control_textTaskMain"));
        Assert.Equal("man11", Text(mt.TaskListObj, "Mover/TaskQuedinMain(Clone)/control_quedingMain"));
        // Answering saves 901002 and shows step 12.
        Click(Answer(mt));
        Assert.Equal(901002, PlayerPrefs.GetInt("MainTask1"));
        Assert.Equal("title12", Text(mt.TaskListObj, "Mover/TaskBiaoti(Clone)/control_text"));
        // The second answer saves 902002, closes the panel, pays out to 220 gold and turns the
        // mark to 2.
        Click(Answer(mt));
        Assert.Equal(902002, PlayerPrefs.GetInt("MainTask1"));
        Assert.False(panel.active);
        Assert.Equal(220, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(2, Shown(mtn.fuhao));
        // At 902002 a further answer changes neither the step nor the gold.
        Tap(npc.gameObject);
        Click(Answer(mt));
        Assert.Equal(902002, PlayerPrefs.GetInt("MainTask1"));
        Assert.Equal(220, PlayerPrefs.GetInt("ChaMoney"));
        // With Normaltj set, two answers must move the quest to 903001 without paying.
        PlayerPrefs.SetInt("Normaltj", 1);
        Tap(npc.gameObject);
        Click(Answer(mt)); Click(Answer(mt));
        Assert.Equal(903001, PlayerPrefs.GetInt("MainTask1"));
        Assert.False(panel.active);
        Assert.Equal(220, PlayerPrefs.GetInt("ChaMoney"));

        // At 904002 with the hero at level 10, entering the starfall place must move the quest to
        // 904003.
        PlayerPrefs.SetInt("MainTask1", 904002); PlayerPrefs.SetInt("1Chalv", 10);
        var place = Make("starfall").AddComponent<MainTaskQiu>();
        Host.Frame();
        Host.TriggerEnter(place.gameObject, ps.collider);
        Assert.Equal(904003, PlayerPrefs.GetInt("MainTask1"));
        PlayerPrefs.SetInt("MainTask1", 909002);
        // The gate needs an intPiont child. Entering it at 909002 must move the quest to 909003
        // and save 31 as the level to load.
        var gate = Make("gate"); Child("intPiont", gate); var load = gate.AddComponent<Loadlevel>(); load.waiyu = true; load.Level = 31;
        Host.TriggerEnter(gate, ps.collider);
        Host.Frame();
        Assert.Equal(909003, PlayerPrefs.GetInt("MainTask1"));
        Assert.Equal(31, PlayerPrefs.GetInt("Loaded"));
        NoErrors();
    }

    // Step 903001, which the tutorial boss reaches, sends the player back to the elder: mark 0.
    [Fact]
    public void TheTutorialBossMovesTheMainQuestOnAndTheElderMarksTheReturn()
    {
        Host.Scene(29, "church", () => { }); Host.LoadLevel(29);
        PlayerPrefs.SetInt("SelectP", 1); PlayerPrefs.SetInt("MainTask1", 902002);
        // There are 37 effect slots and 30 pickup slots with empty entries, for the boss scripts
        // to draw from.
        var effects = Off("effects"); effects.AddComponent<EffectGamepool>().EffectP = Enumerable.Range(0, 37).Select(i => new EffectSS()).ToArray();
        var pickups = Off("pickups"); pickups.AddComponent<PickupGamepool>().PickupP = Enumerable.Range(0, 30).Select(i => new PickupSS()).ToArray();
        effects.active = pickups.active = true;
        var elder = Off("elder"); var mtn = elder.AddComponent<maintasknpc>(); mtn.fuhao = Marks(elder); mtn.npcid = 1; elder.active = true;
        Host.Frame();
        // At 902002 the elder shows mark 2.
        Assert.Equal(2, Shown(mtn.fuhao));
        // Within 0.2 s the boss helper must move the quest to 903001 and the elder's mark to 0.
        // Eight more seconds run its later frames, which must log no error.
        Make("boss", typeof(BoxCollider)).AddComponent<destroybossbodyHelp>();
        Host.Run(0.2f);
        Assert.Equal(903001, PlayerPrefs.GetInt("MainTask1"));
        Assert.Equal(0, Shown(mtn.fuhao));
        Host.Run(8f);
        NoErrors();
    }

    // ---- job 3: the quest log at chapter 3, with quest 1 under way and the check-in done.
    [Fact]
    public void TheQuestLogShowsEachChapterAndTheDailyQuestsProgress()
    {
        // At 903001 the log opens on chapter 2. Quest 1 is under way with 7 kills, and quest 3 is
        // handed in.
        PlayerPrefs.SetInt("SelectP", 1); PlayerPrefs.SetInt("MainTask1", 903001);
        PlayerPrefs.SetInt("Task1", 1); PlayerPrefs.SetInt("1Taskkill", 7); PlayerPrefs.SetInt("Task3", 3);
        var g = Off("log"); var log = g.AddComponent<MainTaskIcon>();
        log.MT = Tables(Make("main")); log.kuang = Make("frame").transform;
        log.TaskIcon = Enumerable.Range(0, 10).Select(i => Make("icon" + i)).ToArray();
        // The icons stand ten units apart along x, so the frame sits on icon 2 at x 20.
        for (int i = 0; i < 10; i++) log.TaskIcon[i].transform.position = new Vector3(i * 10, 5, 0);
        log.MtText = Enumerable.Range(0, 10).Select(i => "chapter" + i).ToArray();
        log.MTtext = Add<SpriteText>("text"); log.MTtexttishi = Add<SpriteText>("progress");
        log.anniu = new[] { Make("left").transform, Make("right").transform };
        // Opening moves the log up to Gpos[1] at y 300, and closing brings it back to y 0.
        log.Gpos = new[] { Make("down").transform, Make("up").transform }; log.Gpos[1].position = new Vector3(0, 300, 0);
        log.TaskPre = new[] { Make("main tab"), Make("side tab") };
        log.TaskList = Make("side list"); log.TaskListPos = Make("side pos").transform;
        // Six texts sit under the side list; t1 and t4 are checked.
        log.useST = Enumerable.Range(0, 6).Select(i => Child("t" + i, log.TaskList).AddComponent<SpriteText>()).ToArray();
        g.active = true;
        // The entry's MTicon id is 0, and its button calls GetTask on the log, so clicking it
        // shows chapter 0.
        var entry = Make("entry0"); entry.AddComponent<MTicon>().id = 0;
        var b = entry.AddComponent<UIButton>(); b.scriptWithMethodToInvoke = log; b.methodToInvoke = "GetTask";
        Host.Frame();

        Press(log, "OpenT");
        Assert.Equal(300, g.transform.position.y);
        Assert.Equal("chapter2", log.MTtext.Text);
        Assert.Equal("询问到达星辰坠落之地的方法. 0/1", log.MTtexttishi.Text);
        Assert.Equal(20, log.kuang.position.x);
        entry.SendMessage("OnMouseDown"); entry.SendMessage("OnMouseUp"); Host.Frame();
        Assert.Equal("chapter0", log.MTtext.Text);
        Assert.Equal("跟老者对话 .  1/1", log.MTtexttishi.Text);

        // you must show the side tab, whose t1 carries the saved kill count 7.
        Press(log, "you");
        Assert.True(log.TaskPre[1].active);
        Assert.Equal(" 已经击杀 7 个不死生物", Text(log.TaskListObj, "t1"));
        Assert.Equal("你必须等到明天才能领取奖励！\n", Text(log.TaskListObj, "t4"));
        // zuo must bring back the main tab on chapter 2, and CloseT must return the log to y 0.
        Press(log, "zuo");
        Assert.True(log.TaskPre[0].active && !log.TaskPre[1].active);
        Assert.Equal("chapter2", log.MTtext.Text);
        Press(log, "CloseT");
        Assert.Equal(0, g.transform.position.y);
        NoErrors();
    }
}

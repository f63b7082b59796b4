// The daily NPC quests, the main quest and the quest log (issue 13).
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    static GameObject Off(string name) { var g = new GameObject(name); g.active = false; return g; }
    static GameObject Child(string name, GameObject parent) { var g = new GameObject(name); g.transform.parent = parent.transform; return g; }
    static GameObject[] Marks(GameObject npc) { return new[] { Child("m0", npc), Child("m1", npc), Child("m2", npc) }; }
    static int Shown(GameObject[] marks) { return marks.Count(m => m.active) == 1 ? System.Array.FindIndex(marks, m => m.active) : -1; }
    static string Text(GameObject root, string path) { return root.transform.Find(path).GetComponent<SpriteText>().Text; }
    static void Tap(GameObject npc) { npc.SendMessage("OnMouseDown"); Host.Run(1.5f); }
    static void Click(UIButton b) { b.Click(); Host.Run(0.2f); }
    static void Press(MonoBehaviour s, string m) { var b = Add<UIButton>("button"); b.scriptWithMethodToInvoke = s; b.methodToInvoke = m; Click(b); }

    // The selected hero (SelectP 1) one unit from the NPCs, with the HUD, bag, combo board, font
    // pool and UI loader that its scripts look up.
    static PrivateStatus Hero(out UIControlLoader loader)
    {
        PlayerPrefs.SetInt("SelectP", 1); moveshow.show = true;
        var ui = Off("hud"); var bit = Make("bit"); var stars = Make("stars");
        var text = ui.AddComponent<SpriteText>(); var bar = ui.AddComponent<UIProgressBar>();
        var combo = ui.AddComponent<ComboPoints>(); combo.numObj = Make("num"); combo.PointText = Add<SpriteText>("points");
        var ha = ui.AddComponent<HeroAvatar>();
        ha.man = ha.wom = ha.PetKuang = bit; ha.Panel = bit.transform; ha.PetTouxiang = new GameObject[0];
        ha.UIPM = Add<UIPanelManager>("hudpanels"); ha.Leveltext = ha.shuxingText = ha.hptext = ha.Soultext = text; ha.jingyan = ha.xuetiao = ha.nuqi = bar;
        ha.Starpre = new[] { Make("star") }; ha.StarObj = new GameObject[5]; ha.star = Enumerable.Repeat(stars, 5).ToArray();
        var bag = ui.AddComponent<SelectInventory>(); bag.liang = bag.liangred = bit.transform; bag.Equpre = new GameObject[4]; bag.Invpre = new GameObject[0];
        var fonts = ui.AddComponent<EffectFontpool>(); fonts.EffectP = Enumerable.Range(0, 6).Select(i => new EffectSSS()).ToArray();
        loader = ui.AddComponent<UIControlLoader>(); loader.tou = new GameObject[1]; loader.XPobj = new GameObject[1];
        var furnace = ui.AddComponent<Furnace>(); furnace.enabled = false; furnace.Soulnum = text;
        var hero = Off("hero"); hero.tag = "Player"; hero.transform.position = new Vector3(0, 0, 1);
        hero.AddComponent<NetworkView>(); hero.AddComponent<CharacterController>();
        var ps = hero.AddComponent<PrivateStatus>(); ps.SelectID = ps.playerID = 1;
        var hits = Off("hits"); hits.AddComponent<hitsss>();
        hero.AddComponent<ThirdPersonStatus>().hitsssobject = hits;
        ui.active = true; hero.active = true;
        return ps;
    }

    // An NPC at the origin facing the hero, whose taps open the panels of the manager `panels`.
    static NPCui2 Npc(string name, string panels, int taskId)
    {
        var npc = Off(name); npc.AddComponent<Animation>();
        var n = npc.AddComponent<NPCui2>(); n.panduan = 3; n.TaskID = taskId; n.PanaelName1 = n.PanaelName2 = panels;
        return n;
    }

    // ---- the daily quest board
    class Board { public Taskwork work; public NPCui2[] npcs; public GameObject[][] marks; public GameObject panel; public UIScrollList[] lists; public UIListItem button; public PrivateStatus ps; }

    static Board DailyBoard()
    {
        UIControlLoader loader; var b = new Board(); b.ps = Hero(out loader);
        LevelStatus.leve = 5;
        b.npcs = new NPCui2[3]; b.marks = new GameObject[3][];
        for (int i = 0; i < 3; i++)
        {
            b.npcs[i] = Npc("npc" + (i + 1), "UIPanelManagerTask", i + 1);
            var icon = b.npcs[i].gameObject.AddComponent<NPCicon>(); icon.NPCID = i + 1; icon.fuhao = b.marks[i] = Marks(b.npcs[i].gameObject);
            b.npcs[i].gameObject.active = true;
        }
        var manager = Make("UIPanelManagerTask"); manager.AddComponent<UIPanelManager>();
        b.panel = Child("taskpanel", manager);
        var item = Make("TaskText"); Child("control_textTask", item).AddComponent<SpriteText>();
        b.lists = new UIScrollList[4];
        for (int i = 0; i < 4; i++)
        {
            b.lists[i] = Child("list" + i, b.panel).AddComponent<UIScrollList>();
            b.lists[i].prefabItems = new[] { new PrefabListItem { item = item } };
        }
        var qt = b.panel.AddComponent<TaskQuedingText>(); qt.UIList = b.lists; qt.touxiang = Marks(b.panel);
        b.work = Make("ui").AddComponent<Taskwork>();
        b.work.UIPtask = manager.GetComponent<UIPanelManager>(); b.work.TaskQT = qt;
        b.work.UI21 = b.npcs[0]; b.work.UI22 = b.npcs[1]; b.work.UI2 = b.npcs[2];
        var button = Off("queding"); button.transform.parent = b.panel.transform;
        b.button = button.AddComponent<UIListItem>();
        var tn = button.AddComponent<TaskNum>(); tn.UIlist = b.button; tn.TaskQT = qt; qt.TN = tn;
        button.active = true;
        Host.Run(0.2f);
        b.panel.SetActiveRecursively(false);
        return b;
    }

    static string ListText(Board b, int state) { return Text(b.lists[state].gameObject, "Mover/TaskText(Clone)/control_textTask"); }

    [Fact]
    public void DailyQuestsAreAcceptedDoneHandedInAndOpenAgainOnANewDay()
    {
        var b = DailyBoard();
        Assert.Equal(0, Shown(b.marks[0]));
        Tap(b.npcs[0].gameObject);
        Assert.True(b.panel.active);
        Assert.StartsWith("这里的不死生物实在是太多了", ListText(b, 0));
        Assert.Equal("isGetTask10", b.button.methodToInvoke);
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("Task1"));
        Assert.False(b.panel.active);
        Assert.Equal(1, Shown(b.marks[0]));

        PlayerPrefs.SetInt("1Taskkill", 20);
        Tap(b.npcs[0].gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("Task1"));
        Assert.Equal("isGetTask12", b.button.methodToInvoke);
        Click(b.button);
        Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(350, b.ps.GetComponent<ThirdPersonStatus>().Experience);
        Assert.Equal(3, PlayerPrefs.GetInt("Task1"));
        Assert.Equal(-1, Shown(b.marks[0]));

        Tap(b.npcs[2].gameObject);
        Click(b.button);
        Tap(b.npcs[2].gameObject);
        Assert.StartsWith("哈,欢迎回来", ListText(b, 2));
        Click(b.button);
        Assert.Equal(250, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(3, PlayerPrefs.GetInt("Task3"));

        PlayerPrefs.SetInt("TaskDay", PlayerPrefs.GetInt("TaskDay") % 28 + 1);
        Tap(b.npcs[0].gameObject);
        Assert.Equal(0, PlayerPrefs.GetInt("Task1") + PlayerPrefs.GetInt("Task3"));
        Assert.Equal("isGetTask10", b.button.methodToInvoke);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void AcceptingQuestTwoClearsTheHerosBossFlagAndItsHandInPaysABloodStone()
    {
        var b = DailyBoard();
        Tap(b.npcs[1].gameObject);
        PlayerPrefs.SetInt("1killboss", 1);
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("Task2"));
        Assert.Equal(0, PlayerPrefs.GetInt("1killboss"));

        PlayerPrefs.SetInt("1killboss", 1);
        Tap(b.npcs[1].gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("Task2"));
        Assert.StartsWith("哟，竟然活着回来了", ListText(b, 2));
        Click(b.button);
        Assert.Equal(1, PlayerPrefs.GetInt("ChaBStone"));
        Assert.Equal(200, PlayerPrefs.GetInt("ChaMoney"));
        Assert.Equal(-1, Shown(b.marks[1]));
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }
}

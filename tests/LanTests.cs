using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LanTests : GameTest
{
    LanControl lan;
    ConnectGuiMasterServer ccs;

    static SpriteText Text(string name) { return new GameObject(name).AddComponent<SpriteText>(); }

    // Scene 17, the lobby, as the editor sets it up.
    void Lobby(string map)
    {
        PlayerPrefs.SetString("LanName", map);
        Host.Scene(17, null, () =>
        {
            var go = new GameObject("LanControl");
            go.SetActive(false);
            ccs = go.AddComponent<ConnectGuiMasterServer>();
            lan = go.AddComponent<LanControl>();
            var nll = go.AddComponent<NetworkLevelLoad>();
            ccs.LC = lan;
            lan.CCS = ccs; lan.NLL = nll;
            lan.HostYes = new GameObject("HostYes"); lan.HostGO = new GameObject("HostGO"); lan.JoinGO = new GameObject("JoinGO");
            lan.biaoti = new[] { new GameObject("VS"), new GameObject("HZ") };
            lan.tex = Text("tex"); lan.HostName = Text("HostName"); lan.mima = Text("mima"); lan.shurumima = Text("shurumima");
            lan.ListPos = new GameObject("ListPos").transform;
            var row = new GameObject("row");
            row.SetActive(false);
            var nws = row.AddComponent<NetWorkSelectObj>();
            nws.SSS = new GameObject("Label").AddComponent<SpriteText>();
            nws.SSS.transform.parent = row.transform;
            row.AddComponent<BoxCollider>();
            lan.UseNSobj = Host.Prefab(row);
            var list = new GameObject("GamerList");
            list.SetActive(false);
            list.AddComponent<UIScrollList>();
            lan.GamerList = Host.Prefab(list);
            lan.UseNSobjpre1 = new GameObject[0];
            lan.uu = Enumerable.Range(0, 6).Select(i => new UseList { preList = new PrefabListItem() }).ToArray();
            go.SetActive(true);
        });
        Host.LoadLevel(17);
        Host.Frame();
    }

    static HostData OpenRoom(string name, string password, int players) { return Host.OpenRoom("Big Sword", name, password, players + 1); }

    [Fact]
    public void HostingStartsTheServerRegistersTheRoomAndLoadsTheMap()
    {
        string loaded = null;
        Lobby("VSmap");
        Host.LevelLoaded += (i, n) => loaded = n;
        Host.Scene("VSmap", () => { });
        lan.GetHost();
        Assert.Equal("如果你不想被打扰，请设置一个密码", lan.tex.Text);
        lan.HostName.Text = "Room"; lan.mima.Text = "abc";
        lan.GoHost();
        Assert.True(Network.isServer);
        MasterServer.RequestHostList("Big Sword");
        var room = MasterServer.PollHostList().Single();
        Assert.Equal("VSmapRoom", room.gameName);
        Assert.True(room.passwordProtected);
        Assert.Equal("VSmap", loaded);
        Assert.Equal("203.0.113.10", MasterServer.ipAddress);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RefreshListsTheRoomsOfTheSameMapAndJoinsTheTappedOne()
    {
        OpenRoom("VSmapDuel", "", 1);
        OpenRoom("HZmapCoop", "", 7);
        bool connected = false;
        Lobby("VSmap");
        lan.gameObject.AddComponent<ConnectProbe>().done = () => connected = true;
        lan.GetRefresh();
        Host.Frame();
        var rows = lan.ListObj.GetComponent<UIScrollList>().items;
        Assert.Equal(new[] { "Name : VSmapDuel" }, rows.Select(r => r.GetComponent<NetWorkSelectObj>().SSS.Text));
        rows[0].SendMessage("OnMouseDown");
        Assert.Equal(0, lan.mmm);
        lan.GoJoin();
        Assert.True(Network.isClient);
        Assert.True(connected);
        Assert.Empty(Host.Errors);
    }

    public class ConnectProbe : MonoBehaviour
    {
        public System.Action done;
        public void OnConnectedToServer() { done(); }
    }

    [Fact]
    public void RefusedJoinsSayWhy()
    {
        OpenRoom("VSmapLocked", "secret", 1);
        Lobby("VSmap");
        lan.GetRefresh();
        lan.shurumima.Text = "wrong";
        lan.GoJoin();
        Assert.Equal("please enter the Password", lan.tex.Text);
        Assert.False(Network.isClient);

        lan.shurumima.Text = "secret";
        lan.GoJoin();
        Assert.True(Network.isClient);
        Network.Disconnect();
        Host.Rooms[0].connectedPlayers = 2;
        lan.GoJoin();
        Assert.Equal("Connection limit has been reached", lan.tex.Text);
    }

    [Fact]
    public void RefreshAfterEveryRoomClosedShowsAnEmptyList()
    {
        OpenRoom("VSmapDuel", "", 1);
        Lobby("VSmap");
        lan.GetRefresh();
        Host.Frame();
        Host.Rooms.Clear();
        lan.GetRefresh();
        Host.Frame();
        Assert.Empty(lan.ListObj.GetComponent<UIScrollList>().items);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALostConnectionShowsTheDisconnectPanel()
    {
        GameObject back = null;
        Host.Scene(18, "VSmap", () => new GameObject("dis").AddComponent<DisServer>().back = back = new GameObject("back"));
        Host.LoadLevel(18);
        Host.Frame();
        Assert.False(back.active);
        Network.Connect(Host.OpenRoom("Big Sword", "VSmapDuel", "", 2));
        Host.LoseConnection();
        Host.Run(0.5f);
        Assert.False(back.active);
        Host.Run(0.6f);
        Assert.True(back.active);
        Assert.False(moveshow.show);
    }
}

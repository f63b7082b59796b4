/*
 * Drive the lobby (scene 17) and the VS map (scene 18) through the host's network and master
 * server. They cover hosting, listing and joining rooms, refused joins and lost links. They also
 * cover how a spawned hero is set up on its owner compared with another peer, and the rank and
 * stars on the result panel. Lobby builds LanControl, ConnectGuiMasterServer and NetworkLevelLoad
 * on one inactive object, links them to each other and wakes them together. The room tests then
 * call LanControl's button methods directly. VsMap and VsHero build the level and the hero prefab,
 * and VsMatch adds the result panel and spawns one hero of each kind.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// lan and ccs are set only when the lobby's scene builder runs, so they are null until Lobby has
/// loaded scene 17.
/// </summary>
public class LanTests : GameTest
{
    LanControl lan;
    ConnectGuiMasterServer ccs;

    /// <summary>
    /// An active object holding only a SpriteText.
    /// </summary>
    static SpriteText Text(string name) { return new GameObject(name).AddComponent<SpriteText>(); }

    // Scene 17, the lobby, as the editor sets it up.
    void Lobby(string map)
    {
        // LanName selects the map whose rooms the lobby hosts and lists.
        PlayerPrefs.SetString("LanName", map);
        Host.Scene(17, null, () =>
        {
            var go = new GameObject("LanControl");
            // Kept inactive until every link below is set, so the three scripts wake already
            // connected.
            go.SetActive(false);
            ccs = go.AddComponent<ConnectGuiMasterServer>();
            lan = go.AddComponent<LanControl>();
            var nll = go.AddComponent<NetworkLevelLoad>();
            // ccs and lan point at each other, and lan also holds the level loader.
            ccs.LC = lan;
            lan.CCS = ccs; lan.NLL = nll;
            lan.HostYes = new GameObject("HostYes"); lan.HostGO = new GameObject("HostGO"); lan.JoinGO = new GameObject("JoinGO");
            lan.biaoti = new[] { new GameObject("VS"), new GameObject("HZ") };
            lan.tex = Text("tex"); lan.HostName = Text("HostName"); lan.mima = Text("mima"); lan.shurumima = Text("shurumima");
            lan.ListPos = new GameObject("ListPos").transform;
            // Row template: inactive, with a label child and a BoxCollider, turned into the prefab
            // that list rows are copied from.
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
            // Six UseList entries, each with its own PrefabListItem.
            lan.uu = Enumerable.Range(0, 6).Select(i => new UseList { preList = new PrefabListItem() }).ToArray();
            go.SetActive(true);
        });
        Host.LoadLevel(17);
        // One frame after loading lets the woken scripts run once.
        Host.Frame();
    }

    /// <summary>
    /// Opens a room under Big Sword, passing players + 1 as the last argument. OpenRoom(…, 1)
    /// passes 2, and RefusedJoinsSayWhy is refused once connectedPlayers is set to 2.
    /// </summary>
    static HostData OpenRoom(string name, string password, int players) { return Host.OpenRoom("Big Sword", name, password, players + 1); }

    [Fact]
    public void HostingStartsTheServerRegistersTheRoomAndLoadsTheMap()
    {
        string loaded = null;
        Lobby("VSmap");
        Host.LevelLoaded += (i, n) => loaded = n;
        // VSmap is registered as an empty scene so that hosting can load it by name.
        Host.Scene("VSmap", () => { });
        // GetHost sets the prompt text that is checked next.
        lan.GetHost();
        Assert.Equal("如果你不想被打扰，请设置一个密码", lan.tex.Text);
        lan.HostName.Text = "Room"; lan.mima.Text = "abc";
        lan.GoHost();
        Assert.True(Network.isServer);
        MasterServer.RequestHostList("Big Sword");
        // Exactly one room is listed, and its name is the map followed by the room name: VSmap
        // plus Room gives VSmapRoom.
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
        // Two rooms on different maps; only the VSmap one should appear in the list.
        OpenRoom("VSmapDuel", "", 1);
        OpenRoom("HZmapCoop", "", 7);
        bool connected = false;
        Lobby("VSmap");
        // The probe's callback is set before any join, so OnConnectedToServer can call it.
        lan.gameObject.AddComponent<ConnectProbe>().done = () => connected = true;
        lan.GetRefresh();
        Host.Frame();
        var rows = lan.ListObj.GetComponent<UIScrollList>().items;
        Assert.Equal(new[] { "Name : VSmapDuel" }, rows.Select(r => r.GetComponent<NetWorkSelectObj>().SSS.Text));
        // Tapping the first row selects index 0 into mmm, which GoJoin then uses.
        rows[0].SendMessage("OnMouseDown");
        Assert.Equal(0, lan.mmm);
        lan.GoJoin();
        Assert.True(Network.isClient);
        Assert.True(connected);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Added to the lobby object to record OnConnectedToServer. done must be set before a
    /// connection arrives.
    /// </summary>
    public class ConnectProbe : MonoBehaviour
    {
        public System.Action done;
        public void OnConnectedToServer() { done(); }
    }

    [Fact]
    public void RefusedJoinsSayWhy()
    {
        // A locked room. A wrong password is refused with a message, and the right one connects.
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
        // After disconnecting, the room's connected count is raised to 2, the value OpenRoom(…, 1)
        // passed, so the next join is turned away.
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
        // The second refresh, with no rooms left, must clear the row shown by the first one.
        Host.Rooms.Clear();
        lan.GetRefresh();
        Host.Frame();
        Assert.Empty(lan.ListObj.GetComponent<UIScrollList>().items);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyAClientThatLosesItsLinkSeesTheDisconnectPanel()
    {
        GameObject back = null;
        // Scene 18 holds a DisServer whose back object is the panel under test.
        Host.Scene(18, "VSmap", () => new GameObject("dis").AddComponent<DisServer>().back = back = new GameObject("back"));
        Host.LoadLevel(18);
        Host.Frame();
        // A server that shuts itself down still leaves back hidden after 1.1 s.
        Network.InitializeServer(32, 25002, false);
        Network.Disconnect();
        Host.Run(1.1f);
        Assert.False(back.active);
        // This time the test joins as a client, then the host drops the link.
        Network.Connect(Host.OpenRoom("Big Sword", "VSmapDuel", "", 2));
        Host.LoseConnection();
        // back is still hidden at 0.5 s and shown by 1.1 s, and moveshow.show is false.
        Host.Run(0.5f);
        Assert.False(back.active);
        Host.Run(0.6f);
        Assert.True(back.active);
        Assert.False(moveshow.show);
    }

    // The VS map (18): the camera, the bag, the pools and the HUD.
    static SpringFollowCamera2 VsMap()
    {
        // Camera at (0, 5, -10) with the follow spring. Bag, Pools and Hud add the level's shared
        // parts.
        var cam = MainCamera(new Vector3(0, 5, -10)).gameObject.AddComponent<SpringFollowCamera2>();
        new GameObject("GUICamera", typeof(Camera));
        Bag(); Pools(); Hud();
        return cam;
    }
    static Transform VsHero(int id = 1)
    {
        // Uses the VS init script, adds status and audio, and sets playerID to id after HeroPrefab
        // has set SelectID.
        var prefab = HeroPrefab(id, typeof(PersonNetworkInitVS), typeof(ThirdPersonStatus), typeof(AudioSource));
        prefab.GetComponent<PrivateStatus>().playerID = id;
        prefab.GetComponent<PrivateStatus>().struckSounds = new[] { new AudioClip() };
        prefab.GetComponent<ThirdPersonStatus>().hitsssobject = Host.Prefab(Off("hits", typeof(hitsss)));
        return prefab;
    }

    [Fact]
    public void TheOwnCopyIsThePlayersAndAnotherPeersCopyFollowsItsStates()
    {
        PlayerPrefs.SetInt("SelectP", 1);
        SpringFollowCamera2 cam = null;
        Host.Scene(18, "VSmap", () => cam = VsMap());
        Host.LoadLevel(18);
        Network.InitializeServer(32, 25002, false);
        var prefab = VsHero();
        // Own copy through Network.Instantiate at (1, 0, 1); the other peer's copy through
        // Host.RemoteInstantiate.
        var mine = (Transform)Network.Instantiate(prefab, new Vector3(1, 0, 1), Quaternion.identity, 0);
        var other = (Transform)Host.RemoteInstantiate(prefab, Vector3.zero, Quaternion.identity, 1);
        Host.Frame();
        Assert.Empty(Host.Errors);
        // Own copy: Player tag, camera target, controller on and interpolation off. The other copy
        // is the reverse, tagged Enemy and named with Remote at the end.
        Assert.Equal("Player", mine.tag);
        Assert.Same(mine, cam.target);
        Assert.True(mine.GetComponent<ThirdPersonController>().enabled);
        Assert.False(mine.GetComponent<NetworkInterpolatedTransform>().enabled);
        Assert.Equal("Enemy", other.tag);
        Assert.EndsWith("Remote", other.name);
        Assert.False(other.GetComponent<ThirdPersonController>().enabled);
        Assert.True(other.GetComponent<NetworkInterpolatedTransform>().enabled);

        // The other player's hero, on its own machine, walks 6 units; its states reach the copy here.
        var theirs = new GameObject("theirs", typeof(NetworkView), typeof(NetworkInterpolatedTransform));
        // 30 steps of 0.2 units take the sender to x 6, each step sent as a state and followed by
        // one frame. At step 15 the sender is at x 3, and the copy trails at 1.8–3.
        for (int i = 1; i <= 30; i++)
        {
            theirs.transform.position = new Vector3(i * 0.2f, 0, 0);
            Host.Synchronize(theirs.networkView, other.networkView);
            Host.Frame();
            if (i == 15) Assert.InRange(other.position.x, 1.8f, 3f);
        }
        // 0.3 s after the last state, the copy rests at exactly (6, 0, 0).
        Host.Run(0.3f);
        Assert.Equal(new Vector3(6, 0, 0), other.position);
    }

    // The VS map with its result panel, and this player's hero in it.
    VSrank VsMatch(out Transform mine, out Transform other)
    {
        PlayerPrefs.SetInt("SelectP", 1);
        VSrank rank = null;
        Host.Scene(18, "VSmap", () =>
        {
            VsMap();
            var go = Off("rank", typeof(VSrank));
            rank = go.GetComponent<VSrank>();
            rank.obj = new GameObject("panel"); rank.win = new GameObject("win"); rank.lose = new GameObject("lose");
            // win and lose are both children of the panel object.
            rank.win.transform.parent = rank.lose.transform.parent = rank.obj.transform;
            // Five star slots and three star templates, star0pre to star2pre.
            rank.star = Many(5, i => new GameObject("star" + i));
            rank.Starpre = Many(3, i => Host.Prefab(Off("star" + i + "pre")));
            rank.StarObj = new GameObject[5];
            On(go);
        });
        Host.LoadLevel(18);
        Network.InitializeServer(32, 25002, false);
        var prefab = VsHero();
        mine = (Transform)Network.Instantiate(prefab, Vector3.zero, Quaternion.identity, 0);
        // This player's hero spawns at the origin; the other hero, with playerID 2, spawns at (0,
        // 0, 2).
        other = (Transform)Host.RemoteInstantiate(VsHero(2), new Vector3(0, 0, 2), Quaternion.identity, 1);
        Host.Run(0.5f);
        return rank;
    }

    [Fact]
    public void TheFallenHeroLosesARankAndBackReturnsToTheLobby()
    {
        Transform mine, other;
        var rank = VsMatch(out mine, out other);
        // Damage of 100000 on this player's own hero, with a first entry of 0. The rival test
        // passes this player's playerID there instead.
        mine.GetComponent<PrivateStatus>().StartCoroutine(mine.GetComponent<PrivateStatus>().ApplyDamage(new[] { 0, 100000, 0 }));
        Host.Frame();
        Assert.True(rank.obj.active);
        Assert.False(rank.win.active);
        Assert.True(rank.lose.active);
        // With nothing saved before, the rank goes from 0 to -1 and the rank count from 0 to 1.
        Assert.Equal(-1, PlayerPrefs.GetInt("1ChaRank"));
        Assert.Equal(1, PlayerPrefs.GetInt("1ChaRanknum"));
        // Every one of the five star slots shows an empty star, star0pre.
        Assert.All(rank.star, s => Assert.Equal("star0pre(Clone)", s.transform.GetChild(0).name));
        int loaded = -1;
        Host.LevelLoaded += (i, n) => loaded = i;
        // back loads level 20 and saves 17 under Loaded.
        rank.back();
        Assert.Equal(20, loaded);
        Assert.Equal(17, PlayerPrefs.GetInt("Loaded"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFallenRivalWinsARankOnTheOwnRecordAndTheStarsFollowIt()
    {
        // This player's record is rank 8 of 11, and the rival's is 4 of 4.
        PlayerPrefs.SetInt("1ChaRank", 8); PlayerPrefs.SetInt("1ChaRanknum", 11);
        PlayerPrefs.SetInt("2ChaRank", 4); PlayerPrefs.SetInt("2ChaRanknum", 4);
        Transform mine, other;
        var rank = VsMatch(out mine, out other);
        var rival = other.GetComponent<PrivateStatus>();
        // The damage names this player's playerID, so this player is the one credited with the
        // win.
        rival.StartCoroutine(rival.ApplyDamage(new[] { mine.GetComponent<PrivateStatus>().playerID, 100000, 0 }));
        Host.Run(5f);
        Assert.True(rank.win.active);
        Assert.False(rank.lose.active);
        // Rank goes 8 to 9 and count 11 to 12, and 9 of 12 is the 75 % the stars below show. The
        // rival's record stays as it was.
        Assert.Equal(9, PlayerPrefs.GetInt("1ChaRank"));
        Assert.Equal(12, PlayerPrefs.GetInt("1ChaRanknum"));
        Assert.Equal(4, PlayerPrefs.GetInt("2ChaRank"));
        Assert.Equal(4, PlayerPrefs.GetInt("2ChaRanknum"));
        // 75 %: three full stars, one half, one empty.
        Assert.Equal(new[] { "star2pre(Clone)", "star2pre(Clone)", "star2pre(Clone)", "star1pre(Clone)", "star0pre(Clone)" },
            rank.star.Select(s => s.transform.GetChild(0).name));
        Assert.Empty(Host.Errors);
    }
}

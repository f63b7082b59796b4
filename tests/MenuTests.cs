// Title menu (ChooseGame), options (Option, audios), pause menu (Pause, BuyActive, News) and the
// advert banner (WWWTexture, biaow, biaowei), each run from the tap that starts it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects in code, then drives the scripts with taps, mouse, touches and
/// frames. It checks PlayerPrefs, active flags, loaded levels or opened URLs, and ends by requiring
/// Host.Errors to be empty.
/// </summary>
public class MenuTests : GameTest
{
    // A tap on an EZ GUI button wired by the editor to `method` of `target`, and the frame that runs it.
    static void Tap(MonoBehaviour target, string method)
    {
        // A fresh button is made for each tap, so no button state carries over between taps.
        var b = Add<UIButton>(method);
        b.scriptWithMethodToInvoke = target; b.methodToInvoke = method;
        b.Click();
        Host.Frame();
    }

    static GameObject Music()
    {
        // The source gets a 100 s clip, and audios is added only once the clip is in place.
        var go = Make("music", typeof(AudioSource));
        go.audio.clip = new AudioClip { length = 100f };
        go.AddComponent<audios>();
        return go;
    }

    [Fact]
    public void ModeSelectSetsUpEachModeAndLoadsItsScene()
    {
        ChooseGame menu = null;
        // build makes the menu and fills its fields. Loading a level clears the scene's objects,
        // so build is run again before each later tap to get a live menu.
        Action build = () => { menu = Add<ChooseGame>("menu"); menu.Levelnum = 6; menu.Loaded01 = 3; menu.tex = Add<SpriteText>("loading"); };
        // Level 2 is registered with build, so loading it creates the first menu.
        Host.Scene(2, "choose", build);
        Host.LoadLevel(2);
        // Level points 4 to 28 are set, and cooper is set true, before single play.
        for (int i = 4; i <= 28; i++) PlayerPrefs.SetInt(i + "LevelPoint", 1);
        SpawnPrefab2.cooper = true;
        Tap(menu, "danren");
        Assert.Equal("Now Loading ...", menu.tex.Text);
        Assert.Equal(6, Application.loadedLevel);
        Assert.False(SpawnPrefab2.cooper);
        Assert.Equal(3, PlayerPrefs.GetInt("Loaded"));
        // After single play only the keys for levels 4 and 28 may remain; the 23 between must be
        // deleted.
        Assert.Equal(new[] { "4LevelPoint", "28LevelPoint" }, Enumerable.Range(4, 25).Select(i => i + "LevelPoint").Where(PlayerPrefs.HasKey));

        // Co-op must set cooper and reset PetSelect from 2 to 0, and also load level 6.
        build(); SpawnPrefab2.PetSelect = 2;
        Tap(menu, "fushou");
        Assert.True(SpawnPrefab2.cooper);
        Assert.Equal(0, SpawnPrefab2.PetSelect);
        Assert.Equal(6, Application.loadedLevel);

        // Each entry is "method:map". Each network mode starts with a running server, which the
        // tap must shut down. The mode then saves its map name under LanName and loads level 17.
        foreach (var mode in new[] { "duizhan:VSmap", "hezuo:HZmap" })
        {
            build(); Network.InitializeServer(4, 25001, false);
            Tap(menu, mode.Split(':')[0]);
            Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
            Assert.Equal(mode.Split(':')[1], PlayerPrefs.GetString("LanName"));
            Assert.Equal(17, Application.loadedLevel);
        }
        build();
        // back shows the loading text and loads level 1.
        Tap(menu, "back");
        Assert.Equal("Now Loading ...", menu.tex.Text);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OptionsSwitchTheMusicAndPages()
    {
        var music = Music();
        GameObject off = Make("off"), on = Make("on"), help = Make("help"), about = Make("about");
        var opt = Add<Option>("option");
        opt.labaObj = new[] { off, on }; opt.Helpobj = help; opt.about = about;
        // One frame runs Start on the music and the options.
        Host.Frame();
        // A fresh save: the music plays and the menu shows it on.
        Assert.True(music.audio.isPlaying);
        Assert.True(on.active); Assert.False(off.active);
        Assert.False(help.active || about.active);
        Tap(opt, "musicOFF");
        // The default of 1 makes the check fail if musicOFF never wrote the key.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
        Assert.False(music.audio.isPlaying);
        Assert.True(off.active); Assert.False(on.active);
        Tap(opt, "musicON");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(music.audio.isPlaying);
        Assert.True(on.active); Assert.False(off.active);
        // HelpST turns on the object in opt.about and Abowt the one in Helpobj, as assigned above;
        // each turns the other off.
        Tap(opt, "HelpST");
        Assert.True(about.active); Assert.False(help.active);
        Tap(opt, "Abowt");
        Assert.True(help.active); Assert.False(about.active);
        // daxing leaves the help object showing.
        Tap(opt, "daxing");
        Assert.True(help.active);
        Tap(opt, "close");
        // close loads the level named "loader".
        Assert.Equal("loader", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// This holds what BuildPause makes. Each level's builder replaces it on load, so the
    /// assertions always reach the current scene's objects.
    /// </summary>
    class PauseScene { public Pause p; public GameObject music, map, pausePanel, buy, news; public BuyActive buyActive; }

    static PauseScene BuildPause()
    {
        var s = new PauseScene { music = Music(), map = Make("MapCamera") };
        var p = s.p = Add<Pause>("pause");
        // Each pair is on/off: the music icons, the map buttons and the pet attack/follow buttons.
        p.labaObj = new[] { Make("labaOn"), Make("labaOff") };
        p.MCobj = new[] { Make("mapOnBtn"), Make("mapOffBtn") };
        p.FLobj = new[] { Make("attackBtn"), Make("followBtn") };
        p.UIPM = Add<UIPanelManager>("pauseUI");
        // The pause panel is a child of its manager and starts deactivated, so moveout must bring
        // it in.
        s.pausePanel = Make("pausePanel"); s.pausePanel.transform.parent = p.UIPM.transform;
        s.pausePanel.SetActiveRecursively(false);
        p.backqueren = Make("queren"); p.SPanniu = Make("movies"); p.gensui = Make("gensui");
        p.CS = Add<conScript>("cs");
        s.buy = p.buyChild = Make("buyPanel");
        // BuyActive and Pause share one buy panel, so either can close it.
        s.buyActive = Add<BuyActive>("buy"); s.buyActive.buyChild = s.buy;
        var news = Add<News>("news");
        // News has two managers, each with its own panel. Only the first panel's state is checked.
        news.UIPM1 = Add<UIPanelManager>("news1"); news.UIPM2 = Add<UIPanelManager>("news2");
        s.news = Make("newsPanel"); s.news.transform.parent = news.UIPM1.transform;
        Make("newsPanel2").transform.parent = news.UIPM2.transform;
        s.news.SetActiveRecursively(false);
        return s;
    }

    [Fact]
    public void PauseMenuButtonsDoWhatTheySay()
    {
        // Static state is reset: the minimap and attack are on, the buy counter is zero and no
        // videos are recorded.
        Pause.minimap = true; Pause.fattack = true; BuyActive.a = 0; iPhoneUtils.played.Clear();
        PauseScene s = null;
        var loaded = new List<string>();
        // Each load is recorded as index plus name, e.g. "18vs", and compared with the whole
        // sequence at the end.
        Host.LevelLoaded += (i, n) => loaded.Add(i + n);
        // Each level's builder sets s, so after a load s points at that level's fresh objects.
        Host.Scene(18, "vs", () => s = BuildPause());
        Host.Scene(4, "lan", () => s = BuildPause());
        Host.Scene(1, "loader", () => s = BuildPause());
        Host.LoadLevel(18);
        Host.Run(0.2f);
        var p = s.p;
        Assert.True(p.labaObj[0].active); Assert.False(p.labaObj[1].active);
        Assert.False(p.gensui.active || p.SPanniu.active || s.buy.active);
        // The news panels come in; a tap after 0.7 s sends them back.
        Action tap = () => { Host.SetMouseButton(0, true); Host.Frame(); Host.SetMouseButton(0, false); Host.Frame(); };
        tap();
        Assert.True(s.news.active);
        // There is 0.2 s before the first tap, 0.5 s after it, and the frames between. So the
        // second tap comes after the 0.7 s mark.
        Host.Run(0.5f); tap(); Host.Frame();
        Assert.False(s.news.active);

        Tap(p, "moveout");
        Assert.True(s.pausePanel.active);
        Tap(p, "musicOFF");
        Assert.False(s.music.audio.isPlaying); Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
        Assert.True(p.labaObj[1].active); Assert.False(p.labaObj[0].active);
        Tap(p, "musicON");
        Assert.True(s.music.audio.isPlaying); Assert.True(p.labaObj[0].active);
        Tap(p, "mapOFF");
        Assert.False(s.map.active || p.MCobj[1].active || Pause.minimap); Assert.True(p.MCobj[0].active);
        Tap(p, "mapON");
        Assert.True(s.map.active && p.MCobj[1].active && Pause.minimap); Assert.False(p.MCobj[0].active);
        Tap(p, "HelpST");
        Assert.True(p.SPanniu.active);
        // Each SP button must play its video, recorded in order in iPhoneUtils.played.
        foreach (var m in new[] { "SP1", "SP2", "SP3" }) Tap(p, m);
        Assert.Equal(new[] { "Basic.mp4", "change.mp4", "Transaction.mp4" }, iPhoneUtils.played);
        Tap(p, "Abowt");
        Assert.False(p.SPanniu.active);
        // PetGensui is called directly rather than by a tap. It must show the follow panel with
        // the attack button lit.
        p.PetGensui();
        Assert.True(p.gensui.active && p.FLobj[1].active);
        Tap(p, "folowON");
        Assert.True(p.FLobj[0].active); Assert.False(p.FLobj[1].active || Pause.fattack);
        Tap(p, "folowOFF");
        Assert.True(p.FLobj[1].active && Pause.fattack); Assert.False(p.FLobj[0].active);
        // BuyEnable toggles the buy panel. A third press opens it, and moveback must close both
        // panels and reset the static counter to 0.
        Tap(s.buyActive, "BuyEnable");
        Assert.True(s.buy.active);
        Tap(s.buyActive, "BuyEnable");
        Assert.False(s.buy.active);
        Tap(s.buyActive, "BuyEnable");
        Tap(p, "moveback"); Host.Frame();
        Assert.False(s.buy.active || s.pausePanel.active);
        Assert.Equal(0, BuyActive.a);

        Tap(p, "back");
        Assert.True(p.backqueren.active);
        Tap(p, "noback");
        Assert.False(p.backqueren.active);
        // With a server running, confirming back must disconnect and load "4lan".
        Network.InitializeServer(4, 25001, false);
        Tap(p, "back"); Tap(p, "querenback");
        Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
        // s now holds level 4's rebuilt scene. Its confirm loads "1loader", and close loads
        // "1loader" once more.
        Tap(s.p, "back"); Tap(s.p, "querenback");
        Tap(s.p, "close");
        Assert.Equal(new[] { "18vs", "4lan", "1loader", "1loader" }, loaded);
        Assert.Empty(Host.Errors);
    }

    // Serves the advert server's files on loopback; the code's host name maps to it.
    sealed class AdServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        public AdServer(string host)
        {
            // A free loopback port is found by binding a TcpListener to port 0 and releasing it.
            // The HttpListener then takes that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start(); int port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // hostMap sends the given host to that port, so the banner's requests reach this
            // server.
            WWW.hostMap[host] = "127.0.0.1:" + port;
            Task.Run(Serve);
        }
        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws once the listener is closed, which ends the loop.
                try { c = await listener.GetContextAsync(); } catch { return; }
                byte[] b;
                // files is locked because tests change it on the test thread while requests are
                // answered on a pool thread. Unknown paths get 404.
                lock (files) files.TryGetValue(c.Request.Url.AbsolutePath, out b);
                if (b == null) c.Response.StatusCode = 404; else c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }
        public void Serve(string path, string text) { lock (files) files[path] = Encoding.UTF8.GetBytes(text); }
        /// <summary>
        /// Dispose clears every host mapping, not only this server's.
        /// </summary>
        public void Dispose() { WWW.hostMap.Clear(); listener.Close(); }
    }

    // Frames until `done`, in real time, as the fetches answer.
    static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        // Frames run until done is true or 10 s of real time pass, sleeping 2 ms between them. A
        // timeout fails nothing here; the assertions after it do.
        while (!done() && clock.ElapsedMilliseconds < 10000) { Host.Frame(); Thread.Sleep(2); }
    }

    static WWWTexture Banner()
    {
        var go = Make("banner", typeof(GUITexture));
        go.transform.position = new Vector3(0.1f, 0.1f, 0);
        go.guiTexture.pixelInset = new Rect(0, 0, 200, 40);
        var ad = go.AddComponent<WWWTexture>();
        // These are the three texts the tests read: the name, the blurb and the loading line.
        ad.wenzi = Add<SpriteText>("name"); ad.wenzi1 = Add<SpriteText>("text"); ad.Loading = Add<SpriteText>("loading");
        return ad;
    }

    [Fact]
    public void AdvertBannerShowsTheAdvertAndOpensLinksOnATap()
    {
        using (var server = new AdServer("adserver.example"))
        {
            const string link = "http://store.example/app/game-id0000001";
            // The server gives the link, the picture's bytes, the name and the blurb, each at its
            // own path.
            server.Serve("/ad/Adurl.htm", link);
            server.Serve("/ad/biao.png", "PNG");
            server.Serve("/ad/Adname.htm", "新游戏");
            server.Serve("/ad/Adjianjie.htm", "快来玩");
            var ad = Banner();
            Host.Frame();
            // Before any answer, the loading text shows and the picture stays hidden.
            Assert.Equal("Loading...", ad.Loading.Text);
            Assert.False(ad.guiTexture.enabled);
            RunUntil(() => ad.wenzi.Text != "");
            Assert.Equal("新游戏", ad.wenzi.Text);
            Assert.Equal("快来玩", ad.wenzi1.Text);
            Assert.Equal("", ad.Loading.Text);
            Assert.True(ad.guiTexture.enabled);
            // The texture's name ends with the picture path, so it came from this server.
            Assert.EndsWith("/ad/biao.png", ad.guiTexture.texture.name);
            // A press on the banner must open the served link.
            Host.SetMouse(new Vector2(60, 40)); Host.SetMouseButton(0, true); Host.Frame();
            Assert.Equal(new[] { link }, Application.openedURLs);

            // A link text too short to hold the second set's marker loads the advert as well.
            UnityEngine.Object.Destroy(ad.gameObject);
            server.Serve("/ad/Adurl.htm", "http://s.example/a");
            var shortLink = Banner();
            RunUntil(() => shortLink.wenzi.Text != "");
            Assert.Equal("", shortLink.Loading.Text);
            // The button is still held from the first banner, so it is released and pressed again
            // to make a new click.
            Host.SetMouseButton(0, false); Host.Frame(); Host.SetMouseButton(0, true); Host.Frame();
            Assert.Equal(new[] { link, "http://s.example/a" }, Application.openedURLs);

            // The picture is missing: the chain stops there.
            lock (server.files) server.files.Remove("/ad/biao.png");
            var failed = Banner();
            RunUntil(() => Host.Log.Contains("Log: cuo wu 1"));
            Assert.Equal("Loading...", failed.Loading.Text);
            Assert.Equal("", failed.wenzi.Text);
            Assert.False(failed.guiTexture.enabled);
        }
        Application.openedURLs.Clear();
        var w = Make("biaow", typeof(GUITexture)); w.guiTexture.pixelInset = new Rect(300, 10, 50, 50); w.AddComponent<biaow>();
        // The insets cover x 300 to 350 and 360 to 410, y 10 to 60. The touches at (320, 30) and
        // (380, 30) land one in each.
        var wei = Make("biaowei", typeof(GUITexture)); wei.guiTexture.pixelInset = new Rect(360, 10, 50, 50); wei.AddComponent<biaowei>();
        Host.Frame();
        // Without a touch no address opens.
        Assert.Empty(Application.openedURLs);
        Host.SetTouches(Host.Touch(new Vector2(320, 30), TouchPhase.Began)); Host.Frame();
        Host.SetTouches(Host.Touch(new Vector2(380, 30), TouchPhase.Began)); Host.Frame();
        Assert.Equal(new[] { "http://www.studio.example", "https://twitter.com/studio_example" }, Application.openedURLs);
        Assert.Empty(Host.Errors);
    }
}

/*
 * Checks the start-up screens. The logo material's tint alpha is near 0.5 after one second, and
 * scene 1 loads by 2.5 seconds. The loading screen shows a tip as it wakes and loads the level
 * saved under "Loaded" one frame later.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LogoFadesInThenLoadsTheTitleMenu()
    {
        int loaded = -2; string loadedName = null;
        Host.Scene(1, "loader", () => { });
        Host.LevelLoaded += (i, n) => { loaded = i; loadedName = n; };
        var logo = Make("logo", typeof(MeshRenderer));
        var js = logo.AddComponent<LogoJS>();
        js.mm = 0; js.mm1 = 0.5f;
        Host.Run(1f);
        // After one second the alpha is about halfway and nothing has loaded yet.
        float alpha = logo.renderer.material.GetColor("_TintColor").a;
        Assert.InRange(alpha, 0.4f, 0.6f);
        Assert.Null(loadedName);
        // By 2.5 seconds in all, the loader, scene 1, has loaded.
        Host.Run(1.5f);
        Assert.Equal("loader", loadedName);
        Assert.Equal(1, loaded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadingScreenShowsATipAndLoadsTheSavedScene()
    {
        int loaded = -1;
        Host.LevelLoaded += (i, n) => loaded = i;
        PlayerPrefs.SetInt("Loaded", 4);
        var go = new GameObject("load");
        var text = go.AddComponent<SpriteText>();
        var bar = go.AddComponent<UIProgressBar>();
        // The object is kept off until both fields are set, so the screen's Awake finds them.
        go.SetActive(false);
        var screen = go.AddComponent<LoadScreen>();
        screen.EZtext = text; screen.fuelMeter = bar;
        go.SetActive(true);
        Assert.StartsWith("小提示:", text.Text);
        Host.Frame();
        Assert.Equal(4, loaded);
    }
}

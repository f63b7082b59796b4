// The start: the shortest host that does what the engine would. It builds the first scenes from
// the game's classes with the fields the editor would set, loads the logo, runs frames, clicks the
// single-player button once the title menu is up, and prints each scene that loads and each text
// that the scripts show.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var shown = new Dictionary<SpriteText, string>();
        Action<IEnumerable<SpriteText>> print = texts =>
        {
            foreach (var t in new List<SpriteText>(texts))
            {
                string was;
                if (t.Text != "" && (!shown.TryGetValue(t, out was) || was != t.Text)) Console.WriteLine("text: " + t.Text);
                shown[t] = t.Text;
            }
        };
        Host.LevelLoaded += (index, name) =>
        {
            print(shown.Keys); // what the scene that was just unloaded showed last
            Console.WriteLine("scene " + index + (name != "" ? " \"" + name + "\"" : "") + " loaded");
        };

        // Scene 0, the logo.
        Host.Scene(0, null, () =>
        {
            var logo = new GameObject("logo", typeof(MeshRenderer));
            var js = logo.AddComponent<LogoJS>();
            js.mm = 0f; js.mm1 = 0.5f;
        });
        // "loader", the title menu.
        UIButton single = null;
        Host.Scene(1, "loader", () =>
        {
            var text = new GameObject("Loading").AddComponent<SpriteText>();
            var menu = new GameObject("menu").AddComponent<ChooseGame>();
            menu.tex = text; menu.Levelnum = 20; menu.Loaded01 = 4;
            single = new GameObject("danren").AddComponent<UIButton>();
            single.scriptWithMethodToInvoke = menu; single.methodToInvoke = "danren";
        });
        // Scene 20, the loading screen.
        Host.Scene(20, null, () =>
        {
            var go = new GameObject("load");
            go.SetActive(false);
            var screen = go.AddComponent<LoadScreen>();
            screen.EZtext = go.AddComponent<SpriteText>();
            screen.fuelMeter = go.AddComponent<UIProgressBar>();
            go.SetActive(true);
        });

        Host.LoadLevel(0);
        bool clicked = false;
        for (int frame = 0; frame < 300 && Application.loadedLevel != 4; frame++)
        {
            Host.Frame();
            print((SpriteText[])UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)));
            if (Application.loadedLevelName == "loader" && !clicked)
            {
                Console.WriteLine("click: 单人 (danren)");
                single.Click();
                clicked = true;
            }
        }
        foreach (var e in Host.Errors) Console.WriteLine(e);
    }
}

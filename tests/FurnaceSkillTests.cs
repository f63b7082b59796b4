// The soul furnace, the potion quick-slot and the skill tree, each run from its start.
using System;
using System.Globalization;
using StandIn;
using UnityEngine;
using Xunit;

public class FurnaceSkillTests : GameTest
{
	UIControlLoader ui; PrivateStatus ps; Furnace furn; SkillsStats ss; NPCui2 npc;

	public FurnaceSkillTests()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; // the device's clock format
		moveshow.show = true; Furnace.canfei = false; UIControlLoader.yaoshuiM = false; Jiahaokuang.jiahaoshan = false;
		PlayerPrefs.SetInt("SelectP", 1);
	}

	// A script added to an inactive object, set as the editor would, then woken.
	static T Off<T>(string name, Action<T> set) where T : Component
	{
		var g = new GameObject(name); g.active = false;
		var c = g.AddComponent<T>(); set(c); g.active = true; return c;
	}
	static GameObject Child(GameObject parent, string name)
	{
		var g = new GameObject(name); g.transform.parent = parent.transform; return g;
	}
	static SpriteText Text(string name, GameObject parent = null)
	{
		var g = new GameObject(name); if (parent != null) g.transform.parent = parent.transform;
		return g.AddComponent<SpriteText>();
	}
	static UIPanelManager Panels(string name, int n = 1)
	{
		var m = Add<UIPanelManager>(name);
		for (int i = 0; i < n; i++) Child(m.gameObject, name + i).active = false;
		return m;
	}
	static void Press(MonoBehaviour script, string method)
	{
		var b = Add<UIButton>(method); b.scriptWithMethodToInvoke = script; b.methodToInvoke = method;
		b.Click(); Host.Frame();
	}

	// What every scene with the hero holds: the HUD loader, the bag, the score-text pool and the hero.
	void Hero()
	{
		ui = Add<UIControlLoader>("UI");
		ui.tou = new GameObject[4]; ui.XPobj = new GameObject[4];
		Off<SelectInventory>("bag", s => { s.liang = Make("liang").transform; s.liangred = Make("liangred").transform; s.Equpre = new GameObject[4]; });
		Off<EffectFontpool>("font", f => { f.EffectP = new EffectSSS[6]; for (int i = 0; i < 6; i++) f.EffectP[i] = new EffectSSS(); });
		var h = new GameObject("hero"); h.tag = "Player"; h.active = false;
		h.AddComponent<NetworkView>(); h.AddComponent<CharacterController>();
		ps = h.AddComponent<PrivateStatus>(); ps.SelectID = 1; ps.playerID = 1;
		h.active = true;
	}

	// An NPC two units from the hero that opens panel manager `panels` when tapped.
	NPCui2 Npc(int panduan, string panels)
	{
		var g = Make("npc", typeof(Animation)); g.transform.position = new Vector3(0, 0, 2);
		var n = g.AddComponent<NPCui2>(); n.panduan = panduan; n.PanaelName1 = panels; n.PanaelName2 = panels;
		return n;
	}
	void Tap(GameObject g) { g.SendMessage("OnMouseDown"); Host.Run(3f); }

	// The town (scene 5): the furnace screen and its NPC.
	void Town()
	{
		Hero();
		var panel = Panels("UIPanelManagerFurnace");
		ui.UIPFurnace = panel;
		furn = Add<Furnace>("furnace"); ui.Furn = furn;
		furn.quedingkuang = Make("queding");
		furn.FZ = new GameObject[3]; furn.fazhenObj = new Transform[3]; furn.kuloupos = new Transform[4];
		for (int i = 0; i < 3; i++) { furn.FZ[i] = Make("FZ" + i, typeof(MeshRenderer)); furn.fazhenObj[i] = Make("fazhen" + i).transform; }
		for (int i = 0; i < 4; i++) { furn.kuloupos[i] = Make("pos" + i).transform; furn.kuloupos[i].position = new Vector3(300 + 50 * i, 0, 0); }
		furn.bloodXS0 = Make("bloodXS0"); furn.XS0 = Make("XS0"); furn.bloodXS12 = Make("bloodXS12"); furn.XS12 = Make("XS12");
		furn.bloodXS24 = Make("bloodXS24"); furn.XS24 = Make("XS24");
		furn.tanchukuang = Make("tanchu"); furn.tankuangtext = Text("t1", furn.tanchukuang); furn.tankuangtext2 = Text("t2", furn.tanchukuang);
		furn.Soulnum = Text("Soulnum"); furn.SoulJia = Text("SoulJia");
		furn.mm = 1; furn.mm1 = 1; furn.wtime = 0.3f; furn.Speed = 10;
		furn.kulousou = Off<SoulGhost>("kulou", o => o.tt = 2); furn.kulousou.gameObject.active = false; // a prefab
		npc = Npc(4, "UIPanelManagerFurnace");
		ui.npcUI = new NPCui2[6]; ui.npcUI[5] = npc;
	}

	[Fact]
	public void FurnaceCircleTwoSmeltsSoulsAndPaysAfterReopening()
	{
		Host.Scene(5, "town", Town);
		PlayerPrefs.SetInt("1ChaSoul", 100);
		Host.LoadLevel(5); Host.Run(1f);
		Assert.Equal(new string[0], Host.Errors); Assert.Equal(100, ps.Soul);
		Tap(npc.gameObject);
		Assert.True(ui.UIPFurnace.transform.GetChild(0).gameObject.active);
		Press(ui, "FZzhuan2"); Host.Run(1f);
		Assert.True(furn.quedingkuang.active);
		Press(ui, "zhuanhuan"); Host.Frame(); Host.Frame();
		Assert.Equal(furn.kuloupos[2], furn.kulouObj.target);
		Host.Run(2f);
		Assert.Equal("0", furn.Soulnum.Text);
		Assert.Equal(100, PlayerPrefs.GetInt("12hourfen"));
		Assert.Equal(0, PlayerPrefs.GetInt("1ChaSoul"));
		int won = PlayerPrefs.GetInt("LJfen1");
		Host.LoadLevel(5); Host.Run(1f);
		Assert.Equal(won == 1, furn.bloodXS12.active);
		Assert.Equal(won == 2, furn.XS12.active);
		Press(ui, "Furnacejia12");
		Assert.Equal(won == 1 ? "你获得了 4 血石" : "你获得了 50 金币", furn.tankuangtext2.Text);
		Press(ui, "QDjia");
		Assert.Equal(won == 1 ? 4 : 50, PlayerPrefs.GetInt(won == 1 ? "ChaBStone" : "ChaMoney"));
		Assert.False(furn.bloodXS12.active || furn.XS12.active || furn.tanchukuang.active);
		Assert.Equal(0, PlayerPrefs.GetInt("12houris"));
		Assert.Empty(Host.Errors);
	}
}

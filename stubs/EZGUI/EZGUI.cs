// Stand-in for the EZ GUI library's controls (SpriteText, UIButton, UIListItem, UIRadioBtn,
// UIProgressBar, UIPanelManager, UIScrollList, PrefabListItem): nothing is drawn; each keeps its
// values and does what the game's scripts rely on. A click is a tap that the game's own
// OnTouchDown relays as OnMouseDown / OnMouseUp, or a test's call of Click().
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos { Upper_Left, Upper_Center, Upper_Right, Middle_Left, Middle_Center, Middle_Right, Lower_Left, Lower_Center, Lower_Right }
    [SerializeField] string text = "";
    public Color color = Color.white;
    public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
    public string Text { get { return text; } set { text = value ?? ""; } }
    public Color Color { get { return color; } set { color = value; } }
    public void SetColor(Color c) { color = c; }
    public void SetAnchor(Anchor_Pos a) { anchor = a; }
}

public class UIButton : MonoBehaviour
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public string text = "";
    public bool controlIsEnabled = true;
    public string Text { get { return text; } set { text = value; } }
    bool down;

    // The control was clicked: methodToInvoke is called on scriptWithMethodToInvoke, by name.
    public void Click()
    {
        if (controlIsEnabled && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
    }
    public void OnMouseDown() { down = true; }
    public void OnMouseUp() { if (down) Click(); down = false; }
}

public class UIListItem : UIButton { }

public class UIRadioBtn : MonoBehaviour
{
    public bool Value;
    // Lights the button (sets it on).
    public void Liang() { Value = true; }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float value;
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

// Its panels are its child objects. BringIn shows one and hides the one shown; MoveForward and
// MoveBack walk the panels and the history of what was brought in.
public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION { Forwards, Backwards, Auto, None, LEFT }
    readonly List<GameObject> history = new List<GameObject>();

    public GameObject CurrentPanel { get { return history.Count > 0 ? history[history.Count - 1] : null; } }

    List<GameObject> Panels()
    {
        var list = new List<GameObject>();
        foreach (Transform c in transform) list.Add(c.gameObject);
        return list;
    }
    // A panel sent away leaves with a transition: it stays active until the next frame has run.
    void Show(GameObject panel)
    {
        foreach (var p in Panels()) if (p != panel && p.active) StartCoroutine(Leave(p));
        if (panel != null) panel.SetActiveRecursively(true);
    }
    IEnumerator Leave(GameObject panel)
    {
        yield return null;
        if (panel != null && panel != CurrentPanel) panel.SetActiveRecursively(false);
    }

    public void BringIn() { BringIn(0); }
    public void BringIn(int index) { BringIn(index, MENU_DIRECTION.Auto); }
    public void BringIn(int index, MENU_DIRECTION dir)
    {
        var panels = Panels();
        if (index >= 0 && index < panels.Count) BringIn(panels[index]);
    }
    public void BringIn(string name) { BringIn(name, MENU_DIRECTION.Auto); }
    public void BringIn(string name, MENU_DIRECTION dir)
    {
        foreach (var p in Panels()) if (p.name == name) { BringIn(p); return; }
    }
    void BringIn(GameObject panel)
    {
        Show(panel);
        history.Remove(panel);
        history.Add(panel);
    }
    public void MoveForward()
    {
        var panels = Panels();
        int i = CurrentPanel == null ? 0 : panels.IndexOf(CurrentPanel) + 1;
        if (i < panels.Count) BringIn(panels[i]);
    }
    public void MoveBack()
    {
        if (history.Count > 0) history.RemoveAt(history.Count - 1);
        Show(CurrentPanel);
    }
    public void Dismiss() { history.Clear(); Show(null); }
}

[Serializable]
public class PrefabListItem
{
    public GameObject item;
    public string itemText = "";
}

// Creates its items from prefabItems when it starts, under the list's child "Mover", as the
// engine's list holds them, and gives each its text through the item's SetText.
public class UIScrollList : MonoBehaviour
{
    public PrefabListItem[] prefabItems = new PrefabListItem[0];
    public readonly List<GameObject> items = new List<GameObject>();

    public void Start()
    {
        foreach (var p in prefabItems)
            if (p != null && p.item != null) CreateItem(p.item, p.itemText);
    }
    public GameObject CreateItem(GameObject prefab, string text)
    {
        var go = (GameObject)Instantiate(prefab);
        var mover = transform.Find("Mover");
        if (mover == null) { mover = new GameObject("Mover").transform; mover.parent = transform; }
        go.transform.parent = mover;
        go.SendMessage("SetText", text, SendMessageOptions.DontRequireReceiver);
        items.Add(go);
        return go;
    }
    public void ClearList(bool destroy)
    {
        foreach (var i in items) if (destroy) Destroy(i);
        items.Clear();
    }
    public int Count { get { return items.Count; } }
}

/*
 * Hub for the scene's UI button callbacks. It opens and closes panels through UIPanelManager
 * BringIn/MoveBack, parks the on-GUI containers off screen and brings them back, and tells the
 * NPCui2 dialogs, warehouse, furnace, store and skill objects to close. It also runs a quick-slot
 * consumable: a picker chooses one of four items, stored under the PlayerPrefs key "selectXP", and
 * the UseXP methods spend one, apply its effect and start a shared cooldown drawn on CDobj3. Awake
 * records the containers' scene positions before Start moves them away, so the open methods can
 * restore them. The static yaoshuiM and npcid and the static moveshow.show flag are shared with
 * other scripts.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class UIControlLoader : MonoBehaviour
{
    public SelectInventory SelInv;
    public GameObject[] Invicon;
    public int Levelnum;
    public int Loaded;
    public SelectAI SelAI;
    public GameObject[] Players;
    public int Loaded01;
    public UIPanelManager UIPM;	
    public UIPanelManager UIPMbag;	
    public UIPanelManager UIPMcang;
    public UIPanelManager UIPMsale;
    public UIPanelManager UIPFurnace;
    public UIPanelManager UIPSelectSkill;
    public UIPanelManager UIPStore;
    public UIPanelManager UIPYaoshui;
    public UIPanelManager UIPPingzi;
    public UIPanelManager UIPHecheng;
    public UIPanelManager UIPskSelect;
    public UIPanelManager UIPskTask;
    public UIPanelManager UIPMainTask;
    public UIPanelManager UIPsk;
    public PotionManage PotM;
    public SpriteText XPnum;
    public GameObject[] XPobj;
    public GameObject XPobjZong;
    public string bagStr;
    public GameObject[] tou;
    public NPCui2[] npcUI;
    public NPCui2[] npctask;
    public NPCui2 MainTaskNPC;
    /// <summary>
    /// One-based index into npctask, set outside this class. closeTask reads npctask[npcid - 1], so
    /// npcid must be at least 1 before that call.
    /// </summary>
    public static int npcid;
    public int Selid;
    public GameObject deletepic;
    public GameObject deletepic1;
    /// <summary>
    /// Slot index held between GetDelete or GetDeletemai opening a confirm box and yes or yesmai
    /// acting on it.
    /// </summary>
    public int invnum;
    public SellInventory sell;
    public GameObject bagclose;
    public UIPanelManager SelectBag;
    public moveshow MS;
    string str;
    public SkillsStats SS;
    public Furnace Furn;
    public Warehouse WHCang;
    public BuyStore BS;
    public GameObject xidian;
    public FollowerAI FAI;
    public PrivateStatus PS;
    /// <summary>
    /// True while the potion picker panels are brought in. GetXP1..GetXP4 do nothing unless it is
    /// set. Being static, it is shared by every instance and keeps its value across scene loads.
    /// </summary>
    public static bool yaoshuiM;
    public UIProgressBar CDobj1;
    public UIProgressBar CDobj2;
    public UIProgressBar CDobj3;
    /// <summary>
    /// Of these three flags, only canxp3 is read here. It gates all four UseXP methods and is
    /// cleared for the length of the cooldown.
    /// </summary>
    bool canxp1;
    bool canxp2;
    bool canxp3;
    public SpriteText bloodnum;
    public SpriteText EZmoney;
    /// <summary>
    /// Bonus level read once in Awake. UseXP1..UseXP3 use it to scale their heal or fury amounts.
    /// </summary>
    int passiveLevel;
    public Pickup LTabel;
    public LootableObject LTabelEQ;
    public GameObject jiadiantishi;
    public GameObject tishikuang;
    public int jinengdian;
    public DebugText deb;
    public SpriteText EZblood;
    public SpriteText CangText;
    public Jiahaokuang JHK;
    /// <summary>
    /// Tutorial step numbers. Each matching help flag lets its tutorial step fire once, and only
    /// when HSC.num + 1 equals that number.
    /// </summary>
    public int num;
    public int num1;
    public int num2;
    public int num3;
    public bool help;
    public bool help1;
    public bool help2;
    public bool help3;
    public helpscreencontrol HSC;
    public bool JoyBool;
    public Transform MainTaskObj;
    public Transform[] TaskPos;
    public GameObject onguibag;
    public GameObject onguicangku;
    public GameObject onguisell;
    public GameObject onguirong;
    /// <summary>
    /// Scene positions of the four containers captured in Awake. Only tempbag is written back, by
    /// OpenBag.
    /// </summary>
    Vector3 tempbag;
    Vector3 tempcang;
    Vector3 tempsell;
    Vector3 temprong;
    public virtual void Awake()
    {
        int SelectP = PlayerPrefs.GetInt("SelectP");
        // The key joins the selected hero id, "beidong" and 1. For example, hero 2 reads
        // "2beidong1", with 0 as the default.
        passiveLevel = PlayerPrefs.GetInt(SelectP + "beidong" + 1, 0);
        // Only onguibag and onguicangku are tested. onguisell and onguirong are dereferenced too,
        // so they must be assigned whenever those two are.
        if (onguibag && onguicangku) {
            tempbag = onguibag.transform.position;
            tempcang = onguicangku.transform.position;
            tempsell = onguisell.transform.position;
            temprong = onguirong.transform.position;
        }
    }
    bool isAd;
    public GameObject adwall;
    public virtual IEnumerator Start()
    {
        if (Application.loadedLevel == 1)
        {
        }
        isAd = false;
        
        
        // Seeds "MainTask1" and "MainTask2" with 901001 when they are missing or zero, so neither
        // key is left at 0.
        string przt0 = "MainTask" + 1;
        string przt1 = "MainTask" + 2;
        if (PlayerPrefs.GetInt(przt0,0) == 0) PlayerPrefs.SetInt(przt0,901001);
        if (PlayerPrefs.GetInt(przt1,0) == 0) PlayerPrefs.SetInt(przt1,901001);
            
        // HSC is looked up only in levels 28 and 29. Elsewhere it keeps its inspector value, and
        // when that is null every help call in this class is skipped.
        if (Application.loadedLevel == 28 || Application.loadedLevel == 29) HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
        PotM = (PotionManage)FindObjectOfType(typeof(PotionManage));
        Selid = PlayerPrefs.GetInt("SelectP");
        // Shows the portrait set for the stored hero; see touxiang.
        if (tou[0] != null)touxiang(Selid);
        if (deletepic != null) deletepic.SetActiveRecursively(false);
        if (deletepic1 != null) deletepic1.SetActiveRecursively(false);
        if (bagclose != null) bagclose.SetActiveRecursively(false);
        if (XPobjZong != null) XPobjZong.SetActiveRecursively(false);
        if (CDobj3 != null) CDobj3.gameObject.SetActiveRecursively(true);
        // Allows the first quick-slot use before any cooldown has run.
        canxp3 = true;
        StartCoroutine(GetSelectXP());
    // Defers the skill-point tip and the parking of containers by one frame.
    yield return null;
    diantishi();
     if (onguibag && onguicangku) {
            // Parks the containers off screen: the bag at x = 100 and the others at x = -100. The
            // close methods reuse these same coordinates.
            onguibag.transform.position = new Vector3(100, 0, 0);
            onguicangku.transform.position = new Vector3(-100, 0, 0);
            onguisell.transform.position = new Vector3(-100, 0, 0);
            onguirong.transform.position = new Vector3(-100, 0, 0);
        }
    }
    public virtual void Update()
    {
        if (PS != null)
        {
            // Compares the strings first, so a label is assigned only when the value has changed.
            if (EZmoney != null && EZmoney.Text != PS.money.ToString())
                EZmoney.Text = PS.money.ToString();
            if (EZblood != null && EZblood.Text != PS.bloodstone.ToString())
                EZblood.Text = PS.bloodstone.ToString();
        }
    }

    public virtual void Playshipin()
    {
        print("bo fang shi pin");
        // Plays the bundled movie full screen on a black background. A touch cancels it.
        iPhoneUtils.PlayMovie("weapon.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);
    }

    public virtual void OpenMainTask()
    {
        // TaskPos[1] is the shown position and TaskPos[0] the hidden one, so TaskPos needs at
        // least two entries.
        MainTaskObj.position = TaskPos[1].position;
    }
    public virtual void CloseMainTask()
    {
        MainTaskObj.position = TaskPos[0].position;
    }

    public virtual void diantishi()
    {
        if (jiadiantishi != null)
        {
            int Selid0 = PlayerPrefs.GetInt("SelectP");
            string jndnum = Selid0 + "ChaSP";
            // Points are stored per hero under hero id + "ChaSP". For example, hero 1 with 3
            // points reads "1ChaSP" = 3, which turns the tip on; 0 hides it.
            jinengdian = PlayerPrefs.GetInt(jndnum,0);
            if (jiadiantishi != null)
                if (jinengdian > 0)
                {
                    jiadiantishi.SetActiveRecursively(true);
                    if (tishikuang != null) tishikuang.active = true;
                    if (JHK != null)
                    {
                        // The static jiahaoshan flag keeps JHK.Select from being started again
                        // while it is set. skilltex clears it.
                        if (Jiahaokuang.jiahaoshan == false)
                        {
                            Jiahaokuang.jiahaoshan = true;
                            JHK.StartCoroutine(JHK.Select());
                        }
                    }
                }
                else
                {
                    jiadiantishi.SetActiveRecursively(false);
                    if (tishikuang != null) tishikuang.active = false;
                }
        }
    }

    public virtual void opencang()
    {
        CangText.Text = "这是你的储物箱，能用来储存战利品，如果满了，就需要卖掉一些不用的。";
        CangText.Color = Color.white;
    }
    public virtual void skilltex()
    {
        deb.StartCoroutine(deb.Skill());
        Jiahaokuang.jiahaoshan=false;
    }

    public virtual IEnumerator GetSelectXP()
    {
        // Waits one frame before reading the quick slot.
        yield return null;
        if (XPobj[0] != null)
        {
            int m = PlayerPrefs.GetInt("selectXP");
            // An unset slot (0) is treated as 1, so m is always 1..4 here and XPobj[m - 1] needs
            // four entries.
            if (m == 0) m = 1 ;
            if (m != 0)
            {
                XPobj[m - 1].active = true;
                if (m == 1) XPnum.Text = PotM.MinorHealthPotion.ToString();
                if (m == 2) XPnum.Text = PotM.HealthPotion.ToString();
                if (m == 3) XPnum.Text = PotM.RagePotion.ToString();
                if (m == 4) XPnum.Text = PotM.TransferRoll.ToString();
            }
            else XPnum.Text = string.Empty;

        }
    }
    public virtual void yaoshuimove()
    {
        if (yaoshuiM == false)
        {
            // Brings in both picker panels together. The GetXP methods move both back.
            UIPYaoshui.BringIn();
            UIPPingzi.BringIn();
            yaoshuiM = true;
            // Fires tutorial step num1 only once, and only when it is the next step after HSC.num.
            if (HSC != null && help1 == false && num1 == HSC.num + 1)
            {
                help1 = true;
                print(gameObject);
                HSC.StartCoroutine(HSC.help(num1,JoyBool));
            }
        }
    }

    public virtual void GetXP1()
    {
        if (yaoshuiM==true)
        {
            // Each GetXP method shows that item's stock, closes the picker, hides every slot icon
            // via XPobjZong and then enables the chosen one. It also persists the choice, so
            // GetSelectXP restores it in the next scene.
            XPnum.Text = PotM.MinorHealthPotion.ToString();
            UIPYaoshui.MoveBack();
            UIPPingzi.MoveBack();
            XPobjZong.SetActiveRecursively(false);
            XPobj[0].active = true;
            PlayerPrefs.SetInt("selectXP", 1);
            yaoshuiM = false;
        }
    }
    public virtual void GetXP2()
    {
        if (yaoshuiM == true)
        {
            XPnum.Text = PotM.HealthPotion.ToString();
            UIPYaoshui.MoveBack();
            UIPPingzi.MoveBack();
            XPobjZong.SetActiveRecursively(false);
            XPobj[1].active = true;
            PlayerPrefs.SetInt("selectXP", 2);
            yaoshuiM = false;
        }
    }
    public virtual void GetXP3()
    {
        if (yaoshuiM == true)
        {
            XPnum.Text = PotM.RagePotion.ToString();
            UIPYaoshui.MoveBack();
            UIPPingzi.MoveBack();
            XPobjZong.SetActiveRecursively(false);
            XPobj[2].active = true;
            PlayerPrefs.SetInt("selectXP", 3);
            yaoshuiM = false;
        }
    }
    public virtual void GetXP4()
    {
        if (yaoshuiM == true)
        {
            XPnum.Text = PotM.TransferRoll.ToString();
            UIPYaoshui.MoveBack();
            UIPPingzi.MoveBack();
            XPobjZong.SetActiveRecursively(false);
            XPobj[3].active = true;
            PlayerPrefs.SetInt("selectXP", 4);
            yaoshuiM = false;
        }
        // Unlike the other GetXP methods, this tutorial check runs even when the picker is not
        // open.
        if (HSC != null && help2 == false && num2 == HSC.num + 1)
        {
            help2 = true;
            print(gameObject);
            HSC.StartCoroutine(HSC.help(num2,JoyBool));
        }
    }
    public virtual void UseXP1() { 
        // Nested guards: a status object must exist, the stock must be above zero, the cooldown
        // must be over and the player must be alive. If any check fails, nothing is spent.
        if (PS!=null)
            if (PotM.MinorHealthPotion>0)
                if (canxp3)
                    if (!PS.dead)
                    {
                        // Stock is spent and the label refreshed before the heal is applied.
                        PotM.AddMHPotion(-1);
                        XPnum.Text = PotM.MinorHealthPotion.ToString();
                        canxp3 = false;
                        // Heal scales by 10% per point of the stored "beidong" value for the
                        // selected hero, read once in Awake; with passiveLevel = 3 this heals (int)(500 *
                        // 1.3) = 650.
                        PS.AddHealth((int)(500 * (1 + passiveLevel * 0.1f)));
                        // The cooldown bar restarts from 1. xpCD3 drains it and clears the lock on
                        // canxp3.
                        CDobj3.gameObject.SetActiveRecursively(true);
                        CDobj3.Value = 1 ;
                        StartCoroutine(xpCD3());
                        if (HSC != null)
                        {
                            print(gameObject);
                            // Uses the three-argument help overload with num2 and does not check
                            // help2, so it runs on every successful use while HSC is set.
                            HSC.StartCoroutine(HSC.help(num2, false, false));
                        }
                    }
    }
    public virtual void UseXP2()
    {
        if (PS != null)
            if (PotM.HealthPotion > 0)
                if (canxp3)
                    if (!PS.dead)
                    {
                        PotM.AddHPotion(-1);
                        XPnum.Text = PotM.HealthPotion.ToString();
                        canxp3 = false;
                        // Same scaling as the minor potion: with passiveLevel = 3 this heals (int)(2000 *
                        // 1.3) = 2600.
                        PS.AddHealth((int)(2000 *(1+passiveLevel*0.1f)));
                        CDobj3.gameObject.SetActiveRecursively(true);
                        CDobj3.Value = 1;
                        StartCoroutine(xpCD3());
                    }
    }
    public virtual void UseXP3()
    {
        if (PS != null)
            if (PotM.RagePotion > 0)
                if (canxp3)
                    if (!PS.dead)
                    {
                        // Spends one rage potion and adds fury instead of health, sharing the same
                        // cooldown as the heals.
                        PotM.AddRPotion(-1);
                        XPnum.Text = PotM.RagePotion.ToString();
                        canxp3 = false;
                        // Fury scales by only 5% per point; with passiveLevel = 4 this adds (int)(100 *
                        // 1.2) = 120.
                        PS.AddFury((int)(100 *(1+passiveLevel*0.05f)));
                        CDobj3.gameObject.SetActiveRecursively(true);
                        CDobj3.Value = 1 ;
                        StartCoroutine(xpCD3());
                    }
    }
    public virtual void UseXP4()
    {
        if (PS != null)
            if (PotM.TransferRoll > 0)
                if (canxp3)
                    if (Application.loadedLevel != 5)
                        if (!PS.dead)
                            if (Application.loadedLevel != 18)
                                if (Application.loadedLevel != 19)
                                {
                                    PotM.AddTRoll(-1);
                                    XPnum.Text = PotM.TransferRoll.ToString();
                                    canxp3 = false;
                                    PS.Transfer();
                                    CDobj3.gameObject.SetActiveRecursively(true);
                                    CDobj3.Value = 1;
                                    StartCoroutine(xpCD3());
                                }
        // This tutorial check sits outside the use guards, so it can fire even when the item was
        // not used.
        if (HSC != null && help3 == false && num3 == HSC.num + 1)
        {
            help3 = true;
            print(gameObject);
            HSC.StartCoroutine(HSC.helpmove(num3, false));
        }
    }

    public virtual IEnumerator xpCD3()
    {
        // Drains 0.3 per second. Starting from 1, the bar takes about 1 / 0.3 ≈ 3.3 seconds to
        // empty.
        while (CDobj3.Value > 0)
        {
            CDobj3.Value = CDobj3.Value - 0.3f * Time.deltaTime;
            // canxp3 is restored and the bar hidden only inside the loop, at the step where Value
            // reads exactly 0.
            if (CDobj3.Value == 0)
            {
                canxp3 = true;
                CDobj3.gameObject.SetActiveRecursively(false);
            }
            yield return null;
        }
    }

    public virtual void QDjia()
    {
        // The four furnace methods forward straight to Furnace with no checks, so Furn must be
        // assigned.
        Furn.QDjia();
    }
    public virtual void Furnacejia0()
    {
        Furn.JiaQian0();
    }
    public virtual void Furnacejia12()
    {
        Furn.JiaQian12();
    }
    public virtual void Furnacejia24()
    {
        Furn.JiaQian24();
    }

    public virtual void close()
    {

        // Closing the bag refreshes the inventory highlight, moves the panel back, parks the
        // container at x = 100 and re-enables the shared moveshow display.
        SelInv.liangUp();
        UIPMbag.MoveBack();
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        if (MS == null) MS = (moveshow)GameObject.FindObjectOfType(typeof(moveshow));
        moveshow.show = true;

    }
    public virtual void closeMainTask()
    {
        // Also clears nshow, which Closebag checks before it restores moveshow.show.
        UIPMainTask.MoveBack();
        moveshow.show = true;
        moveshow.nshow = false;
        if (MainTaskNPC != null)
        {
            MainTaskNPC.can = false;
            MainTaskNPC.bb = false;
            MainTaskNPC.StartCoroutine(MainTaskNPC.guanbi());
        }
    }

    public virtual void closeTask()
    {
        UIPskTask.MoveBack();
        moveshow.show = true;
        // Indexing assumes npcid is at least 1, as noted on the field.
        if (npctask[npcid-1] != null)
        {
            npctask[npcid - 1].can = false;
            npctask[npcid - 1].bb = false;
            npctask[npcid - 1].StartCoroutine(npctask[npcid - 1].guanbi());
        }
        // Also resets npcUI entries 9, 10 and 11 on every call, so npcUI must hold at least 12
        // entries.
        for (int i = 9; i < 12; i++) { 
            
            npcUI[i].can = false;
            npcUI[i].bb = false;
            npcUI[i].StartCoroutine(npcUI[i].guanbi());
        
        }
    }

    public virtual void closeCang()
    {
        // Closes both the bag and the warehouse panels, parking each at its usual off-screen x. It
        // then resets the warehouse's flags before calling its guanbi.
        SelInv.liangUp();
        UIPMbag.MoveBack();
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        UIPMcang.MoveBack();
        if (onguicangku) onguicangku.transform.position = new Vector3(-100, 0, 0);
        WHCang.can = false;
        WHCang.bb = false;
        WHCang.guanbi();
        if (MS == null) MS = (moveshow)GameObject.FindObjectOfType(typeof(moveshow));
        moveshow.show = true;
    }

    public virtual void closeselectskill()
    {
        UIPSelectSkill.MoveBack();
        // Each NPC dialog is closed the same way: can and bb are cleared, then its guanbi
        // coroutine runs. Entry 8 belongs to the skill-select panel.
        npcUI[8].can = false;
        npcUI[8].bb = false;
        npcUI[8].StartCoroutine(npcUI[8].guanbi());
        moveshow.show = true;

    }
    public virtual void closeFurnace()
    {
        UIPFurnace.MoveBack();
        // Entry 5 belongs to the furnace panel, which is also told to close itself.
        npcUI[5].can = false;
        npcUI[5].bb = false;
        npcUI[5].StartCoroutine(npcUI[5].guanbi());
        Furn.close();
        moveshow.show = true;
    }
    public virtual void closeSale()
    {
        SelInv.liangUp();
        UIPMbag.MoveBack();
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        UIPMsale.MoveBack();
        if (onguisell) onguisell.transform.position = new Vector3(-100, 0, 0);
        // The sale panel resets two dialogs, entries 6 and 2.
        npcUI[6].can = false;
        npcUI[6].bb = false;
        npcUI[6].StartCoroutine(npcUI[6].guanbi());
        npcUI[2].can = false;
        npcUI[2].bb = false;
        npcUI[2].StartCoroutine(npcUI[2].guanbi());
        if (MS == null) MS = (moveshow)GameObject.FindObjectOfType(typeof(moveshow));
        moveshow.show = true;
    }
    public virtual void closeStore()
    {
        // Both the store and the inventory refresh their highlight before their panels move back.
        // Entry 1 belongs to the store.
        BS.liangUp();
        SelInv.liangUp();
        UIPMbag.MoveBack();
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        UIPStore.MoveBack();

        npcUI[1].can = false;
        npcUI[1].bb = false;
        npcUI[1].StartCoroutine(npcUI[1].guanbi());
        moveshow.show = true;
    }
    public virtual void closeHC()
    {
        SelInv.liangUp();
        UIPHecheng.MoveBack();
        if (onguirong) onguirong.transform.position = new Vector3(-100, 0, 0);
        UIPMbag.MoveBack();
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        // Entry 7 belongs to the panel closed by closeHC.
        npcUI[7].can = false;
        npcUI[7].bb = false;
        npcUI[7].StartCoroutine(npcUI[7].guanbi());
        moveshow.show = true;
    }
    public virtual void closeSK()
    {
        // Clears the static openSK flag that openSK sets and resets dialog entry 3 before the
        // skill screen closes.
        NPCui2.openSK=false;
        npcUI[3].can=false;
        npcUI[3].bb=false;
        npcUI[3].StartCoroutine(npcUI[3].guanbi());
        SS.close();
    }
    public virtual void openSK()
    {
        // Swaps the skill-select panel for the skill panel and hides the moveshow display. It also
        // sets the static flags to openSK on and openSKselect off.
        UIPsk.BringIn();
        UIPskSelect.MoveBack();
        moveshow.show=false;
        npcUI[3].can=false;
        NPCui2.openSKselect=false;
        NPCui2.openSK=true;
    }
    public virtual void openXidian()
    {
        // Shows the xidian object over the skill-select panel. noXidian hides it again and
        // restores the display, while buxidian only hides it.
        xidian.SetActiveRecursively(true);
        moveshow.show=false;
        npcUI[3].can=false;
        UIPskSelect.MoveBack();
        NPCui2.openSKselect=false;

    }
    public virtual void noXidian()
    {
        xidian.SetActiveRecursively(false);
        moveshow.show=true;
    }
    public virtual void closePIC()
    {
        SelInv.liangUp();
        // Either loot source may be absent. Each assigned one has its guanbi called.
        if (LTabel != null) LTabel.guanbi();
        if (LTabelEQ != null) LTabelEQ.guanbi();
    }
    public virtual void OpenBag()
    {
        moveshow.show = false;
        UIPMbag.BringIn();
        // Restores the bag container to the position captured in Awake.
        if (onguibag) onguibag.transform.position = tempbag;
        bagclose.SetActiveRecursively(true);
        // Fires tutorial step num once, when it is next after HSC.num.
        if (HSC != null && help == false && num == HSC.num + 1)
        {
            help = true;
            print(gameObject);
            HSC.StartCoroutine(HSC.helpmove(num,JoyBool));
        }
    }
    public virtual void Closebag()
    {
        SelInv.liangUp();
        bagclose.SetActiveRecursively(false);
        if (onguibag) onguibag.transform.position = new Vector3(100, 0, 0);
        // Leaves the display hidden while nshow is set.
        if (!moveshow.nshow) moveshow.show = true;

        SelInv.helpshuxing();
    }




    public virtual void load()
    {
        // Both load methods store a marker under "Loaded" before switching to Levelnum. load
        // writes Loaded and loadInventory writes Loaded01.
        PlayerPrefs.SetInt("Loaded", Loaded);
        Application.LoadLevel(Levelnum);
    }
    public virtual void loadInventory()
    {
        PlayerPrefs.SetInt("Loaded", Loaded01);
        Application.LoadLevel(Levelnum);
    }
    public virtual void option()
    {
        Application.LoadLevel("option");
    }
    public virtual void GetInv()
    {
        // Moves the bag-select panel forward and hides adwall.
        SelectBag.MoveForward();
        adwall.SetActiveRecursively(false);
    }
    public virtual void DestroyInv(int i)
    {
        // Falls back to a scene search when SelInv is unassigned, in both DestroyInv and
        // DestroyInvmai.
        if (SelInv == null)
            SelInv = (SelectInventory)GameObject.FindObjectOfType(typeof(SelectInventory));
        SelInv.DesInv(i);
    }
    public virtual void DestroyInvmai(int i)
    {
        if (SelInv == null)
            SelInv = (SelectInventory)GameObject.FindObjectOfType(typeof(SelectInventory));
        SelInv.DesInvmai(i);
    }

    public virtual void GetDelete(int i)
    {
        // Opens a confirm box and remembers the slot. yes acts on invnum, and no just closes the
        // box.
        deletepic.SetActiveRecursively(true);
        invnum = i;
    }
    public virtual void GetDeletemai(int i)
    {
        // The second confirm box pairs with yesmai and nomai, which call DesInvmai instead of
        // DesInv.
        deletepic1.SetActiveRecursively(true);
        invnum = i;
    }
    public virtual void yes()
    {
        deletepic.SetActiveRecursively(false);
        DestroyInv(invnum);
    }
    public virtual void yesmai()
    {
        deletepic1.SetActiveRecursively(false);
        print("jia qian ++++++");
        DestroyInvmai(invnum);
    }
    public virtual void no()
    {
        deletepic.SetActiveRecursively(false);
    }
    public virtual void nomai()
    {
        deletepic1.SetActiveRecursively(false);
    }

    public virtual void buxidian()
    {
        xidian.SetActiveRecursively(false);
    }
    public virtual void touxiang(int i)
    {
        // Only 1 and 2 are handled: 1 enables portraits 0 and 3, and 2 enables portraits 1 and 2.
        // Any other value leaves the portraits unchanged. tou needs four entries.
        if (i == 1)
        {
            tou[0].active = true;
            tou[1].active = false;
            tou[2].active = false;
            tou[3].active = true;
        }
        if (i == 2)
        {
            tou[0].active = false;
            tou[1].active = true;
            tou[2].active = true;
            tou[3].active = false;
        }
    }

    public virtual void nan()
    {
        FAI = (FollowerAI)GameObject.FindObjectOfType(typeof(FollowerAI));
        // Switches to hero 1 when a FollowerAI exists in the scene, or when the current selection
        // differs from Selid. nv mirrors this for hero 2.
        if (FAI!=null || SelectInventory.selectpeople != Selid)
        {
            tou[0].active = true;
            tou[1].active = false;
            tou[2].active = false;
            tou[3].active = true;
            SelectInventory.selectpeople = 1;
            SelInv.AwakeInv(1);
        }
    }
    public virtual void nv()
    {
        FAI = (FollowerAI)GameObject.FindObjectOfType(typeof(FollowerAI));
        if (FAI!=null || SelectInventory.selectpeople != Selid)
        {
            tou[0].active = false;
            tou[1].active = true;
            tou[2].active = true;
            tou[3].active = false;
            SelectInventory.selectpeople = 2;
            SelInv.AwakeInv(2);
        }
    }
    public virtual void GetItemA() 
    {

    }
    public virtual void Getwuqi()
    {
        // Getwuqi, GetSelled and GetYaoshui pass category codes 1, 2 and 3 respectively to
        // sell.GetInv.
        sell.GetInv(1);
    }


    public virtual void GetSelled()
    {
        sell.GetInv(2);
    }

    public virtual void GetYaoshui()
    {
        sell.GetInv(3);
    }

    public virtual void SelMan()
    {
        // Hero selection works only in level 3. Players[0] answers SelMan and Players[1] answers
        // SelWom, and each starts its SelectOn coroutine.
        if (Application.loadedLevel == 3)
        {
            SelAI = (SelectAI)Players[0].GetComponent(typeof(SelectAI));
            SelAI.StartCoroutine(SelAI.SelectOn());
        }
    }
    public virtual void SelWom()
    {
        if (Application.loadedLevel == 3)
        {
            SelAI = (SelectAI)Players[1].GetComponent(typeof(SelectAI));
            SelAI.StartCoroutine(SelAI.SelectOn());
        }
    }


    public virtual void Buy()
    {
        // Starts the store's Buy coroutine on the store object itself.
        BS.StartCoroutine(BS.Buy());
    }


    public virtual void FZzhuan1()
    {
        // The three FZzhuan methods and zhuanhuan each start one Furnace coroutine on the furnace
        // object.
        Furn.StartCoroutine(Furn.Getfazhen1());
    }
    public virtual void FZzhuan2()
    {
        Furn.StartCoroutine(Furn.Getfazhen2());
    }
    public virtual void FZzhuan3()
    {
        Furn.StartCoroutine(Furn.Getfazhen3());
    }
    public virtual void zhuanhuan()
    {
        Furn.StartCoroutine(Furn.GetSoul());
    }
    public virtual void denglu()
    {
    }
    
    public virtual void AdScore(int i)
    {

        // AdScore adds bloodstone and AdMoney adds money. Both do nothing when no status object is
        // assigned.
        if (PS != null) PS.AddBloodStone(i);

    }
    public virtual void AdMoney(int i)
    {

        if (PS != null) PS.AddMoney(i);

    }
   
    public virtual void Main()
    {
    }
}

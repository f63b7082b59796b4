/*
 * Shows a weapon-specific skill button with its joystick only while the character's rage covers
 * the skill's cost, the skill has been learned and the shared moveshow.show flag is on. Start
 * loads the stored skill levels. GetPic runs once from Awake and then every ten seconds; it picks
 * the icon, rage cost and layout from the equipped weapon, then rescales that layout to the screen
 * through guiwei. Update shows or hides the texture, ring and Joysticks every frame from these
 * values. On the tutorial scene it also signals helpscreencontrol when the button first appears
 * and again when rage later falls below the cost.
 */
using UnityEngine;
using System.Collections;

//闪避技能提示贴图
[System.Serializable]
public class dunshow : MonoBehaviour
{
    //角色属性
    public PrivateStatus PS;
    //职业装备
    public SelectInventory ST;
    //技能属性
    public SkillsStats SS;
    //技能贴图
    public GUITexture GUIPic;
    //hud中技能对应图片
    public Texture2D[] icon;
    /// <summary>
    /// Set by GetPic: true only when the current weapon's second skill (index 1 of its level array)
    /// is above level 0.
    /// </summary>
    public bool xianshi;
    //贴图位置
    public Vector3 pos;
    //消耗的怒气
    public int nuqi;
    //贴图
    GUITexture gui;
    //摇杆
    public Joysticks js;
    public GUITexture quan;
    //滑动覆盖层
    public moveshow ms;
    //引导
    public bool nn;
    //技能
    public SkillClass[] skilljiandun;
    public SkillClass[] skillshuangjian;
    public SkillClass[] skilldajian;
    public SkillClass[] skilljuchui;
    public SkillClass[] skillbeidong;
    //上次等级
    public int[] jiandunLevel;
    public int[] shuangjianLevel;
    public int[] dajianLevel;
    public int[] juchuiLevel;
    public int[] beidongLevel;


    //引导次数
    public int num;
    /// <summary>
    /// help makes the first tutorial signal one-shot; help1 stays true from that signal until the
    /// low-rage signal has been sent.
    /// </summary>
    public bool help;
    //总控制脚本
    public helpscreencontrol HSC;
    public bool JoyBool;
    public bool help1;
    int stime;
    //屏幕适配后的位置与大小
    float insetX;
    float insetY;
    float insetWidth;
    float insetHeight;
    public int aa;
    public int bb;
    public int aa1;
    public int bb1;
    public void Awake()
    {
        //覆盖
        ms = (moveshow)GetComponent(typeof(moveshow));
        // Disabled during Awake, so this object's own moveshow never runs Start or Update;
        // visibility comes instead from the static moveshow.show set by other instances.
        ms.enabled = false;
        //装备预设
        ST = (SelectInventory)FindObjectOfType(typeof(SelectInventory));
        //技能预设
        SS = (SkillsStats)FindObjectOfType(typeof(SkillsStats));
        //摇杆
        js = (Joysticks)GetComponent(typeof(Joysticks));
        //测试贴图
        GUIPic = ST.iconhand[0];
        //改变图片
        StartCoroutine(GetPic());
    }
    public IEnumerator Start()
    {
        gui = (GUITexture)GetComponent(typeof(GUITexture));
        //总控制
        if (Application.loadedLevel == 28)
            HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
        //角色
        int Selid = PlayerPrefs.GetInt("SelectP");
        //武器（读取数值）
        for (int i = 0; i < 4; i++)
        {
            //技能名称
            string UpingName = Selid + "jiandun" + i;
            // Keys join the selected character, the weapon name and the slot, e.g. character 1,
            // slot 2 gives "1jiandun2". PlayerPrefs.GetInt returns 0 for a key never saved, so an
            // unlearned skill reads as level 0. Each skill and level array needs at least four
            // entries.
            skilljiandun[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
            UpingName = Selid + "shuangjian" + i;
            skillshuangjian[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
            UpingName = Selid + "dajian" + i;
            skilldajian[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
            UpingName = Selid + "juchui" + i;
            skilljuchui[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
            UpingName = Selid + "beidong" + i;
            skillbeidong[i].SkillLevel = PlayerPrefs.GetInt(UpingName);
            //记录等级
            jiandunLevel[i] = skilljiandun[i].SkillLevel;
            shuangjianLevel[i] = skillshuangjian[i].SkillLevel;
            dajianLevel[i] = skilldajian[i].SkillLevel;
            juchuiLevel[i] = skilljuchui[i].SkillLevel;
            beidongLevel[i] = skillbeidong[i].SkillLevel;
        }
        while (true)
        {
            // GetPic's 0.5 second wait lets the loop above fill the level arrays before the run
            // started in Awake reads them. After that the icon refreshes every ten seconds, and
            // yield return StartCoroutine waits for each run to finish.
            yield return new WaitForSeconds(10);
            yield return StartCoroutine(GetPic());
        }
    }
    public void Update()
    {//HPadd怒气大于消耗并且允许滑动并且能看到技能数值
        if (PS.nuqi >= nuqi && xianshi && moveshow.show)
        {
            //是否为默认，不是则开启
            if (!guiTexture.enabled)
            {
                guiTexture.enabled = true;
                js.enabled = true;
                quan.guiTexture.enabled = true;
                // Only on the tutorial scene, where HSC is found, and only when num is the step
                // right after HSC.num, helpscreencontrol is told once that this button appeared.
                if (HSC != null && help == false && num == HSC.num + 1)
                {
                    //只能有效一次
                    help = true;
                    //将此技能做一次有效bool
                    help1 = true;
                    print("kai shi shan" + gameObject);
                    HSC.StartCoroutine(HSC.help(num, JoyBool));
                }
            }
        }
        else if (guiTexture.enabled)
        {    //不在条件内，关闭，摇杆归位
            guiTexture.enabled = false;
            quan.guiTexture.enabled = false;
            //摇杆归位
            js.ResetJoystick();
            js.enabled = false;
        }
        //怒气不足并且发过光，记录相关
        if (help == true && PS.nuqi < nuqi && help1 == true && num == HSC.num)
        {
            //设置记录失效
            help1 = false;
            // help is set only after HSC was found, so HSC.num in the condition above is read only
            // when HSC exists; this second signal, with false, is sent once rage drops below the
            // cost at step num.
            print("kai shi shan" + gameObject);
            HSC.StartCoroutine(HSC.help(num, false));
        }
    }
    //新手没有装备的时候，是默认的攻击
    //有装备，但是技能顺序与icon的不符合，所以需改变贴图对应枪的类型
    public IEnumerator GetPic()
    {
        yield return new WaitForSeconds(0.5f);
        if (ST.equipped[2] != null)
        {
            if (ST.equipped[2].weaponType == WeaponType.jiandun)
            {
                if (jiandunLevel[1] > 0) xianshi = true; else
                    xianshi = false;
                ((GUITexture)GetComponent(typeof(GUITexture))).texture = icon[0];
                //微调叉叉的位置
                js.can = true;
                // can is raised only while the joystick is reset and huan is called, then lowered
                // again; the hammer branch skips huan here and relies on the call at the end of
                // GetPic.
                js.ResetJoystick();
                // Insets here are in reference units of a 960 by 640 layout measured from the
                // right edge; guiwei converts them to screen pixels afterwards.
                guiTexture.pixelInset = new Rect(703.1046f, 16.47197f, 80.98315f, 74.92518f);

                js.huan();
                js.can = false;
                nuqi = 20;
            }
            if (ST.equipped[2].weaponType == WeaponType.shuangdao)
            {
                if (shuangjianLevel[1] > 0) xianshi = true; else
                    xianshi = false;
                nuqi = 15;
                ((GUITexture)GetComponent(typeof(GUITexture))).texture = icon[1];
                js.can = true;
                js.ResetJoystick();
                guiTexture.pixelInset = new Rect(686.8693f, 29.59751f, 85.19923f, 62.50538f);
                js.huan();
                js.can = false;
            }
            if (ST.equipped[2].weaponType == WeaponType.dajian)
            {
                if (dajianLevel[1] > 0) xianshi = true; else
                    xianshi = false;
                ((GUITexture)GetComponent(typeof(GUITexture))).texture = icon[2];
                nuqi = 25;
                js.can = true;
                js.ResetJoystick();
                guiTexture.pixelInset = new Rect(700.8821f, 34.71745f, 85.19923f, 62.50538f);


                js.huan();
                js.can = false;
            }
            if (ST.equipped[2].weaponType == WeaponType.hammer)
            {
                if (juchuiLevel[1] > 0) xianshi = true; else
                    xianshi = false;
                ((GUITexture)GetComponent(typeof(GUITexture))).texture = icon[3];
                nuqi = 25;
                js.can = true;
                js.ResetJoystick();
                guiTexture.pixelInset = new Rect(694.7117f, 30.31665f, 85.19923f, 62.50538f);
                js.can = false;
            }
        }
        else
        {
            // No weapon in slot 2: the first icon and layout, gated by the jiandun level, but with
            // a cost of 15 instead of the 20 used when that weapon is equipped.
            if (jiandunLevel[1] > 0) xianshi = true; else
                xianshi = false;
            ((GUITexture)GetComponent(typeof(GUITexture))).texture = icon[0];
            //微调叉叉的位置
            js.can = true;
            js.ResetJoystick();
            guiTexture.pixelInset = new Rect(703.1046f, 16.47197f, 80.98315f, 74.92518f);


            js.huan();
            //设置回可摇动
            js.can = false;
            nuqi = 15;
        }

        // guiwei scales whatever inset is current, so it must come right after a fresh reference
        // inset; a second call would scale it twice. defaultRect then keeps the screen-space rect.
        guiwei();
        //记录默认坐标
        js.defaultRect = guiTexture.pixelInset;
        //归位
        js.huan();
    }

    public void guiwei()
    {
        gui = (GUITexture)GetComponent(typeof(GUITexture));
        // Scale is Screen.height / 640, and x keeps its scaled distance from the right edge. On
        // 1920x1080 the factor is 1.6875, so x 703.1046 becomes 1920 − 256.8954 × 1.6875 ≈ 1486.5,
        // and y 16.47 becomes about 27.8.
        insetX = Screen.width - ((960 - gui.pixelInset.x) * 0.0015625f) * Screen.height;
        insetY = gui.pixelInset.y * 0.0015625f * Screen.height;
        insetWidth = gui.pixelInset.width * 0.0015625f * Screen.height;
        insetHeight = gui.pixelInset.height * 0.0015625f * Screen.height;
        //重新定义空间
        gui.pixelInset = new Rect(insetX, insetY, insetWidth, insetHeight);
    }
}

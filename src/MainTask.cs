/*
 * Tracks each character's main-quest progress as a six-digit ID saved in PlayerPrefs under
 * "MainTask" plus the SelectP value, and turns that ID into dialogue, journal text and rewards.
 * MainTask builds the dialogue panel (GetTask), advances the ID on confirm (Queding → SaveID →
 * GetTask), and arms then pays rewards through the saved "mainIsjia" flag (Canjia, jiangli).
 * MainTaskIcon reads the same key to draw a per-chapter journal through MainTask.GMainRequest,
 * plus a side-quest tab built from saved Task1–Task3 states. MainTaskQiu is a trigger that moves
 * the saved ID from 904002 to 904003 once the saved level reaches 10. MapCamera is a top-right
 * minimap camera that follows the local player. The classes reread the ID from PlayerPrefs before
 * acting, so the saved value, not a field, is the state they share.
 */
using System;

using UnityEngine;

using System.Collections;

[Serializable]
public class MainTask : MonoBehaviour
{
    public int MainTaskID; //主线任务ID
    public string[] mainNPC; //任务内NPC通用词
    public string[] sainNPC; //任务外NPC通用词
    public string[] textPlayerMan; //任务玩家词
    public string[] textPlayerWom;
    public string[] textTitle; //任务标题
    /// <summary>
    /// Reward tables indexed the same way as the text tables, by the index MainRequest derives from
    /// an ID; jiangli pays GoldNum, BloodNum and ExpNum at that index.
    /// </summary>
    public int[] GoldNum; //完成奖励
    public int[] ExpNum;
    public int[] BloodNum;
    /// <summary>
    /// Quest IDs at which opening the dialogue arms a reward; Start zeroes entry 8 in scene 31, and
    /// a zero entry matches no ID that Start would keep.
    /// </summary>
    public int[] JiangLiID;
    public Mainquest taskObj;
    public TaskQuedingText TQT;
    public UIControlLoader UICL;
    public GameObject TaskList;
    public GameObject TaskListObj;
    public Transform TaskListPos;
    public SpriteText NPCstr;
    public SpriteText Playerstr;
    public GameObject StrObj;
    /// <summary>
    /// Copy of the saved "Normaltj" flag; Queding advances most steps only when it is 1, and SaveID
    /// clears the saved flag after every advance.
    /// </summary>
    public int Normaltj;
    public maintasknpc MainTN;
    public bool GGGGG= false;
    public int GGGGGid;
    /// <summary>
    /// True once Canjia arms a reward; mirrors the saved "mainIsjia" key until jiangli clears both.
    /// </summary>
    public bool mainIsjia;
    public PrivateStatus PS;
    public int num;
    /// <summary>
    /// Keeps the help screen at 903005 from starting more than once per instance.
    /// </summary>
    public bool help;
    public helpscreencontrol HSC;
    public bool JoyBool;
    public int Selid;//1男2女
    /// <summary>
    /// PlayerPrefs key for this character's progress, "MainTask" followed by the SelectP value; it
    /// is also the prefix of the t+"jia" key.
    /// </summary>
    public string t;
    public SpriteText[] useST;
    public GameObject[] useObj;
    public UIScrollList useUISL;
    public GameObject[] touicon;
    public UIListItem UIListItemwenzi;
    public Transform wenzi;
    public int ppv;
    public Mainquest TO;


    public virtual void Start()
    {

        // Scene indexes decide what gets wired: scenes 28 and 29 look up the help screen used by
        // jiangli, and scenes 5, 29 and 31 each show one touicon entry, so touicon needs at least
        // three elements.
        if (Application.loadedLevel == 28 || Application.loadedLevel == 29)
            HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));

        if (Application.loadedLevel == 5)
            touicon[0].active = true;

        if (Application.loadedLevel == 29)
            touicon[1].active = true;

        if (Application.loadedLevel == 31)
            touicon[2].active = true;

        Selid = PlayerPrefs.GetInt("SelectP");
        t = "MainTask" + Selid;

        MainTaskID = PlayerPrefs.GetInt(t, 901001); //得到存的或初始化


        if (PlayerPrefs.GetInt("mainIsjia", 0) == 1)
            mainIsjia = true;

        // Any stored value under six digits is replaced, because the ID parsing reads digit
        // positions 1, 2 and 5 and Substring throws on a shorter string.
        if (MainTaskID == 0 || MainTaskID < 100000)
        {
            MainTaskID = 901001;
            PlayerPrefs.SetInt(t, MainTaskID);
        }

        Normaltj = PlayerPrefs.GetInt("Normaltj", 0);

        // In scene 31 the ninth reward step is switched off and the wenzi text is moved to height
        // ppv.
        if (Application.loadedLevel == 31)
        {
            JiangLiID[8] = 0;
            Vector3 pos = wenzi.localPosition;
            pos.y = ppv;
            wenzi.localPosition = pos;
        }


    }

    /// <summary>
    /// Builds a fresh Mainquest for a six-digit ID; the passed task is ignored and replaced. The
    /// table index joins the two chapter digits with the last digit: 903005 gives "03"+"5" = 35 and
    /// 910003 gives "10"+"3" = 103, so each text and reward array must be longer than the highest
    /// such index.
    /// </summary>
    public virtual Mainquest MainRequest(int id, Mainquest task)
    {
        if (id == 0 || id < 100000)
        {
            return null;
        }
        else
        {
            task = new Mainquest();
            int index = int.Parse(id.ToString().Substring(1, 2) + id.ToString().Substring(5, 1));//主线的任务ID归类
            // Away from the NPC, a generic line with zero rewards is returned instead of the table
            // row.
            if (MainTN.InTask()) //是否靠近NPC
            {
                task.mainNPC = mainNPC[index];
                task.sainNPC = sainNPC[index];
                task.textPlayerMan = textPlayerMan[index];

                // Only chapter 01 has separate female answers; later chapters reuse the male text
                // for both.
                if (int.Parse(id.ToString().Substring(1, 2)) == 1)
                    task.textPlayerWom = textPlayerWom[index];
                else
                    task.textPlayerWom = textPlayerMan[index];

                task.textTitle = textTitle[index];
                task.GoldNum = GoldNum[index];
                task.ExpNum = ExpNum[index];
                task.BloodNum = BloodNum[index];
            }
            else
            {
                task.mainNPC = "嘿,你还等什么？";
                task.sainNPC = "嘿,你还等什么？";
                task.textPlayerMan = "再见";
                task.textPlayerWom = "再见";
                task.textTitle = " ";
                task.GoldNum = 0;
                task.ExpNum = 0;
                task.BloodNum = 0;
            }

            return task;
        }

    }




    /// <summary>
    /// Same lookup as MainRequest, but it uses the table row whatever the NPC distance;
    /// MainTaskIcon calls it for the journal.
    /// </summary>
    public virtual Mainquest GMainRequest(int id, Mainquest task)
    {
        if (id == 0 || id < 100000)//100000是为了判断ID长度
        {
            return null;
        }
        else
        {
            task = new Mainquest();
            int index = int.Parse(id.ToString().Substring(1, 2) + id.ToString().Substring(5, 1));//主线的任务ID归类
            task.mainNPC = mainNPC[index];
            task.sainNPC = sainNPC[index];
            task.textPlayerMan = textPlayerMan[index];

            if (int.Parse(id.ToString().Substring(1, 2)) == 1)
                task.textPlayerWom = textPlayerWom[index];
            else
                task.textPlayerWom = textPlayerMan[index];

            task.textTitle = textTitle[index];
            task.GoldNum = GoldNum[index];
            task.ExpNum = ExpNum[index];
            task.BloodNum = BloodNum[index];

            return task;
        }

    }



    /// <summary>
    /// Rebuilds the dialogue panel for the saved ID. Everything before the first yield runs inside
    /// StartCoroutine itself, so the reward check and panel creation finish before the caller
    /// continues; Queding depends on this when it tests mainIsjia right after starting the
    /// coroutine.
    /// </summary>
    public virtual System.Collections.IEnumerator GetTask() //任务界面生成和显示并放至任务面板上
    {
        print(MainTaskID + "  -- adsfjlladjfg");
        // Reread because SaveID or MainTaskQiu may have changed the saved value since the field
        // was last set.
        MainTaskID = PlayerPrefs.GetInt(t, 901001);
        if (TaskListObj != null)
            Destroy(TaskListObj); //若已开启任务界面则先关闭


        // Reaching a step listed in JiangLiID arms a reward through the saved "mainIsjia" flag,
        // once: the step armed is saved under t + "jia", so its dialogue opened again arms nothing.
        // The flag survives reloads until jiangli pays it out.
        for (int i = 0; i < JiangLiID.Length; i++)//判断领奖位置用
        {
            if (MainTaskID == JiangLiID[i] && PlayerPrefs.GetInt(t + "jia") != MainTaskID)
            {
                print(MainTaskID + "=== fu he jiang li" + i + " hao " + JiangLiID[i]);
                Canjia();
            }
        }


        TaskListObj = (GameObject)Instantiate(TaskList); //放在任务容器上 直接放container里没用 
        TaskListObj.transform.parent = TaskListPos; //container
        TaskListObj.transform.localPosition = new Vector3(0, 0, -1);//调位置





        // Texts are filled one frame after instantiation. The child paths below name runtime
        // copies ("(Clone)"); if one is missing, Find returns null and the GetComponent call
        // throws.
        yield return null;

        // Uses MainRequest, so away from the NPC the panel shows the generic fallback line.
        taskObj = MainRequest(MainTaskID, taskObj); //领任务具体内容 将记录的ID传入

        Transform titleNode = TaskListObj.transform.Find("Mover/TaskBiaoti(Clone)/control_text"); //得到任务题目
        useST[0] = (SpriteText)titleNode.GetComponent(typeof(SpriteText));

        Transform mainTextNode = TaskListObj.transform.Find("Mover/TaskTextMain(Clone)/control_textTaskMain"); //任务主体对话
        useST[1] = (SpriteText)mainTextNode.GetComponent(typeof(SpriteText));

        Transform answerNode = TaskListObj.transform.Find("Mover/TaskQuedinMain(Clone)/control_quedingMain"); //玩家选择回答
        useST[2] = (SpriteText)answerNode.GetComponent(typeof(SpriteText));


        useST[0].Text = taskObj.textTitle; //文字内容
        // A Selid other than 1 or 2 leaves the answer text as the prefab had it.
        if (Selid == 1)
            useST[2].Text = taskObj.textPlayerMan;
        else if (Selid == 2)
            useST[2].Text = taskObj.textPlayerWom;

        useST[1].Text = taskObj.mainNPC;

        yield return null;

        // This lookup searches the whole scene by name rather than under TaskListObj, and it runs
        // one more frame later.
        StrObj = GameObject.Find("TaskMain list(Clone)/Mover/TaskQuedinMain(Clone)/control_quedingMain"); //文字显示调整 左对齐
        if (StrObj != null)
        {
            Playerstr = (SpriteText)StrObj.GetComponent(typeof(SpriteText));
            if (Playerstr != null)
                Playerstr.anchor = SpriteText.Anchor_Pos.Upper_Left; //左对齐
        }
    }

    /// <summary>
    /// Handles the confirm button: rereads the saved ID and Normaltj, then closes, jumps to a fixed
    /// next ID, or steps the ID by one.
    /// </summary>
    public virtual void Queding()
    {
        /* 询问是否接受任务 先显示任务标题 提示任务 再根据任务具体信息配存档 */
        MainTaskID = PlayerPrefs.GetInt(t, 901001); //主线任务
        if (MainTN != null)
            MainTN.SetTaskId();
        Normaltj = PlayerPrefs.GetInt("Normaltj", 0);
        print("Normaltj == " + Normaltj + " --- " + MainTaskID);

        // Joins digit 1 and digit 5: 910002 gives "1"+"2" = 12 and ends the dialogue with no
        // advance or payout, while 901002 gives "0"+"2" = 2 and carries on.
        if (int.Parse(MainTaskID.ToString().Substring(1, 1) + MainTaskID.ToString().Substring(5, 1)) == 12)
        {
            UICL.closeMainTask();
            print("fan hui");
            return;
        }


        // Listed steps jump to a fixed next ID; only 901002 and 902003 advance without Normaltj
        // being 1. These branches don't return, so once GetTask has armed a reward for the new ID,
        // the code below closes the panel and pays it at once.
        if (MainTaskID == 901002)
        {
            SaveID(902002);
           
            StartCoroutine(GetTask());

        }
        else if (MainTaskID == 902003)
        {
            SaveID(903001);

            StartCoroutine(GetTask());

        }
        else if (MainTaskID == 903007 && Normaltj == 1)
        {
            SaveID(904002);

            StartCoroutine(GetTask());
        }
        else if (MainTaskID == 904004 && Normaltj == 1)
        {
            SaveID(905002);

            StartCoroutine(GetTask());

        }
       
        else if (MainTaskID == 905004 && Normaltj == 1)
        {
            SaveID(906001);

            StartCoroutine(GetTask());
        }
        else if (MainTaskID == 906004 && Normaltj == 1)
        {
            SaveID(907002);

            StartCoroutine(GetTask());

        }
        else if (MainTaskID == 907007 && Normaltj == 1)
        {
            SaveID(908002);

            StartCoroutine(GetTask());

        }
        else if (MainTaskID == 908005 && Normaltj == 1)
        {
            SaveID(909002);

            StartCoroutine(GetTask());
        }
        else if (MainTaskID == 909003 && Normaltj == 1)
        {
            SaveID(910001);

            StartCoroutine(GetTask());
        }
        else if (MainTaskID == 910001 && Normaltj == 1)
        {
            SaveID(910002);

            StartCoroutine(GetTask());

        }

        else if (MainTaskID == 910003 && Normaltj == 1)
        {
            // Skips 910004, and GetFuhao runs after the new ID is saved and the panel rebuilt.
            SaveID(910005);

            StartCoroutine(GetTask());

            MainTN.GetFuhao();  //配表易出错
        }
        else if (MainTaskID == 910006 && Normaltj == 1)
        {
            SaveID(910007);

            StartCoroutine(GetTask());

            MainTN.GetFuhao();
        }


        else if (Normaltj == 1)
        {
            // Any other ID with Normaltj 1 moves to the next number, e.g. 903001 to 903002. This
            // branch returns, so a reward armed here waits for a later Queding that reaches the
            // closing code.
            print ("jia le  yi ge");
            MainTaskID++;
            SaveID(MainTaskID);

            StartCoroutine(GetTask());
            return;
        }
        


        // Reached when no step advances because Normaltj isn't 1, or after a listed jump.
        UICL.closeMainTask(); //关闭任务
        if (mainIsjia)
            jiangli();

    }

    /// <summary>
    /// Arms the reward for the current ID and records that ID under t+"jia"; GetTask checks this so
    /// the same step can't arm twice.
    /// </summary>
    public virtual void Canjia()
    {
        PlayerPrefs.SetInt("mainIsjia", 1);
        PlayerPrefs.SetInt(t + "jia", MainTaskID);
        mainIsjia = true;
    }

    /// <summary>
    /// Pays for the ID that is current at payout, not the one Canjia recorded; for 906001 the index
    /// is "06"+"1" = 61.
    /// </summary>
    public virtual void jiangli()
    {
        /* 领取任务奖励 使用MainTaskID */

        PlayerPrefs.SetInt("mainIsjia", 0);
        // The saved flag is cleared before paying; when PS is null nothing is added, but the
        // reward is still used up.
        mainIsjia = false;
        int index = int.Parse(MainTaskID.ToString().Substring(1, 2) + MainTaskID.ToString().Substring(5, 1));//主线的任务ID归类
        print(index);
        if (PS != null)
        {
            PS.AddMoney(GoldNum[index]); //加钱
            PS.AddBloodStone(BloodNum[index]);
            PS.AddExp(ExpNum[index]);
        }

        // The help screen starts only at 903005, only when Start found HSC (scenes 28 and 29), and
        // at most once per instance through help.
        if (MainTaskID == 903005)
            if (HSC != null)
                if (!help)
                {
                    help = true;
                    print(this.gameObject);
                    if(HSC.active)
                        HSC.StartCoroutine(HSC.help(num, JoyBool));
                }




        // These three IDs also start MainTN's PlayWork after the payout.
        if (MainTaskID == 906001 || MainTaskID == 907005 || MainTaskID == 908004)
        {
            MainTN.PlayWork();
        }
    }



    /// <summary>
    /// Every advance clears the saved Normaltj, so each conditional step in Queding needs the flag
    /// set to 1 again; the field Normaltj is refreshed only when Queding rereads it.
    /// </summary>
    public virtual void SaveID(int id)
    {
        PlayerPrefs.SetInt("Normaltj", 0);
        /* 保存进度到本地 存确定后的任务id 并重新传递*/
        MainTaskID = id;
        PlayerPrefs.SetInt(t, MainTaskID);
    }



    public virtual void Main()
    {

    }
}

[Serializable]
public class MainTaskIcon : MonoBehaviour
{
    public GameObject[] TaskIcon;
    /// <summary>
    /// Index of the journal chapter on show; chapter n of the ID maps to Tasknum n-1.
    /// </summary>
    public int Tasknum;
    public int MainTaskid;
    public int Selid;//1男2女
    public string t;
    public SpriteText MTtext;
    public SpriteText MTtexttishi;
    public Mainquest Tobj;
    public MainTask MT;
    public string[] MtText;
    public Transform[] anniu;
    public Transform[] Gpos;//0-任务菜单1-底部任务
    //zuo 0 you 1
    public GameObject[] TaskPre;
    public GameObject TaskList;
    public GameObject TaskListObj;
    public Transform TaskListPos;
    public GameObject Tasktex;
    public GameObject Taskqd;
    public GameObject Taskbt;
    public SpriteText[] useST;
    public GameObject[] useObj;
    public UIScrollList useUISL;
    /// <summary>
    /// Highlight frame; it is parked at y = -2500 to hide it, and xianshi moves it onto the
    /// selected icon.
    /// </summary>
    public Transform kuang;


    public virtual void Start()
    {
        Selid = PlayerPrefs.GetInt("SelectP");
        t = "MainTask" + Selid;

        int hiddenY = -2500;
        Vector3 pos = kuang.position;
        pos.y = hiddenY;
        kuang.position = pos;
    }
    public virtual void Update()
    {
    }
    /// <summary>
    /// Reads the saved ID with default 0 and fills Tobj through GMainRequest before drawing the
    /// hint for Tasknum.
    /// </summary>
    public virtual void GetTask()
    {
        //取选定角色的任务进程ID
        MainTaskid = PlayerPrefs.GetInt(t);

        Tobj = MT.GMainRequest(MainTaskid, Tobj);
        xianshi();
    }
    /// <summary>
    /// Puts the frame one unit lower in z than the selected icon, then writes that chapter's title
    /// and progress hint.
    /// </summary>
    public virtual void xianshi()
    {
        int index = int.Parse(MainTaskid.ToString().Substring(1, 2) + MainTaskid.ToString().Substring(5, 1));//主线的任务ID归类

        kuang.position = TaskIcon[Tasknum].transform.position;

        float frontZ = kuang.position.z - 1;
        Vector3 pos = kuang.position;
        pos.z = frontZ;
        kuang.position = pos;
        // Only chapters up to the current one get text: with 905002 the chapter is 5, so Tasknum 0
        // to 4 show hints and higher ones are blanked.
        if (Tasknum <= int.Parse(MainTaskid.ToString().Substring(1, 2)) - 1)
        {
            MTtext.Text = MtText[Tasknum];
            // Each chapter first tests exact IDs for its open state, then a test that also accepts
            // its Tasknum. An earlier chapter, whose IDs no longer match, therefore reaches its
            // Tasknum test and shows the finished count; e.g. Tasknum 1 with ID 905002 shows the
            // church line at 1/1.
            if (MainTaskid == 901001 || MainTaskid == 901002)
                MTtexttishi.Text = "跟老者对话  0/1";
            else if (MainTaskid == 901003 || Tasknum == 0)
                MTtexttishi.Text = "跟老者对话 .  1/1";
            else if (MainTaskid == 902002)
                MTtexttishi.Text = "找到教堂 .  0/1";
            else if (MainTaskid == 902003 || Tasknum == 1)
                MTtexttishi.Text = "找到教堂 .  1/1 \n 杀死怪物 1/1 ";
            else if (MainTaskid == 903001 || MainTaskid == 903005 || MainTaskid == 903006)
                MTtexttishi.Text = "询问到达星辰坠落之地的方法. 0/1";
            else if (MainTaskid == 903008 || Tasknum == 2)
                MTtexttishi.Text = "询问到达星辰坠落之地的方法. 1/1";
            else if (MainTaskid == 904002)
                MTtexttishi.Text = "在你达到10级以上时进入星辰坠落之地，也许你需要买个强力炸弹来打通道路。0/1";
            else if (MainTaskid == 904003 || Tasknum == 3)
                MTtexttishi.Text = "在你达到10级以上时进入星辰坠落之地，也许你需要买个强力炸弹来打通道路。1/1";
            else if (MainTaskid == 905002)
                MTtexttishi.Text = "探寻星辰坠落之地的传送门。 杀死传送门附近的boss获得一个画满奇怪恶魔符号的水晶 0/1";
            else if (MainTaskid == 905003 || Tasknum == 4)
                MTtexttishi.Text = "探寻星辰坠落之地的传送门。 杀死传送门附近的boss获得一个画满奇怪恶魔符号的水晶 1/1";
            else if (MainTaskid == 906001 || MainTaskid == 906002 || MainTaskid == 906003 || MainTaskid == 906004)
                MTtexttishi.Text = "听npc讲水晶的故事 0/1";
            else if (MainTaskid == 906005 || Tasknum == 5)
                MTtexttishi.Text = "听npc讲水晶的故事 1/1";
            else if (MainTaskid == 907002)
                MTtexttishi.Text = "到北方洞穴去，寻找第二块水晶的下落。 0/1";
            else if (MainTaskid == 907003 || Tasknum == 6)
                MTtexttishi.Text = "到北方洞穴去，寻找第二块水晶的下落。 1/1";
            else if (MainTaskid == 908002)
                MTtexttishi.Text = "探索剩下的地下洞穴，获得剩余的水晶。 0/1";
            else if (MainTaskid == 908003 || Tasknum == 7)
                MTtexttishi.Text = "探索剩下的地下洞穴，获得剩余的水晶。 1/1";
            else if (MainTaskid == 909002)
                MTtexttishi.Text = "带上拼接好的水晶，到传送门去。 0/1";
            else if (MainTaskid == 909003 || Tasknum == 8)
                MTtexttishi.Text = "传送到外域 1/1";
            else if (int.Parse(MainTaskid.ToString().Substring(0, 5))>=91000)
            {
                // From chapter 10 on, the last digit picks the stage; at stage 2 the crystal and
                // blade counts come from digits 4 and 3, e.g. 910132 shows 3/4 and 1/1. Other last
                // digits leave the previous hint in place.
                if (int.Parse(MainTaskid.ToString().Substring(5, 1))==2)
                    MTtexttishi.Text = "找到黑水晶。 " + int.Parse(MainTaskid.ToString().Substring(4, 1)) + "/4 \n 找到黑暗之刃 " + int.Parse(MainTaskid.ToString().Substring(3, 1)) + "/1 \n 使用黑水晶强化武器 0/1 \n 击败最终怪物。 0/1";
                else if (int.Parse(MainTaskid.ToString().Substring(5, 1)) == 3)
                    MTtexttishi.Text = "找到黑水晶。 4/4 \n 找到黑暗之刃 1/1 \n 使用黑水晶强化武器 1/1 \n 击败最终怪物。 0/1";
                else if (int.Parse(MainTaskid.ToString().Substring(5, 1)) == 4)
                    MTtexttishi.Text = "找到黑水晶。 4/4 \n 找到黑暗之刃  1/1 \n 使用黑水晶强化武器 1/1 \n 击败最终怪物。 1/1";      
            }
            
            
        }
        else if(Tasknum > int.Parse(MainTaskid.ToString().Substring(1, 2)) - 1)
        {
            // Chapters past the current one show an empty title and hint.
            MTtext.Text = string.Empty;
            MTtexttishi.Text = string.Empty;
        }
    }
    /// <summary>
    /// Fills the side-quest texts from the saved Task1, Task2 and Task3 states, then rebuilds the
    /// side panel. State values other than 0, 1, 3 and 4 leave the texts untouched, and at state 3
    /// only the first line of each pair changes.
    /// </summary>
    public virtual System.Collections.IEnumerator NomlTask()//支线任务内容
    {
        if (TaskListObj != null)
            Destroy(TaskListObj); //若已开启任务界面则先关闭

        // Waits a frame because Destroy takes effect only at the end of the current frame.
        yield return null;

        // The state keys have no character prefix, while the kill counters below are prefixed with
        // Selid.
        int state = PlayerPrefs.GetInt("Task1", 0);
        if (state == 0)
        {
            useST[0].Text = " ";
            useST[1].Text = " ";
        }
        else if (state == 1)
        {
            useST[0].Text = "这里的不死生物实在是太多了，必须清理掉一些，去杀掉20个不死生物吧，不论种类，你没听错，虽然名字如此，但是他们还是可以被杀死的。\n";
            useST[1].Text = " 已经击杀 " + PlayerPrefs.GetInt(Selid + "Taskkill", 0) + " 个不死生物";
        }
        else if (state == 3)
        {
            useST[0].Text = "干的不错，这是给你的奖励！";
        }
        else if (state == 4)
        {
            useST[0].Text = "干得好！士兵。";
            useST[1].Text = " ";
        }

        state = PlayerPrefs.GetInt("Task2", 0);
        if (state == 0)
        {
            useST[2].Text = " ";
            useST[3].Text = " ";
        }
        else if (state == 1)
        {
            useST[2].Text = "里出去阴影之地的东头，有一个洞穴，去把里面的蜘蛛女给我干掉。她杀了我们一队精英卫兵，我的前任就是死在他手里，当然，我可不想这样。。。\n";
            useST[3].Text = " 已经击杀 " + PlayerPrefs.GetInt(Selid + "killboss", 0) + " 个boss";
        }
        else if (state == 3)
        {
            useST[2].Text = "哟，竟然活着回来了，干的不错。。至少，我还能在这鬼地方多活一天。。感谢老天。\n";
        }
        else if (state == 4)
        {
            useST[2].Text = "干得好！士兵。";
            useST[3].Text = " ";
        }

        state = PlayerPrefs.GetInt("Task3", 0);
        if (state == 0)
        {
            useST[4].Text = " ";
            useST[5].Text = " ";
        }
        else if (state == 1)
        {
            useST[4].Text = "哈,欢迎回来，很高兴你还活着，在这里每多留一人都是对国王的支持！拿着，这是今天的奖励！ \n";
        }

        else if (state == 3)
        {
            useST[4].Text = "你必须等到明天才能领取奖励！\n";
        }
        else if (state == 4)
        {
            useST[4].Text = "干得好！士兵。";
        }

        TaskListObj = (GameObject)Instantiate(TaskList); //放在任务容器上 直接放container里没用 
        TaskListObj.transform.parent = TaskListPos; //container
        // The side panel sits 35 units higher than the main-quest panel in MainTask.
        TaskListObj.transform.localPosition = new Vector3(0, 35, -1);//调位置
    }
    /// <summary>
    /// Opens the main-quest tab on the current chapter: reads the saved ID, selects chapter n-1 and
    /// draws it.
    /// </summary>
    public virtual void zuo()
    {
        if (TaskListObj != null)
            Destroy(TaskListObj); //若已开启任务界面则先关闭

        MainTaskid = PlayerPrefs.GetInt(t);

        Tasknum = int.Parse(MainTaskid.ToString().Substring(1, 2)) - 1;
        GetTask();

        TaskPre[0].SetActiveRecursively(true);
        TaskPre[1].SetActiveRecursively(false);
        // Deactivates the first n icons for chapter n, e.g. icons 0 to 4 at 905002.
        int count = int.Parse(MainTaskid.ToString().Substring(1, 2));
        for (int i = 0; i < count; i++)
        {
            TaskIcon[i].active = false;
        }

        // The two tab buttons swap depths between zuo and you; the open tab's button gets z
        // -4539.41 and the other gets -4519.159.
        Vector3 leftPos = anniu[0].position;
        leftPos.z = -4539.41f;
        anniu[0].position = leftPos;
        Vector3 rightPos = anniu[1].position;
        rightPos.z = -4519.159f;
        anniu[1].position = rightPos;


    }
    /// <summary>
    /// Opens the side-quest tab: hides the frame, starts NomlTask, and swaps the panel roots and
    /// button depths.
    /// </summary>
    public virtual void you()
    {
        int hiddenY = -2500;
        Vector3 pos = kuang.position;
        pos.y = hiddenY;
        kuang.position = pos;

        StartCoroutine(NomlTask());

        TaskPre[1].SetActiveRecursively(true);
        TaskPre[0].SetActiveRecursively(false);

        Vector3 leftPos = anniu[0].position;
        leftPos.z = -4519.159f;
        anniu[0].position = leftPos;
        Vector3 rightPos = anniu[1].position;
        rightPos.z = -4539.41f;
        anniu[1].position = rightPos;

    }
    /// <summary>
    /// Draws the current chapter; zuo then repeats the read and draw, and the window moves to
    /// Gpos[1].
    /// </summary>
    public virtual void OpenT()
    {
        /* 从最小化窗口打开 */
        MainTaskid = PlayerPrefs.GetInt(t);
        Tasknum = int.Parse(MainTaskid.ToString().Substring(1, 2)) - 1;
        GetTask();
        zuo();
        transform.position = Gpos[1].position;
    }
    /// <summary>
    /// Hides the frame and moves the window to Gpos[0]; Tasknum and the texts are kept.
    /// </summary>
    public virtual void CloseT()
    {
        /* 最小化窗口 */
        int hiddenY = -2500;
        Vector3 pos = kuang.position;
        pos.y = hiddenY;
        kuang.position = pos;

        transform.position = Gpos[0].position;
    }
    public virtual void Main()
    {

    }
}

[Serializable]
public class MainTaskQiu : MonoBehaviour
{
    public int level;
    public int MainTaskID;
    public MainTask MT;
    public Mainquest taskObj;
    public int Selid;//1男2女
    public string t;



    public virtual void Start()
    {
        Selid = PlayerPrefs.GetInt("SelectP");
        t = "MainTask" + Selid;
    }
    public virtual void Update()
    {

    }
    
    /// <summary>
    /// When the player enters, only the saved ID changes: 904002 becomes 904003 if the saved level
    /// (Selid+"Chalv", default 1) is at least 10. MainTask sees this the next time it rereads the
    /// key.
    /// </summary>
    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            /* 获得主线任务ID 以及玩家等级 */
            MainTaskID = PlayerPrefs.GetInt(t, 0);
            level = PlayerPrefs.GetInt(Selid + "Chalv", 1);
            //判断主线任务是否达到解锁星辰碎片地图/成就条件
            if (MainTaskID == 904002 && level >= 10)
            {
                PlayerPrefs.SetInt(t, 904003);
            }

            print(MainTaskID + " -- " + level);
        }

    }
    public virtual void Main()
    {

    }
}

[Serializable]
public class MapCamera : MonoBehaviour
{
    Transform target;
    GameObject targetp;
    Camera camerat;

    /// <summary>
    /// Sets the viewport, then waits one second before a single search for the player; if none is
    /// found then, target stays null and the search isn't repeated.
    /// </summary>
    public virtual IEnumerator Start()
    {
        camerat = (Camera)GetComponent(typeof(Camera));
        // The viewport is a pixel square in the top-right corner, with width 0.24 × height/width
        // and height 0.24; e.g. on 1920×1080 the width is 0.135 and x is 0.865, both 259.2 pixels.
        camerat.rect = new Rect(1 - 0.24f * Screen.height / Screen.width, 0.76f, 0.24f * Screen.height / Screen.width, 0.24f);
        yield return new WaitForSeconds(1);
        targetp = FindPlayer();
        if (targetp)
            target = targetp.transform;
    }
    public virtual void Update()
    {
        // Follows the target on x and z only; the camera keeps its own height.
        if (target != null)
        {
            float targetX = target.position.x;
            Vector3 pos = transform.position;
            pos.x = targetX;
            transform.position = pos;

            float targetZ = target.position.z;
            Vector3 v3 = transform.position;
            v3.z = targetZ;
            transform.position = v3;


        }
    }
    /// <summary>
    /// Returns the last Player-tagged object that this client owns through its networkView and that
    /// has a ThirdPersonStatus, or null.
    /// </summary>
    public virtual GameObject FindPlayer()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        GameObject found = null;
        foreach (GameObject player in players)
        {
            if (player.networkView != null && player.networkView.isMine)
            {
                if (player.GetComponent(typeof(ThirdPersonStatus)))
                    found = player;
            }
        }
        return found;

    }
    public virtual void Main()
    {

    }
}

/*
 * Holds the handlers a quest list entry calls by name, "isGetTask" plus quest number plus state,
 * for three daily quests, and a help quest handler. Each quest handler first hides the task panel
 * and clears the NPC panel flags through UImoveBack, then updates PlayerPrefs, pays rewards
 * through PrivateStatus, restarts TaskQuedingText.GetText so the dialog follows the new state, and
 * most send Fuhao to an NPC panel. Start records the current day and time and, when loaded level
 * 28 is running, finds the helpscreencontrol that isHelpTask advances.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TaskWorks
{
    public TaskType taskType;
    public MonsterType monsterType;
    public int num;
}

[System.Serializable]
public class Taskwork : MonoBehaviour
{
    public SpriteText Tasktext;
    public UIPanelManager UIPtask;
    public GameObject queding;
    public TaskQuedingText TaskQT;
    public NPCui2 UI2;
    public NPCui2 UI21;
    public NPCui2 UI22;
    public NPCui2 UIhelp;
    public bool isHelp = false;
    public int num = 0;
    public bool help = false;
    public helpscreencontrol HSC;
    public bool JoyBool = false;
    public PrivateStatus ps;
    public TaskWorks[] TaskObject;
    public DateTime startDate = new DateTime();
    public int day;
    public int hour;
    public int minute;
    public int TaskID;
    public TaskNum TN;
    public virtual void Start()
    {
        if (Application.loadedLevel == 28)
        {
            HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
        }
        startDate = System.DateTime.Now;
        day = startDate.Day;
        hour = startDate.Hour;
        minute = startDate.Minute;
    }

    public virtual void back()
    {
        UIPtask.MoveBack();
    }

    /// <summary>
    /// Clears can and bb on all three quest NPC panels, not only the one clicked, before sliding
    /// the panel back.
    /// </summary>
    public virtual void UImoveBack()
    {
        UI2.can = false;
        UI2.bb = false;
        UI21.can = false;
        UI21.bb = false;
        UI22.can = false;
        UI22.bb = false;
        moveshow.nshow = false;
        UIPtask.MoveBack();
    }

    /// <summary>
    /// isTask1 goes from 0 to 1 here, and TaskNum.GetTask puts it back to 0 when the 20 kills are
    /// reached.
    /// </summary>
    public virtual void isGetTask10()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task1", 1);
        if (PlayerPrefs.GetInt("isTask1") == 0)
        {
            PlayerPrefs.SetInt("isTask1", 1);
        }
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI21.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask11()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task1", 1);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI2.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask12()
    {
        UImoveBack();
        moveshow.show = true;
        ps.AddMoney(200);
        // Experience scales with level: at LevelStatus.leve 5 this pays 5 * 60 + 50 = 350; state 3
        // then holds until TaskNum's next-day reset.
        ps.AddExp(LevelStatus.leve * 60 + 50);
        PlayerPrefs.SetInt("Task1", 3);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI21.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask13()
    {
        UImoveBack();
        moveshow.show = true;
        TaskQT.StartCoroutine(TaskQT.GetText());
    }

    public virtual void isGetTask20()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task2", 1);
        if (PlayerPrefs.GetInt("isTask2") == 0)
        {
            PlayerPrefs.SetInt("isTask2", 1);
            // The boss counter for the current save slot is cleared only on a first accept, so a
            // kill made before taking the quest does not count.
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("SelectP") + "killboss", 0);
        }
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI22.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask21()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task2", 1);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI22.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask22()
    {
        UImoveBack();
        moveshow.show = true;
        ps.AddMoney(200);
        // At level 5 this pays 5 * 100 + 200 = 700 experience, along with 200 money and one blood
        // stone.
        ps.AddExp(LevelStatus.leve * 100 + 200);
        ps.AddBloodStone(1);
        PlayerPrefs.SetInt("Task2", 3);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI22.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask23()
    {
        UImoveBack();
        moveshow.show = true;
        TaskQT.StartCoroutine(TaskQT.GetText());
    }

    public virtual void isGetTask30()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task3", 1);
        if (PlayerPrefs.GetInt("isTask3") == 0)
        {
            // Setting isGetDownTask3 lets TaskNum.GetTask move quest 3 to state 2 on its next run,
            // so this quest needs no goal counter.
            PlayerPrefs.SetInt("isTask3", 2);
            PlayerPrefs.SetInt("isGetDownTask3", 1);
        }
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI2.gameObject.SendMessage("Fuhao");
    }

    /// <summary>
    /// State 1 of quest 3 goes straight to 3 with no reward; only isGetTask32 pays.
    /// </summary>
    public virtual void isGetTask31()
    {
        UImoveBack();
        moveshow.show = true;
        PlayerPrefs.SetInt("Task3", 3);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI2.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask32()
    {
        UImoveBack();
        moveshow.show = true;
        // At level 5 this pays 5 * 40 + 30 = 230 experience and 50 money.
        ps.AddExp(LevelStatus.leve * 40 + 30);
        ps.AddMoney(50);
        PlayerPrefs.SetInt("Task3", 3);
        TaskQT.StartCoroutine(TaskQT.GetText());
        UI2.gameObject.SendMessage("Fuhao");
    }

    public virtual void isGetTask33()
    {
        UImoveBack();
        moveshow.show = true;
        TaskQT.StartCoroutine(TaskQT.GetText());
    }

    /// <summary>
    /// The 50 experience and money are paid once per instance, tracked by isHelp; the help screen
    /// advances only when num is one past HSC.num, and only once, tracked by help.
    /// </summary>
    public virtual void isHelpTask()
    {
        if (UIhelp)
        {
            UIhelp.can = false;
            UIhelp.bb = false;
            moveshow.show = true;
            moveshow.nshow = false;
            UIPtask.MoveBack();
            if (!isHelp)
            {
                ps.AddExp(50);
                ps.AddMoney(50);
                isHelp = true;
            }
            if (HSC != null)
            {
                if (!help)
                {
                    if (num == HSC.num + 1)
                    {
                        help = true;
                        print(this.gameObject);
                        HSC.StartCoroutine(HSC.help(num, JoyBool));
                    }
                }
            }
        }
    }

    public virtual void quedingAward()
    {
        queding.SetActiveRecursively(true);
    }

    public virtual void GetAward(int id)
    {
    }
}

[System.Serializable]
public class Taskquest
{
	public  int QuestID;
	public  QuestType questType;
	public  string ExplainNPC;
	public  string ExplainPlayer;
	public  int monsterNum;
	public  string monsterType;
	public  int Schedule;
	public  Taskaward Award;
}

[System.Serializable]
public class Taskaward
{
	public GameObject Monster;
	public  float awardGold;
	public  float awardBlood;
	public  float awardExp;
}

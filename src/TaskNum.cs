/*
 * Chooses which Taskwork handler a quest list entry calls, from quest states kept in PlayerPrefs
 * under Task1 to Task3: Taskwork's accept handlers store 1, GetTask stores 2 once a goal is met,
 * and the reward handlers store 3. GetInvok runs on every enable and hands the UIListItem a name
 * built from "isGetTask", the static id and the state, together with the Taskwork object. On the
 * first call of a new calendar day it resets every quest in state 3 to 0. Both methods find the
 * TaskQuedingText lazily and restart its GetText after changing a state.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TaskNum : MonoBehaviour
{
    [System.NonSerialized]
    public static int id = 0;
    public UIListItem UIlist;
    public Taskwork TK;
    public DateTime startDate = new DateTime();
    public int day = 0;
    public TaskQuedingText TaskQT;
    public NPCui2[] ui2;
    public int i = 0;
    public string mm = "";
    public bool yunxing = false;
    public virtual void Awake()
    {
        ui2 = (NPCui2[])FindObjectsOfType(typeof(NPCui2));
        for (int j = 0; j < ui2.Length; j++)
        {
            ui2[j].TN = this;
        }
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void GetTask()
    {
        if (TaskQT == null)
        {
            TaskQT = (TaskQuedingText)FindObjectOfType(typeof(TaskQuedingText));
        }
        // Kill and boss counters are kept per save slot, so with SelectP 2 the keys are
        // "2Taskkill" and "2killboss"; the quest 3 flag is not per slot.
        int slot = PlayerPrefs.GetInt("SelectP");
        mm = slot + "Taskkill";
        int kills = PlayerPrefs.GetInt(mm);
        // Reaching 20 kills clears the counter and marks quest 1 ready for its reward; kills above
        // 20 are not carried over.
        if (kills >= 20)
        {
            PlayerPrefs.SetInt(mm, 0);
            PlayerPrefs.SetInt("Task1", 2);
            PlayerPrefs.SetInt("isTask1", 0);
            TaskQT.StartCoroutine(TaskQT.GetText());
        }
        mm = slot + "killboss";
        int bossKills = PlayerPrefs.GetInt(mm);
        if (bossKills > 0)
        {
            PlayerPrefs.SetInt(mm, 0);
            PlayerPrefs.SetInt("Task2", 2);
            PlayerPrefs.SetInt("isTask2", 0);
            TaskQT.StartCoroutine(TaskQT.GetText());
        }
        mm = "isGetDownTask3";
        int checkIn = PlayerPrefs.GetInt(mm);
        if (checkIn > 0)
        {
            PlayerPrefs.SetInt(mm, 0);
            PlayerPrefs.SetInt("Task3", 2);
            PlayerPrefs.SetInt("isTask3", 0);
            TaskQT.StartCoroutine(TaskQT.GetText());
        }
        TaskQT.id = id;
        TaskQT.StartCoroutine(TaskQT.GetText());
    }

    public virtual void GetInvok()
    {
        if (TaskQT == null)
        {
            TaskQT = (TaskQuedingText)FindObjectOfType(typeof(TaskQuedingText));
        }
        startDate = System.DateTime.Now;
        // The whole date is compared (year, month and day as yyyymmdd).
        day = startDate.Year * 10000 + startDate.Month * 100 + startDate.Day;
        int savedDay = PlayerPrefs.GetInt("TaskDay");
        string methodName = null;
        int state = 0;
        if (savedDay != day)
        {
            int i = 1;
            while (i < 4)
            {
                // The day is saved before any GetText starts, so when that coroutine calls
                // GetInvok back it takes the same-day branch.
                PlayerPrefs.SetInt("TaskDay", day);
                mm = "Task" + i;
                state = PlayerPrefs.GetInt(mm);
                // The reset loop runs for quests 1 to 3; the name is built on the pass of this
                // entry's own quest.
                if (state == 0 && i == id)
                {
                    methodName = "isGetTask" + id + "0";
                    UIlist.methodToInvoke = methodName;
                }
                if (state == 1 && i == id)
                {
                    methodName = "isGetTask" + id + "1";
                    UIlist.methodToInvoke = methodName;
                }
                if (state == 2 && i == id)
                {
                    methodName = "isGetTask" + id + "2";
                    UIlist.methodToInvoke = methodName;
                }
                // Runs for every quest, not only this entry's: with id 2 and Task2 at 3, Task2 is
                // saved as 0 and isGetTask20 is selected.
                if (state == 3)
                {
                    PlayerPrefs.SetInt(mm, 0);
                    methodName = "isGetTask" + id + "0";
                    if (i == id)
                    UIlist.methodToInvoke = methodName;
                    TaskQT.StartCoroutine(TaskQT.GetText());
                }
                i++;
            }
        }
        else
        {
            // This loop counts with the field i rather than a local, so the field is left at 4
            // afterwards.
            i = 1;
            for (; i < 4; i++)
            {
                if (i == id)
                {
                    mm = "Task" + i;
                    state = PlayerPrefs.GetInt(mm);
                    if (state == 0)
                    {
                        methodName = "isGetTask" + id + "0";
                        UIlist.methodToInvoke = methodName;
                    }
                    if (state == 1)
                    {
                        methodName = "isGetTask" + id + "1";
                        UIlist.methodToInvoke = methodName;
                    }
                    if (state == 2)
                    {
                        methodName = "isGetTask" + id + "2";
                        UIlist.methodToInvoke = methodName;
                    }
                    if (state == 3)
                    {
                        methodName = "isGetTask" + id + "3";
                        UIlist.methodToInvoke = methodName;
                    }
                }
            }
        }
        // The handler is called by name on the Taskwork found here, so every name built above must
        // match one of its isGetTask methods.
        TK = (Taskwork)FindObjectOfType(typeof(Taskwork));
        UIlist.scriptWithMethodToInvoke = TK;
    }

    public virtual void OnEnable()
    {
        GetInvok();
    }
}

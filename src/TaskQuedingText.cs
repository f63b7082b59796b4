/*
 * Shows the quest dialog for the quest number in id: one of three portraits in touxiang, one of
 * four UIScrollList panels picked by the quest's saved state, and a line of text. GetText is a
 * coroutine that other scripts restart after each state change; it also calls TaskNum.GetInvok so
 * the list entry's handler follows the new state. The portrait and state come from this object's
 * id, while the sentence is chosen by the static TaskNum.id. It waits two frames before looking up
 * the shown panel's text object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TaskQuedingText : MonoBehaviour
{
    public UIScrollList[] UIList;
    public int id = 0;
    public TaskNum TN;
    public string Str = "";
    public UIScrollList UILi;
    public SpriteText TaskText;
    public Transform TaTe;
    public GameObject[] touxiang;

    public virtual void Start()
    {
        // UIList needs at least four entries, one per state 0 to 3; all start hidden until GetText
        // shows one.
        for (int i = 0; i < 4; i++)
        {
            UIList[i].gameObject.SetActiveRecursively(false);
        }
        StartCoroutine(GetText());
    }

    public virtual IEnumerator GetText()
    {
        // Quest 3 uses the first portrait, quests 1 and 2 the second and third; any other id
        // leaves the portraits as they were.
        if (id == 1)
        {
            touxiang[0].active = false;
            touxiang[1].active = true;
            touxiang[2].active = false;
        }
        if (id == 2)
        {
            touxiang[0].active = false;
            touxiang[1].active = false;
            touxiang[2].active = true;
        }
        if (id == 3)
        {
            touxiang[0].active = true;
            touxiang[1].active = false;
            touxiang[2].active = false;
        }
        string key = "Task" + id;
        int state = PlayerPrefs.GetInt(key);
        for (int j = 0; j < 4; j++)
        {
            UIList[j].gameObject.SetActiveRecursively(false);
        }
        GameObject shownList = null;
        // A saved state outside 0 to 3 leaves shownList null, and the lookup after the yields then
        // fails.
        if (state == 0)
        {
            UIList[0].gameObject.SetActiveRecursively(true);
            shownList = UIList[0].gameObject;
        }
        if (state == 1)
        {
            UIList[1].gameObject.SetActiveRecursively(true);
            shownList = UIList[1].gameObject;
        }
        if (state == 2)
        {
            UIList[2].gameObject.SetActiveRecursively(true);
            shownList = UIList[2].gameObject;
        }
        if (state == 3)
        {
            UIList[3].gameObject.SetActiveRecursively(true);
            shownList = UIList[3].gameObject;
        }
        if (TN != null)
        {
            TN.GetInvok();
        }
        // The text object is searched for only two frames after the panel is activated, under its
        // Mover and TaskText(Clone) children; if that path is absent no text is set.
        yield return null;
        yield return null;
        TaTe = shownList.transform.Find("Mover/TaskText(Clone)/control_textTask");
        if (TaTe != null)
        {
            TaskText = (SpriteText)TaTe.GetComponent(typeof(SpriteText));
            // For quests 1 and 2, state 0 or 1 shows the request, 2 its own line and anything else
            // a closing line; quest 3 shares one text for states 0 to 2.
            if (TaskNum.id == 1)
            {
                if (state == 2)
                {
                    TaskText.Text = "你必须等到明天才能领取奖励！";
                }
                else if ((state == 1) || (state == 0))
                {
                    TaskText.Text = "这里的不死生物实在是太多了，必须清理掉一些，去杀掉20个不死生物吧，" +
                    "不论种类，你没听错，虽然名字如此，但是他们还是可以被杀死的。";
                }
                else
                {
                    TaskText.Text = "干的好！现在你需要休息一下。。。";
                }
            }
            if (TaskNum.id == 2)
            {
                if (state == 2)
                {
                    TaskText.Text = "哟，竟然活着回来了，干的不错。。至少，我还能在这鬼地方多活一天。。感谢老天。";
                }
                else if ((state == 1) || (state == 0))
                {
                    TaskText.Text = "这里出去阴影之地的东头，有一个洞穴，去把里面的蜘蛛女给我干掉。" +
                    "她杀了我们一队精英卫兵，我的前任就是死在他手里，当然，我可不想这样。。。";
                }
                else
                {
                    TaskText.Text = "现在我开始担心明天了。。。";
                }
            }
            if (TaskNum.id == 3)
            {
                if ((state == 2) || (state == 1) || (state == 0))
                {
                    TaskText.Text = "哈,欢迎回来，很高兴你还活着，在这里每多留一人都是对国王的支持！" +
                    "拿着，这是今天的奖励！";
                }
                else
                {
                    TaskText.Text = "你必须等到明天才能领取奖励！";
                }
            }
        }
    }
}

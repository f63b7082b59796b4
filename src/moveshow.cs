/*
 * Shows or hides a touch pad texture, its ring and its joysticks from the static show flag. In
 * network play (netismove), the pad hides only once nshow is raised. It also starts a one-time
 * joystick hint through HelpPic on the first touch when no hint has been stored yet. Start waits
 * one frame before setting the flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class moveshow : MonoBehaviour
{
    public static bool show;
    //光环（在头上的）
    public GUITexture quan;
    //覆盖层
    public GUITexture kuang;
    public Joystick js;
    public Joysticks js1;
    //针对技能贴图的
    public bool Not;
    public bool ismove;
    public bool helpjoy;
    public bool helpjiance;
    public int mm;
    public int joytype;
    public HelpPic HPic;
    public bool netismove;
    //1.网络玩家
    public static bool nshow;

    public moveshow()
    {

    }
    public IEnumerator Start()
    {
        js = (Joystick)GetComponent(typeof(Joystick));
        js1 = (Joysticks)GetComponent(typeof(Joysticks));
        yield return null;
        nshow = false;
        //显示质否由moveshow脚本中的show决定
        if (Application.loadedLevel == 5 && Not)
        {
            // Only level 5 instances flagged Not start hidden; every other instance sets the
            // static show to true, which reaches every reader of moveshow.show, dunshow included.
            guiTexture.enabled = false;
            print(gameObject);
        }
        else
            show = true;

        //1.初始化控制网络判断
        //改bug后中断切换回默认，设置条件。
        if (Application.loadedLevel == 5) netismove = false;
        //引导
        if (helpjoy)
        {
            HPic = (HelpPic)FindObjectOfType(typeof(HelpPic));
            string Joyhelp = "help" + joytype;
            //获取值
            mm = PlayerPrefs.GetInt(Joyhelp);
            // PlayerPrefs returns 0 for a missing key, so the hint stays armed until a nonzero
            // value is saved under "help" plus joytype.
            if (mm == 0)
                helpjiance = true;
        }
    }
    public void Update()
    {
        if (show)
        {
            //是否为默认，不是则开启
            if (!guiTexture.enabled)
            {
                guiTexture.enabled = true;
                if (quan != null)
                {
                    //开启其上的显示
                    quan.guiTexture.enabled = true;
                    if (js != null)
                        js.enabled = true;
                    if (js1 != null)
                        js1.enabled = true;
                }
            }
        }

        else if (guiTexture.enabled)
            //网络所需，当死亡的时候，才可关闭滑动盘
            if (netismove)
            {
                // With netismove set, the pad stays visible until nshow is raised; without it, a
                // true ismove keeps it visible.
                if (nshow)
                {
                    guiTexture.enabled = false;
                    if (quan != null)
                    {
                        quan.enabled = false;
                        if (js != null)
                        {
                            js.ResetJoystick();
                            js.enabled = false;
                        }
                        if (js1 != null)
                        {
                            js1.ResetJoystick();
                            js1.enabled = false;
                        }
                    }
                }
            }
            else
                //不在条件内，关闭，摇杆归位
                if (ismove == false)
            {
                guiTexture.enabled = false;
                if (quan != null)
                {
                    quan.enabled = false;
                    if (js != null)
                    {
                        js.ResetJoystick();
                        js.enabled = false;
                    }
                    if (js1 != null)
                    {
                        js1.ResetJoystick();
                        js1.enabled = false;
                    }
                }
            }
        //引导
        if (helpjiance)
            if (js != null)
            {
                //默认左边
                if (js.IsFingerDown())
                {
                    // js1 is checked only when there is no Joystick; the first finger down starts
                    // the hint once and clears helpjiance.
                    if (HPic != null)
                        HPic.StartCoroutine(HPic.help(joytype));
                    helpjiance = false;
                }
            }
            else if (js1 != null)
                if (js1.IsFingerDown())
                {
                    if (HPic != null)
                        HPic.StartCoroutine(HPic.help(joytype));
                    helpjiance = false;
                }
    }
}

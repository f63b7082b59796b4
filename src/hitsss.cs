/*
 * Tracks one target's hit count hitn and last hit time hitt, and drives the shared ComboPoints
 * board. While fewer than two seconds have passed since hitt and hitn exceeds 1, it pushes the
 * count every frame when beng allows. Once more than two seconds pass, it moves the board once
 * with ten times the count and clears hitn.
 */
using UnityEngine;

//硬直计数
//计数在OnHitted脚本里
//大于1&&in2秒后备置0时，攻击内容才起作用
[System.Serializable]
public class hitsss : MonoBehaviour
{
    public bool not;

    //显示图层
    public GameObject UIPobj;
    //能计数 
    public bool beng;
    //解除锁定
    public bool canMove;
    //计数板
    public ComboPoints Combo;


    public float hitt;
    //怪物
    public Transform obj;
    //怪物计数
    public float hitn;

    public Texture2D[] text;
    public Texture2D textb;
    public Texture2D textj;
    public float cx;
    public float cy = 1.0f;
    //贴图的位置
    public float ftx;
    public float fty;
    //远近处最后正常位置
    public float ftxn;
    public float ftyn;

    //计数贴图的位置
    public float lx;
    public float ly;
    //连击贴图的位置
    public float lxj;
    public float lyj;
    //远近处最后正常位置
    public float ln;

    public float ttt;
    public float sss;
    public GUISkin customSkin;
    public Transform target;



    public void Awake()
    {
        Combo = (ComboPoints)FindObjectOfType(typeof(ComboPoints));
        Combo.hits = this;
        // Starting two seconds in the past leaves the window already closed at load, so nothing
        // shows before the first hit.
        hitt = -2;
    }
    public void Start()
    {
        Combo.target = target.gameObject;
    }

    //计数传递者
    //当计数>1并且两次攻击间隔时间<2的时候
    //往计数板传递数值
    public void Update()
    {
        if (!((Time.time - hitt) >= 2) && !(hitn <= 1))
        {
            if (beng)
            {
                Combo.GetCombo((int)hitn);
                canMove = true;

            }
            not = true;
            sss = 1;
        }
        else
        {

            if (not)
            {
                not = false;
                // ttt records when the combo window closed, set only on the first frame after it.
                ttt = Time.time;

            }

            qiuai.oang = 90;
            ftx = 40;
            fty = 40;


        }
        if (!((Time.time - hitt) <= 2))
        {
            if (canMove)
            {
                canMove = false;
                Combo.MoveCombo((int)(hitn * 10));
            }
            hitn = 0;
        }
    }
}

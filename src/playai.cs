/*
 * Publishes, through static fields, the direction to qiuai.objs whenever an attack or skill button
 * is pressed.
 */
using UnityEngine;

//AI给计数的人
[System.Serializable]
public class playai : MonoBehaviour
{
    public static Vector3 relativePos = Vector3.zero;
    //时间控制
    float ptime;
    public string Name;
    public static int num;
    public playai()
    {

    }
    public void Start()
    {
        if (Name != null)
            gameObject.name = Name;
    }
    public void Update()
    {
        //必须有值
        if (qiuai.objs != null)
        {
            //时间间隔,影响技能动画的播放
            if (!(Time.time <= ptime))
            {

                if (alljoy.attackButton
                    || alljoy.skill1Button
                    || alljoy.skill2Button
                    || alljoy.skill3Button)
                {
                    relativePos = qiuai.objs.position - transform.position;
                    // num stays 2 for one frame only. The 0.5 second ptime window sends later
                    // frames to num = 0, so a held button re-sends at most every half second.
                    num = 2;
                    ptime = Time.time + 0.5f;
                    return;
                }
            }
        }
        num = 0;
    }
}

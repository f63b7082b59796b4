using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Reads four stored upgrade levels when the component wakes. Each frame it then turns the
/// FollowerAI button flags into attacks: a stun, a swing charged while the button is held and
/// released on let-go, a spin that needs nuqi of at least 60, and a three-step basic combo. Every
/// attack ends in DidPunch, which waits, then damages each object tagged Enemy within a radius of a
/// point in front of this object.
/// </summary>
[Serializable]
public class Attack_Hammer1 : MonoBehaviour
{
    /// <summary>
    /// Default delay before the hit in DidPunch. Cases that set their own local copy ignore it.
    /// </summary>
    public float punchHitTime = 0.2f;
    /// <summary>
    /// Default wait after the hit before busy is cleared. Cases 1, 2 and 3 override it locally.
    /// </summary>
    public float punchTime = 0.4f;
    private Vector3 punchPosition = new Vector3(0, 0.02f, 0.02f);
    private float punchRadius = 5.3f;
    private int punchHitPoints = 10;
    /// <summary>
    /// Sent as the third element of every damage message, added to Status.pstime.
    /// </summary>
    private int Hitstime= 4;
    private float ht=-1;
    /// <summary>
    /// Combo step, 0 to 3. Zero means no combo is running.
    /// </summary>
    private int hn ;
    /// <summary>
    /// Shared timestamp: the charge bonus tick and every basic attack press set it. The basic combo
    /// then waits 0.2 s after either one.
    /// </summary>
    public float hittime;
    public float hitrepeat = 1.2f;
    public AudioClip impact;
    private bool busy;
    private Vector3 moveDirection = Vector3.zero;
    private tuifan1 tuifan;
    /// <summary>
    /// Shared by the stun cooldown and by the start and release of the charge, so using one delays
    /// the others.
    /// </summary>
    private float duntime;
    private PrivateStatus Status;
    private bool spinning;
    private float wlasttime;
    private FollowerAI AI;
    private bool notCharging=true;
    /// <summary>
    /// Charge bonus, added to case 20 damage, capped at twice Alldamage and reset after release.
    /// </summary>
    private float addhit;
    /// <summary>
    /// Upgrade levels read from PlayerPrefs. Index 0 scales the basic hits and case 8, 1 the stun,
    /// 2 the charged swing, and 3 the spin. Each level adds 10%.
    /// </summary>
    public int[] stp;

    public void Awake()
    {
        Status = (PrivateStatus) GetComponent(typeof(PrivateStatus));
        var id = Status.SelectID;
        stp = new[] { 0, 0, 0, 0 };
        for (int i = 0; i < 4; i++)
        {
            // Key is the selected id followed by the fixed text and the index. A missing key gives
            // 0, which makes a multiplier of 1.
            string key = id + "juchui" + i;
            stp[i] = PlayerPrefs.GetInt(key, 0);
        }
    }

    public void Start()
    {
        // Status is already set in Awake. AI and tuifan come from the same GameObject, and Update
        // reads AI every frame.
        AI = (FollowerAI) GetComponent(typeof(FollowerAI));
        busy = false;
        tuifan = (tuifan1) GetComponent(typeof(tuifan1));
        tuifan.sudu = 8;
    }

    public void Update()
    {
        if (AI.skill1Button) //震击
        {
            // A press at 5.8 s allows the next stun just after 7.8 s.
            if (Time.time > duntime + 2)
            {
                duntime = Time.time;
                StartCoroutine(DidPunch(10));
            }
        }
        
        if (AI.skill2Button)//蓄力
        {
            // Holding the charge also stamps hittime, so basic attacks stay blocked while it is
            // held.
            if (Time.time > hittime + 1)
            {
                hittime = Time.time;
                // The bonus grows about once per second while the button is held. The same field
                // also gates the basic combo below.
                addhit += Status.Alldamage*0.5f;
                SendMessage("Effect", 10);
               
            }


            // Starts the charge pose once per hold. Clearing notCharging stops this from running
            // again until release.
            if (notCharging)
            {
                if (Time.time > duntime + 1.5f)
                {
                    duntime = Time.time;
                    animation.Play("xuli", PlayMode.StopAll);
                    SendMessage("Effect", 9);
                    Status.hitw = 0.1f;
                    notCharging = false;
                }
            
            }
            // Example: with Alldamage 40, each tick adds 20, so the bonus reaches the cap of 80
            // after four ticks.
            if (addhit >= 2*Status.Alldamage) addhit = 2*Status.Alldamage;
        }
        else
        {
            // Release only fires 1.5 s after the charge began. If the button is let go sooner,
            // this branch keeps checking on later frames and swings once the time has passed.
            if (!notCharging)
            {
                if (Time.time > duntime + 1.5f)
                {
                    animation.Play("hengkan", PlayMode.StopAll);
                    // DidPunch runs up to its first yield inside this call and reads addhit there,
                    // so the bonus is taken before the reset on the next line.
                    StartCoroutine(DidPunch(20));
                    addhit = 0;
                    SendMessage("Effect", 4);
                    SendMessage("Effect", 5);
                    Status.hitw = 0.5f;
                    notCharging = true;
                    
                }
            }
          
        }

        if (AI.skill3Button)//旋风斩
        {
            // The nuqi check only tests the value; nothing shown here spends it. wlasttime is set
            // when Round ends, so the 2 s gap counts from the end of the last spin.
            if (Status.nuqi >= 60 && !spinning)
            {
                if (Time.time > wlasttime + 2f)
                {
                    StartCoroutine(Round());
                    SendMessage("Effect", 4);
                    SendMessage("Effect", 19);
                }
            }       
        }

        // While no combo runs, ht follows the clock, so the 3 s window counts from the latest
        // press.
        if (hn == 0) ht = Time.time;
        if (Time.time > hittime + 0.2f)
        {
            if (AI.attackButton)
            {
                busy = true;

                // Trace: presses within 3 s of each other run steps 1, 2 and 3. A fourth press
                // sets hn to 0 without attacking, and the press after that starts again at 1. A
                // gap of 3 s or more restarts at step 1.
                if (hn == 0)
                {
                    hn++;
                    StartCoroutine(DidPunch(1));
                }

                else if (Time.time - ht < 3)
                {
                    hn++;
                    if (hn > 3)
                    {
                        hn = 0;
                        busy = false;
                    }
                    else StartCoroutine(DidPunch(hn));
                }
                else
                {
                    hn = 1;
                    StartCoroutine(DidPunch(hn));
                }

                // Both stamps update on every accepted press, including the one that ends the
                // combo.
                hittime = Time.time;
                ht = Time.time;
            }
        }
    }

    /// <summary>
    /// Deals up to five case 30 hits, 0.7 s apart. Every hit after the first lands only if the spin
    /// animation is still playing.
    /// </summary>
    public IEnumerator Round()
    {
        animation.Play("changzhuan", PlayMode.StopAll);
        // spinning stops a second spin from starting while one is already dealing damage.
        if (!spinning && animation.IsPlaying("changzhuan"))
        {
            spinning = true;
            StartCoroutine(DidPunch(30));
            yield return new WaitForSeconds(0.7f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.7f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.7f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.7f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine(DidPunch(30));
                SendMessage("Effect", 4);

            }
        
            spinning = false;
        }
        // Set even when the spin body was skipped, which restarts the 2 s cooldown.
        wlasttime = Time.time;
    }
    public IEnumerator DidPunch(int h)
    {
        // Rolls base damage again on every call. Each punch keeps its own copy of the punch fields,
        // so a punch started while this one waits cannot change where, how hard or how long it hits.
        Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
        // Random.Range with ints excludes the upper bound, so the roll is 0 to 19. Example:
        // Alldamage 50 plus a roll of 10 gives 60. Case 1 with stp[0] of 2 then gives 1.2 × 60 ×
        // 1.2 = 86.4, and the int cast makes it 86.
        punchHitPoints = Status.Alldamage + Random.Range(0, 20);
        SendMessage("Playsounds", (object)0);     //音效
        if (h == 1)
        {
            tuifan.qianjin = 2;
            animation.CrossFade("dacui01", 0.1f);
            punchPosition = new Vector3(0, 1, 1.5f);
            punchRadius = 4;
            punchHitPoints = (int)((1.2f)*punchHitPoints * (stp[0] * 0.1f + 1f));
            punchHitTime = 0.2f;
            punchTime = 0.3f;
        }
        if (h == 2)
        {
            punchPosition = new Vector3(0, 1, 1.5f);
            punchRadius = 4.5f;
            punchHitPoints = (int)((1.2f) * punchHitPoints * (stp[0] * 0.1f + 1f));
            punchTime = 0.3f;
            // Case 2 hits 0.3 s plus the field punchHitTime after the call, 0.5 s with the
            // default.
            yield return new WaitForSeconds(0.3f);
            animation.CrossFade("dacui02", 0.1f);
            tuifan.qianjin = 1;
        }
        if (h == 3)
        {
            animation.CrossFade("dacui03", 0.1f);
            punchPosition = new Vector3(0, 1, 2);
            punchRadius = 5;
            punchHitPoints = (int)((2f)*punchHitPoints * (stp[0] * 0.1f + 1f));
            punchHitTime = 0.8f;
            punchTime = 0.5f;
            // Case 3 lands 0.2 + 0.8 = 1.0 s after the call.
            yield return new WaitForSeconds(0.2f);
            tuifan.qianjin = 2;
        }
        if (h == 8)
        {
            punchPosition = new Vector3(0, -1, 1);
            punchRadius = 5f;
            punchHitPoints = (int)((2.0f)*punchHitPoints * (stp[0] * 0.1f + 1f));
            animation.CrossFade("shupi", 0.3f);
        }
        if (h == 10)
        {
            punchPosition = new Vector3(0, 0,2);
            punchRadius = 10;
            punchHitPoints = (int)((1.5f)*punchHitPoints * (stp[1] * 0.1f + 1f));
            punchHitTime = 1.2f;
            // The stun lands 0.2 + 1.2 = 1.4 s after the press.
            yield return new WaitForSeconds(0.2f);
            animation.CrossFade("chuidi");
        }
        if (h == 20)
        {
            punchHitTime = .2f;
            punchPosition = new Vector3(0, 1,3);
            punchRadius = 5;
            // The bonus is added before the upgrade multiplier. Example: 60 + 80 at stp[2] of 0
            // gives 140.
            punchHitPoints = (int)((punchHitPoints+addhit)*(stp[2]*0.1f+1f));
            yield return new WaitForSeconds(0.2f);
            SendMessage("Effect", 3);
        }

        if (h == 30)
        {
            // The spin hits around this object's own origin with radius 10, after only the field
            // delay.
            punchPosition = new Vector3(0, 0,0);
            punchRadius = 10;
            punchHitPoints = (int)((1.5f) * punchHitPoints * (stp[3] * 0.1f + 1f));
        }
     
        // Each branch above waits out its own wind-up first. Branches that do not set punchHitTime
        // use the field's value.
        yield return new WaitForSeconds(punchHitTime);
        if (h == 10)
        {
            SendMessage("Effect", 1);
            audio.PlayOneShot(impact,0.5f);
        }
        if (h == 3) tuifan.qianjin = 1;
        // Computed after the wait, so movement during the wind-up moves the hit point.
        // TransformPoint also applies the object's rotation and scale.
        Vector3 pos = transform.TransformPoint(punchPosition);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var target in enemies)
        {
            if (Vector3.Distance(target.transform.position, pos) < punchRadius)
            {
                if (h == 10)
                    target.SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
                // Covers combo steps 1 and 2 and any smaller h.
                if (h <3)    
                    target.SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
                if (h == 30)
                    target.SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
                if (h == 3)
                    target.SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
                if (h == 20)
                {
                    target.SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
                }
              
                int[] settingsArray = new int[3];
                // The payload is the attacker's playerID, the damage, and the hit time value.
                settingsArray[0] = ((PrivateStatus) GetComponent(typeof(PrivateStatus))).playerID;
                settingsArray[1] = punchHitPoints;
                settingsArray[2] = Hitstime+Status.pstime;
                target.SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver); //通知其他游戏对象受到伤害数值
                SendMessage("Playsounds", 3);      
            }
        }
        yield return new WaitForSeconds(punchTime); //完成Attack动作所需时间
        busy = false;
    }


}



//				--------------龙骑士

[Serializable]
public class Attack_Jiandun1 : MonoBehaviour
{
    /// <summary>
    /// Same scheme as the hammer: button flags start DidPunch cases. Here the stored keys use a
    /// different text, the basic combo has four steps within a 2 s window, and a hold-and-release
    /// skill raises and lowers defense.
    /// </summary>
    public float punchHitTime = 0.2f;
    public float punchTime = 0.4f;
    private Vector3 punchPosition = new Vector3(0, 0.02f, 0.02f);
    private float punchRadius = 5.3f;
    private int punchHitPoints = 10;
    /// <summary>
    /// Sent in the damage message without adding Status.pstime.
    /// </summary>
    private int Hitstime = 6;
    private float ht = -1;
    private int hn;
    public float hittime;
    public float hitrepeat = 1.2f;
    private tuifan1 tuifan;
    public AudioClip impact;
    private bool busy;
    private Vector3 moveDirection = Vector3.zero;
    private PrivateStatus Status;
    private FollowerAI AI;
    /// <summary>
    /// True while the shield is not raised. savedDefense keeps Alldefense from the moment it was
    /// raised.
    /// </summary>
    private bool shieldDown=true;
    private int savedDefense;
    public int[] stp;

    public void Awake()
    {
        Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
        var id = Status.SelectID;
        // stp[0] scales combo steps 1 to 4, stp[1] the dash, stp[2] cases 6 and 20, and stp[3] the
        // release hit.
        stp = new[] { 0, 0, 0, 0 };
        for (int i = 0; i < 4; i++)
        {
            string key = id + "jiandun" + i;
            stp[i] = PlayerPrefs.GetInt(key, 0);
        }
    }

    public void Start()
    {
        AI = (FollowerAI)GetComponent(typeof(FollowerAI));
        busy = false;
        tuifan = (tuifan1)GetComponent(typeof(tuifan1));
        tuifan.sudu = 15;
    }

    public void Update()
    {
        if (AI.skill1Button) //冲刺
        {
            // The dash and the thrust share hittime and its 1.5 s cooldown. If both are pressed in
            // one frame, the dash stamps hittime first and the thrust check fails.
            if (Time.time > hittime + 1.5f)
            {
                hittime = Time.time;
                SendMessage("Effect", (object)0);
                animation.Play("chong", PlayMode.StopAll);
                tuifan.qianjin = 6;
                StartCoroutine(DidPunch(10));
                SendMessage("Effect", 4);
                SendMessage("Effect", 11);
            }
        }

        if (AI.skill2Button)//刺杀
        {
            if (Time.time > hittime + 1.5f)
            {
                hittime = Time.time;
                animation.Play("cisha", PlayMode.StopAll);
                audio.PlayOneShot(impact, 0.5f);
                tuifan.qianjin = 4;
                // Case 6 hits now, and SecondPunch starts case 20 0.3 s later, so one press gives
                // two hits.
                StartCoroutine(DidPunch(6));
                SendMessage("Effect", 4);
                StartCoroutine(SecondPunch());
            }
        }

        if (AI.skill3Button)//盾反
        {

            if (shieldDown)
            {
                animation["dundang"].layer = 9;
                animation.CrossFade("dundang");
                // Defense is saved before Updefence so that release can restore the earlier value.
                savedDefense = Status.Alldefense;
                SendMessage("Updefence", 90);
                Status.hitw = 0.1f;
                shieldDown = false;
            }
        }
        else
        {
            if (!shieldDown)
            {
                // Release puts the layer, Alldefense and hitw back, then answers with the case 30
                // hit.
                animation["dundang"].layer = 0;
                Status.Alldefense = savedDefense;
                SendMessage("Updefence", savedDefense);
                Status.hitw = 0.5f;
                shieldDown = true;
                animation.CrossFade("dunji");
                StartCoroutine(DidPunch(30));
            }
        }
        // Trace: presses within 2 s run steps 1 to 4. A fifth press resets hn to 0 without
        // attacking, and a gap of 2 s or more restarts at step 1.
        if (hn == 0) ht = Time.time;
        if (Time.time > hittime + 0.2f)
        {
            if (AI.attackButton)
            {
                busy = true;

                if (hn == 0)
                {
                    hn++;
                    StartCoroutine(DidPunch(1));
                }
                else if (Time.time - ht < 2)
                {
                    hn++;
                    if (hn > 4)
                    {
                        hn = 0;
                        busy = false;
                    }
                    else StartCoroutine(DidPunch(hn));
                }
                else
                {
                    hn = 1;
                    StartCoroutine(DidPunch(hn));
                }

                hittime = Time.time;
                ht = Time.time;
            }
        }
    }

    public IEnumerator SecondPunch()
    {

        yield return new WaitForSeconds(0.3f);
        StartCoroutine(DidPunch(20));
    }

    public IEnumerator DidPunch(int h)
    {
        // Local copies keep each running punch apart from the others. Unlisted cases keep the
        // field values.
        Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
        // Base damage rolls Alldamage plus 0 to 19 on each call.
        punchHitPoints = Status.Alldamage + Random.Range(0, 20);
        SendMessage("Playsounds", (object)0);//音效
        if (h == 1)
        {
            tuifan.qianjin = 2;
            animation.CrossFade("duan01", 0.2f);
            punchPosition = new Vector3(0f, 1f, 1f);
            punchRadius = 3f;
            punchHitPoints = (int)((punchHitPoints) *(stp[0]*0.1f+1f));
            // Step 1 hits after 0.2 s with the default delay, then waits 0.6 − 0.2 = 0.4 s more.
            punchTime = 0.6f;
        }
        if (h == 2)
        {
            punchPosition = new Vector3(0f, 1f, 1f);
            punchRadius = 3f;
            punchHitPoints = (int)((punchHitPoints) * (stp[0] * 0.1f + 1f));
            punchTime = 0.2f;
            // Step 2 hits 0.3 s plus the field delay after the call.
            yield return new WaitForSeconds(0.3f);
            animation.CrossFade("duan02", 0.1f);
            tuifan.qianjin = 1;
        }
        if (h == 3)
        {
            animation.CrossFade("duan03", 0.1f);
            punchPosition = new Vector3(0f, 1f, 1.5f);
            punchRadius = 3.5f;
            punchHitPoints = (int)((punchHitPoints) * (stp[0] * 0.1f + 1f));
            punchTime = 0.4f;
            yield return new WaitForSeconds(0.2f);
            tuifan.qianjin = 1;
        }
        if (h == 4)
        {
            punchPosition = new Vector3(0f, 1f, 1.5f);
            punchRadius = 3.5f;
            punchHitPoints = (int)((1.5f) * punchHitPoints * (stp[0] * 0.1f + 1f));
            animation.CrossFade("duan04", 0.2f);
            yield return new WaitForSeconds(0.2f);
            tuifan.qianjin = 2;
        }
        if (h == 6)
        {
            punchPosition = new Vector3(0, 1, 1);
            punchRadius = 2.5f;
            // The thrust deals 70% of base damage before the upgrade multiplier. Example: 60 at
            // stp[2] of 1 gives 0.7 × 60 × 1.1 = 46.2, cast to 46.
            punchHitPoints = (int)((0.7f) * punchHitPoints * (stp[2] * 0.1f + 1f));
        }
        if (h == 10)
        {
            punchPosition = new Vector3(0, 1, 1);
            punchRadius = 2.5f;
            punchHitPoints = (int)((1.2f) * punchHitPoints * (stp[1] * 0.1f + 1f));

            // The dash hits 0.5 s plus the field delay after the press.
            yield return new WaitForSeconds(0.5f);
        }
        if (h == 20)
        {
            punchPosition = new Vector3(0, 1, 1);           
            punchRadius = 5f;
            punchHitPoints = (int)((1.5f) * punchHitPoints * (stp[2] * 0.1f + 1f));        
            SendMessage("Effect", 5);
        }
        if (h == 30)
        {
            punchPosition = new Vector3(0, 1, 1);          
            punchRadius = 5f;
            punchHitPoints = (int)((punchHitPoints) * (stp[3] * 0.1f + 1f));
            SendMessage("Effect", 19);
        }
      
        // Every case waits the field punchHitTime here, since none sets its own.
        yield return new WaitForSeconds(punchHitTime);
        Vector3 pos = transform.TransformPoint(punchPosition);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var target in enemies)
        {
            if (Vector3.Distance(target.transform.position, pos) < punchRadius)
            {
                if (h == 10)
                {
                    target.SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
                    audio.PlayOneShot(impact, 0.5f);
                }
                // Covers combo steps 1 to 4 and the thrust, case 6.
                if(h<=6)
                target.SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
                if (h == 20)
                {
                    target.SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
                    SendMessage("Effect", 4);
                }
                if (h == 30)
                {
                    target.SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
                    // Only the release hit sends slow with a value of 50.
                    target.SendMessage("slow", 50, SendMessageOptions.DontRequireReceiver);
                    SendMessage("Effect", 4);
                }
              
                int[] settingsArray = new int[3];
                settingsArray[0] = ((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID;
                settingsArray[1] = punchHitPoints;
                settingsArray[2] = Hitstime;
                target.SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver); //通知其他游戏对象受到伤害数值
                SendMessage("Playsounds", 4);
            }
        }
        // The total time from the hit is punchTime, so the wait subtracts the hit delay already
        // spent.
        yield return new WaitForSeconds(punchTime - punchHitTime); //完成Attack动作所需时间
        busy = false;
    }

}

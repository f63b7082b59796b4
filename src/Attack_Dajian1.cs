/*
 * Runs a melee character's attacks in Unity: Update polls a FollowerAI's button flags and starts
 * coroutines for a three-hit combo, a forward cleave with two delayed follow-ups, a thrust and a
 * timed spin. Each of these ends in DidPunch, which sets reach, radius, damage and timing from a
 * move code, waits, then messages every "Enemy"-tagged object inside the radius with a reaction
 * and ApplyDamage. Damage scales with four skill levels that Awake reads from PlayerPrefs before
 * any Update runs. The timestamps hittime, ht and wlasttime and the combo counter hn are the
 * shared state that gates cooldowns and combo steps.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class Attack_Dajian1 : MonoBehaviour
{
    /// <summary>
    /// Default wait before the hit test; moves 2, 8, 20 and 30 do not override it, so they hit 0.2
    /// s after their setup.
    /// </summary>
    public float punchHitTime;
    public float punchTime;
    private Vector3 punchPosition;
    private float punchRadius;
    private int punchHitPoints;
    /// <summary>
    /// Sent unchanged as the third element of every ApplyDamage payload.
    /// </summary>
    private int Hitstime;
    /// <summary>
    /// Time of the last combo press, which opens a 3-second window for the next combo step.
    /// </summary>
    private float ht;
    /// <summary>
    /// Combo step, 0 to 3; 0 means no combo in progress.
    /// </summary>
    private int hn;
    /// <summary>
    /// Time of the last combo, cleave or thrust input, shared as one cooldown by all three.
    /// </summary>
    public float hittime;
    public float hitrepeat;
    public AudioClip impact;
    private bool busy;
    private Vector3 moveDirection;
    private tuifan1 tuifan;
    private int duntime;
    private PrivateStatus Status;
    private bool spinning;
    /// <summary>
    /// Set when a Round coroutine finishes, so skill 3's 2-second cooldown counts from the end of
    /// the spin.
    /// </summary>
    private float wlasttime;
    private FollowerAI AI;
    /// <summary>
    /// Skill levels: index 0 scales combo moves 1-3 and 8, index 1 the cleave (10-12), index 2 the
    /// thrust (20), index 3 the spin (30); each level adds 10% damage.
    /// </summary>
    public int[] stp;
    public Attack_Dajian1()
    {
        punchHitTime = 0.2f;
        punchTime = 0.4f;
        punchPosition = new Vector3(0, 0.02f, 0.02f);
        punchRadius = 5.3f;
        punchHitPoints = 10;
        Hitstime = 7;
        ht = -1;
        hitrepeat = 1.2f;
        moveDirection = Vector3.zero;
    }
    public virtual void Awake()
    {
        Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
        int id = Status.SelectID;
        stp = new int[4];
        for (int i = 0; i < 4; i++)
        {
            // Keys join the character's SelectID, "dajian" and the index; a missing key reads 0,
            // giving a multiplier of 1.
            string key = id + "dajian" + i;
            stp[i] = PlayerPrefs.GetInt(key, 0);
        }
    }
    public virtual void Start()
    {
        AI = (FollowerAI)GetComponent(typeof(FollowerAI));
        busy = false;
        tuifan = (tuifan1)GetComponent(typeof(tuifan1));
        tuifan.sudu = 9;
    }
    public virtual void Update()
    {
        // Skills 1 and 2 share hittime, so either one, or an attack press, delays both by 1.5 s.
        if (AI.skill1Button && !(hittime + 1.5f >= Time.time))
        {
            hittime = Time.time;
            animation.CrossFade("shupi");
            SendMessage("Effect", 6);
            // The cleave hits at 0.3 s; SecondPunch adds hits 6 and 10 units ahead at 0.8 s and
            // 1.3 s.
            StartCoroutine_Auto(DidPunch(10));
            StartCoroutine_Auto(SecondPunch());
        }
        if (AI.skill2Button && !(hittime + 1.5f >= Time.time))
        {
            hittime = Time.time;
            SendMessage("Effect", 11);
            animation.Play("tuci", PlayMode.StopAll);
            audio.PlayOneShot(impact, 0.5f);
            tuifan.qianjin = 3;
            StartCoroutine_Auto(DidPunch(20));
            SendMessage("Effect", 4);
            SendMessage("Effect", 21);
        }
        if (AI.skill3Button && !(wlasttime + 2f >= Time.time))
        {
            SendMessage("Effect", 4);
            StartCoroutine_Auto(Round());
            SendMessage("Effect", 19);
        }
        // While idle, ht follows the clock, so the 3-second window is measured from the last
        // actual press.
        if (hn == 0) ht = Time.time;
        if (!(hittime + 0.2f >= Time.time) && AI.attackButton)
        {
            busy = true;
            if (hn == 0)
            {
                hn++;
                StartCoroutine_Auto(DidPunch(1));
            }
            else
            if (!(Time.time - ht >= 3))
            {
                hn++;
                if (hn > 3)
                {
                    hn = 0;
                    busy = false;
                }
                else StartCoroutine_Auto(DidPunch(hn));
            }
            else
            {
                // A gap of 3 s or more restarts the combo at step 1 instead of continuing it.
                hn = 1;
                StartCoroutine_Auto(DidPunch(hn));
            }
            hittime = Time.time;
            ht = Time.time;
        }
    }
    /// <summary>
    /// Runs the two far-reaching cleave hits 0.5 s apart; each then waits its own 0.3 s hit delay
    /// inside DidPunch.
    /// </summary>
    public virtual IEnumerator SecondPunch()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine_Auto(DidPunch(11));
        yield return new WaitForSeconds(0.5f);
        StartCoroutine_Auto(DidPunch(12));
    }
    /// <summary>
    /// A full spin deals up to six radius-9 hits 0.5 s apart; a press while spinning skips the
    /// block and only refreshes wlasttime.
    /// </summary>
    public virtual IEnumerator Round()
    {
        animation.CrossFade("changzhuan");
        // spinning blocks a second Round from stacking ticks while one is running; each tick only
        // fires if the spin animation is still playing, so an interrupted spin stops dealing
        // damage.
        if (!spinning && animation.IsPlaying("changzhuan"))
        {
            spinning = true;
            StartCoroutine_Auto(DidPunch(30));
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
            }
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
            }
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
                SendMessage("Effect", 23);
            }
            yield return new WaitForSeconds(0.5f);
            if (animation.IsPlaying("changzhuan"))
            {
                StartCoroutine_Auto(DidPunch(30));
                SendMessage("Effect", 4);
            }
            spinning = false;
        }
        wlasttime = Time.time;
    }
    /// <summary>
    /// Applies one attack chosen by move code h; a code with no branch keeps the field defaults for
    /// position, radius and timing. Example for h = 1: Alldamage 100, roll 10 and stp[0] = 2 give
    /// (int)(1.2 * 110 * 1.2) = 158.
    /// </summary>
    public virtual IEnumerator DidPunch(int h)
    {
        // Each call keeps its own copy of the punch fields, so overlapping coroutines (combo,
        // cleave follow-ups, spin ticks) cannot change each other's reach, damage or timing.
        Vector3 punchPosition = this.punchPosition; float punchRadius = this.punchRadius, punchHitTime = this.punchHitTime, punchTime = this.punchTime; int punchHitPoints;
        // Base damage is re-rolled per call.
        punchHitPoints = Status.Alldamage + UnityEngine.Random.Range(0, 20);
        SendMessage("Playsounds", (object)0);
        if (h == 1)
        {
            tuifan.qianjin = 2;
            animation.CrossFade("chang01", 0.1f);
            punchPosition = new Vector3(0, 1, 1.5f);
            punchRadius = 3.5f;
            // The cast truncates toward zero after all the multiplications.
            punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1));
            punchHitTime = 0.2f;
            punchTime = 0.2f;
        }
        if (h == 2)
        {
            punchPosition = new Vector3(0, 1, 1.5f);
            punchRadius = 4;
            punchHitPoints = (int)(1.2f * punchHitPoints * (stp[0] * 0.1f + 1));
            punchTime = 0.4f;
            // Step 2 waits 0.4 s before its animation and then 0.2 s more, so it lands 0.6 s after
            // the press.
            yield return new WaitForSeconds(0.4f);
            animation.CrossFade("chang02", 0.1f);
            tuifan.qianjin = 1;
        }
        if (h == 3)
        {
            animation.CrossFade("chang03", 0.1f);
            punchPosition = new Vector3(0, 1, 2f);
            punchRadius = 5;
            punchHitPoints = (int)(2 * punchHitPoints * (stp[0] * 0.1f + 1));
            punchHitTime = 0.6f;
            punchTime = 0.4f;
            // Step 3 lands 0.9 s after the press: 0.3 s here plus its 0.6 s hit delay.
            yield return new WaitForSeconds(0.3f);
            tuifan.qianjin = 1;
        }
        if (h == 8)
        {
            punchPosition = new Vector3(0, -1, 1);
            punchRadius = 5f;
            punchHitPoints = (int)(2 * punchHitPoints * (stp[0] * 0.1f + 1));
            animation.CrossFade("shupi", 0.3f);
        }
        if (h == 10)
        {
            punchPosition = new Vector3(0, 0, 2f);
            punchRadius = 4;
            punchHitPoints = (int)(1.5f * punchHitPoints * (stp[1] * 0.1f + 1));
            punchHitTime = 0.3f;
        }
        if (h == 11)
        {
            punchPosition = new Vector3(0, 0, 6f);
            punchRadius = 4;
            punchHitPoints = (int)(punchHitPoints * (stp[1] * 0.1f + 1));
            punchHitTime = 0.3f;
        }
        if (h == 12)
        {
            punchPosition = new Vector3(0, 0, 10);
            punchRadius = 4;
            punchHitPoints = (int)(punchHitPoints * (stp[1] * 0.1f + 1));
            punchHitTime = 0.3f;
        }
        if (h == 20)
        {
            punchPosition = new Vector3(0, 1, 2);
            punchRadius = 4;
            punchHitPoints = (int)(3 * punchHitPoints * (stp[2] * 0.1f + 1));
        }
        if (h == 30)
        {
            // A zero offset centres the spin's area on the character.
            punchPosition = new Vector3(0, 0, 0);
            punchRadius = 9;
            punchHitPoints = (int)(punchHitPoints * (stp[3] * 0.1f + 1));
        }
        // Setup above runs at once, but the hit test waits punchHitTime; cases that do not set it
        // use the field's value.
        yield return new WaitForSeconds(punchHitTime);
        if (h == 10) SendMessage("Effect", 2);
        if (h == 3) tuifan.qianjin = 4;
        // The offset is turned into world space only after the wait, so the hit point follows any
        // movement made during the delay.
        Vector3 pos = transform.TransformPoint(punchPosition);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // An enemy is hit only when its distance is strictly below the radius.
        for (int i = 0; i < enemies.Length; i++) if (!(Vector3.Distance(enemies[i].transform.position, pos) >= punchRadius))
            {
                if (h == 10) enemies[i].SendMessage("setyun", null, SendMessageOptions.DontRequireReceiver);
                // Codes below 3 (combo steps 1 and 2), the spin and the cleave hits send jitui;
                // move 8 sends no reaction message, only damage.
                if (h < 3 || h == 30 || h == 10 || h == 11 || h == 12) enemies[i].SendMessage("jitui", null, SendMessageOptions.DontRequireReceiver);
                if (h == 3) enemies[i].SendMessage("jifei", false, SendMessageOptions.DontRequireReceiver);
                if (h == 20) enemies[i].SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
                // A new payload is built for each enemy: player ID, damage, then Hitstime.
                int[] settingsArray = new int[3];
                settingsArray[0] = ((PrivateStatus)GetComponent(typeof(PrivateStatus))).playerID;
                settingsArray[1] = punchHitPoints;
                settingsArray[2] = Hitstime;
                enemies[i].SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
                // This runs once per enemy hit, so hitting several enemies plays the sound several
                // times.
                SendMessage("Playsounds", 2);
            }
        // busy only clears after the move's recovery time (punchTime) has passed.
        yield return new WaitForSeconds(punchTime);
        busy = false;
    }
}

/*
 * Drives the hero's on-screen status HUD: it shows the selected hero model, the health, fury and
 * experience bars, a pet portrait with its own health bar and level, a rank-based row of stars and
 * a stat sheet panel. The bar coroutines read live values from the PrivateStatus and
 * ThirdPersonStatus references and step the progress bars toward the new ratio once per frame
 * instead of jumping. The huiman and huimanexp flags start true in Start, so huixue and huijingyan
 * do the first fill of the health and experience bars, and hptiao and jytiao only take effect
 * after those fills clear the flags. Each refresh method also rewrites the level label and the
 * stat sheet text, so the panel stays current whichever one runs.
 */
using UnityEngine;
using System.Collections;

public class HeroAvatar : MonoBehaviour
{
    public UIProgressBar nuqi;
    public UIProgressBar xuetiao;
    public UIProgressBar Petxuetiao;
    public PrivateStatusPet PSP;
    public GameObject[] PetTouxiang;
    public GameObject PetKuang;
    public SpriteText PetLv;
    public UIProgressBar jingyan;
    public UIPanelManager UIPM;
    public Transform Panel;
    public bool huiman;
    public bool huimanexp;
    public PrivateStatus ps;
    public ThirdPersonStatus ts;
    public float hp;
    public float hpmax;
    public float nu;
    public float numax;
    public float exp;
    public float expmax;
    public float level;
    public GameObject man;
    public GameObject wom;
    public SpriteText hptext;
    public SpriteText shuxingText;
    public UIPanelManager shuxingPN;
    public SpriteText Leveltext;
    public SpriteText Soultext;
    public GameObject[] star;
    public GameObject[] Starpre;
    public GameObject[] StarObj;
    public float lv1;
    public float lv2;
    public float shenglv;
    public int num;
    public bool help;
    public helpscreencontrol HSC;
    public bool JoyBool;
    public int Selid;
    public float yingzhi;
    public int num1;
    public bool help3;

    /// <summary>
    /// Runs as a coroutine. It hides both hero models and then shows the one matching the saved
    /// SelectP value, where 1 picks man and 2 picks wom; any other value leaves both hidden.
    /// </summary>
    public virtual IEnumerator Start()
    {
        // The tutorial controller is only looked up in scenes 28 and 29; elsewhere HSC stays unset
        // and every tutorial hint below is skipped.
        if (Application.loadedLevel == 28 || Application.loadedLevel == 29)
            HSC = (helpscreencontrol)FindObjectOfType(typeof(helpscreencontrol));
        man.active = false;
        wom.active = false;
        // Both flags must start true so the fill coroutines run before the regular update
        // coroutines, which do nothing while these are set.
        huiman = true;
        huimanexp = true;
        Selid = PlayerPrefs.GetInt("SelectP");
        if (Selid == 1)
            man.active = true;
        if (Selid == 2)
            wom.active = true;
        // 10 is not below 4, so this hides every pet portrait and the frame until a real pet index
        // is given.
        PetTX(10);
        // Scene 5 puts the panel at a different x and, after the one-second delay, brings panel 0
        // in and then moves it back again.
        if (Application.loadedLevel == 5)
        {
            Panel.localPosition = new Vector3(0.4536882f, 2.369586f, 0);
            yield return new WaitForSeconds(1);
            UIPM.BringIn(0);
            UIPM.MoveBack();
        }
        else
        {
            Panel.localPosition = new Vector3(-368.0109f, 2.369586f, 0);
            yield return new WaitForSeconds(1);
            UIPM.BringIn(0);
        }
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// A level of 0 leaves the level label blank. The bar is set straight to hp / maxhp with no
    /// animation.
    /// </summary>
    public virtual void PetXuetiao(float hp, float maxhp, int Plv)
    {
        if (Plv != 0)
            PetLv.Text = Plv.ToString();
        else
            PetLv.Text = "";
        Petxuetiao.Value = hp / maxhp;
    }

    /// <summary>
    /// Only indexes 0 to 3 show a portrait and the frame; any other value leaves everything hidden.
    /// </summary>
    public virtual void PetTX(int i)
    {
        for (int a = 0; a < PetTouxiang.Length; a++)
            PetTouxiang[a].active = false;
        PetKuang.SetActiveRecursively(false);
        if (i < 4)
        {
            PetTouxiang[i].active = true;
            PetKuang.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Builds five star objects from the win ratio Rank / Ranknum as a percentage, with one
    /// 20-point band per star. For example, Rank 7 of Ranknum 10 gives 70: stars 0 to 2 pass the
    /// 20-point test and use prefab 2, star 3 has 10 left over and uses prefab 1, and star 4 goes
    /// negative and uses prefab 0.
    /// </summary>
    public virtual void GetStar(PrivateStatus pss)
    {
        lv1 = pss.Rank;
        lv2 = pss.Ranknum;
        for (int a = 0; a < 5; a++)
        {
            // With fewer than 10 ranked games every star uses prefab 0, whatever the ratio.
            if (pss.Ranknum >= 10)
            {
                shenglv = lv1 / lv2 * 100;
                if (shenglv - 20 * a >= 20)
                    StarObj[a] = (GameObject)Instantiate(Starpre[2]);
                else if (shenglv - 20 * a - 10 >= 0)
                    StarObj[a] = (GameObject)Instantiate(Starpre[1]);
                else
                    StarObj[a] = (GameObject)Instantiate(Starpre[0]);
            }
            else
                StarObj[a] = (GameObject)Instantiate(Starpre[0]);
            if (StarObj[a] != null)
            {
                // Each new star is parented under its slot and pushed to local z -1, which draws
                // it in front of the slot.
                StarObj[a].transform.parent = star[a].transform;
                StarObj[a].transform.localPosition = new Vector3(0, 0, -1);
            }
        }
    }

    public virtual void shuxing()
    {
        Leveltext.Text = "Lv. " + ts.level;
        // Stagger time is (pstime + 4) × 0.05; for example, a pstime of 6 gives 0.5.
        yingzhi = (ps.pstime + 4) * 0.05f;
        shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
        shuxingPN.MoveForward();
        // The tutorial step fires only once, because help latches, and only when this panel's step
        // number directly follows the controller's current step.
        if (HSC != null && !help && num == HSC.num + 1)
        {
            help = true;
            print(gameObject);
            HSC.StartCoroutine(HSC.help(num, JoyBool));
        }
    }

    public virtual void huiqu()
    {
        Leveltext.Text = "Lv. " + ts.level;
        shuxingPN.MoveBack();
    }

    public virtual void ADsoul()
    {
        Soultext.Text = "" + ps.Soul;
    }

    /// <summary>
    /// Animates the health bar at 0.15 per second toward hp / maxHealth, moving up or down. The
    /// loop ends on the first frame the bar passes the target, so it can overshoot by one frame's
    /// step.
    /// </summary>
    public virtual IEnumerator hptiao()
    {
        Leveltext.Text = "Lv. " + ts.level;
        yingzhi = (ps.pstime + 4) * 0.05f;
        shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
        if (!huiman)
        {
            hp = ps.hp;
            hpmax = ps.maxHealth;
            hptext.Text = "" + hp + "/" + hpmax;
            if (xuetiao.Value > hp / hpmax)
            {
                while (xuetiao.Value > hp / hpmax)
                {
                    xuetiao.Value = xuetiao.Value - 0.15f * Time.deltaTime;
                    yield return null;
                }
            }
            else
            {
                while (xuetiao.Value < hp / hpmax)
                {
                    xuetiao.Value = xuetiao.Value + 0.15f * Time.deltaTime;
                    yield return null;
                }
            }
            // When health is low but not zero and the selected hero has a saved potion count above
            // zero, this asks the tutorial controller to show hint num1.
            if (hp <= 100 && hp != 0)
            {
                var potionKey = "" + Selid + "ChaMHPotion";
                if (HSC != null && !help3 && PlayerPrefs.GetInt(potionKey) > 0)
                    HSC.StartCoroutine(HSC.help(num1, true, false));
            }
        }
    }

    /// <summary>
    /// Same approach as the health bar, but for fury and at twice the speed, 0.3 per second.
    /// Nothing runs when ts is missing.
    /// </summary>
    public virtual IEnumerator nutiao()
    {
        if (ts != null)
        {
            Leveltext.Text = "Lv. " + ts.level;
            yingzhi = (ps.pstime + 4) * 0.05f;
            shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
            nu = ps.nuqi;
            numax = ps.maxfury;
            if (nuqi.Value > nu / numax)
            {
                while (nuqi.Value > nu / numax)
                {
                    nuqi.Value = nuqi.Value - 0.3f * Time.deltaTime;
                    yield return null;
                }
            }
            else
            {
                while (nuqi.Value < nu / numax)
                {
                    nuqi.Value = nuqi.Value + 0.3f * Time.deltaTime;
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// First fill of the health bar. It rises at 0.3 per second and clears huiman once it reaches
    /// the ratio, which is what lets hptiao take over.
    /// </summary>
    public virtual IEnumerator huixue()
    {
        Leveltext.Text = "Lv. " + ts.level;
        yingzhi = (ps.pstime + 4) * 0.05f;
        shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
        hp = ps.hp;
        hpmax = ps.maxHealth;
        hptext.Text = "" + hp + "/" + hpmax;
        while (huiman)
        {
            hp = ps.hp;
            hpmax = ps.maxHealth;
            if (xuetiao.Value < hp / hpmax)
                xuetiao.Value = xuetiao.Value + 0.3f * Time.deltaTime;
            if (xuetiao.Value >= hp / hpmax)
                huiman = false;
            yield return null;
        }
    }

    /// <summary>
    /// The experience bar shows progress within the current level. Above level 1, GetExperience for
    /// the previous level is subtracted from both the total and the next threshold. For example,
    /// thresholds of 100 and 300 with 150 experience give 50 / 200, or 0.25. The current expmax is
    /// passed in as the second argument.
    /// </summary>
    public virtual IEnumerator jytiao()
    {
        Leveltext.Text = "Lv. " + ts.level;
        yingzhi = (ps.pstime + 4) * 0.05f;
        shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
        if (!huimanexp)
        {
            level = ts.level;
            if (level == 1)
            {
                exp = ts.Experience;
                expmax = ts.GetExperience((int)(level), (int)(expmax));
            }
            else
            {
                exp = ts.Experience - ts.GetExperience((int)(level -1), (int)(expmax));
                expmax = ts.GetExperience((int)(level), (int)(expmax)) - ts.GetExperience((int)(level - 1), (int)(expmax));
            }
            // A lower target, as after a level-up, snaps the bar down at once; only increases are
            // animated.
            if (jingyan.Value > exp / expmax)
                jingyan.Value = exp / expmax;
            while (jingyan.Value < exp / expmax)
            {
                jingyan.Value = jingyan.Value + 0.3f * Time.deltaTime;
                yield return null;
            }
        }
    }

    /// <summary>
    /// First fill of the experience bar. Each frame it recomputes the same within-level ratio as
    /// jytiao and clears huimanexp once the bar reaches it, so jytiao can run.
    /// </summary>
    public virtual IEnumerator huijingyan()
    {
        Leveltext.Text = "Lv. " + ts.level;
        yingzhi = (ps.pstime + 4) * 0.05f;
        shuxingText.Text = "等级 : " + ts.level + "\n" + "血量 : " + ps.hp + "/" + ps.maxHealth + "\n伤害 : " + ps.Alldamage + "\n防御 : " + ps.Alldefense + "\n怒气值 : " + ps.maxfury + "\n硬直时间 : " + yingzhi + "\n回复能力 : " + ps.Staminaps + "\n  已经杀死 " + ps.usekiller + " 人";
        while (huimanexp)
        {
            level = ts.level;
            if (level == 1)
            {
                exp = ts.Experience;
                expmax = ts.GetExperience((int)(level), (int)(expmax));
            }
            else
            {
                exp = ts.Experience - ts.GetExperience((int)(level - 1), (int)(expmax));
                expmax = ts.GetExperience((int)(level), (int)(expmax)) - ts.GetExperience((int)(level - 1), (int)(expmax));
            }
            if (jingyan.Value < exp / expmax)
                jingyan.Value = jingyan.Value + 0.3f * Time.deltaTime;
            if (jingyan.Value >= exp / expmax)
                huimanexp = false;
            yield return null;
        }
    }

    public virtual void Main()
    {
    }
}

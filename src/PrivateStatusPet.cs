/*
 * Tracks a networked pet's combat state: its stats, health, fury and currencies. On the owning
 * instance, Start loads stats from PlayerPrefs keyed by character id and broadcasts them with
 * buffered RPCs so other peers mirror them through the setX handlers. ApplyDamage reduces hp by a
 * defense-scaled amount and either restores control after a stun or runs the death sequence, which
 * ends in Respawn; fuhuo revives the pet and knocks back nearby enemies. Update regenerates health
 * in 5-second ticks. Many branches act only when networkView.isMine and when SelectID equals the
 * selected id Selid read from PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PrivateStatusPet : MonoBehaviour
{
    /// <summary>
    /// Synced through setID. fuhuo sends it as the first element of the damage array, and
    /// ApplyDamage compares the incoming first element against other objects' playerID.
    /// </summary>
    public int playerID;
    /// <summary>
    /// Compared with Selid, the "SelectP" PlayerPrefs value. Equality gates HUD, input and
    /// camera-related work throughout.
    /// </summary>
    public int SelectID;
    /// <summary>
    /// Update clears this once Time.time reaches battletime + 5.
    /// </summary>
    public bool battlemod;
    public int battletime;
    /// <summary>
    /// On the owner, Start overwrites this with maxHealth 0.2 s in, and tongbu sets it again.
    /// </summary>
    public int hp = 500;
    public int Alldamage;
    public int Alldefense;
    /// <summary>
    /// nuqi is the current fury. AddFury clamps it to maxfury, which updateStatus sets to 100 +
    /// info[4].
    /// </summary>
    public int nuqi;
    public int maxfury = 100;
    public int Rhpt;
    /// <summary>
    /// Added to the third element of the damage array that fuhuo sends to nearby enemies.
    /// </summary>
    public int pstime;
    /// <summary>
    /// Health regained per 5-second tick in Update. Start sets it to level * 10, and updateStatus
    /// replaces it with info[6].
    /// </summary>
    public int Staminaps;
    public int bloodstone;
    public int money;
    public int Soul;
    public int level = 1;
    /// <summary>
    /// AddRank only adds while Rank is below 10.
    /// </summary>
    public int Rank;
    public int Ranknum;
    public VSrank VS;
    /// <summary>
    /// Start derives this as level * 52 + 500, for example 708 at level 4.
    /// </summary>
    public int maxHealth = 500;
    public int Basedamage = 10;
    public int defense = 10;
    public bool dead;
    /// <summary>
    /// Upper bound of the random blend weight used for the "underfire" animation in HitAnimation.
    /// </summary>
    public float hitw = 0.5f;
    public AudioClip[] struckSounds;
    public AudioClip dundangSound;
    public AudioClip deathSound;
    public AudioClip deathland;
    private AudioClip struckSound;
    private EffectGamepool gamePool;
    public Transform s;
    private Vector3 respawnPosition;
    private hitsss hitsn;
    public int pnumber;
    private HeroAvatar HA;
    public GameObject[] targets;
    public Transform targetp;
    /// <summary>
    /// Read in ApplyDamage. With Alldefense at 900 or more and z &gt;= 0, the blood, hit sound and
    /// control lock are skipped.
    /// </summary>
    public Vector3 relativePosition = new Vector3(0, 0, 0);
    /// <summary>
    /// True only on the owning peer. Non-owner copies use it to report damage and kills back to the
    /// attacker.
    /// </summary>
    private bool isLocal;
    private tuifanPet tuifan;
    private PrivateStatus PS;
    public SkillsStats SkillS;
    private EffectFontpool FontPool;
    private Furnace Furn;
    private int Selid;
    private UIControlLoader UICL;
    private EffectXuetiaopool xuetiaoPool;
    private FollowerAI FollAI;
    private float shengao;
    public int usekiller;
    /// <summary>
    /// The PlayerPrefs key is built by string concatenation, so SelectID 2 reads "2beidong0". The
    /// value is added to defense in Start.
    /// </summary>
    private int passiveDefense;
    public DieBack DB;
    public Joystick js;
    public Taskwork Ts;
    public SelectInventory mm;
    public WeaponSelect oo1;
    public SelectWeapon oo;
    public SellInventory SS;
    public BuyStore BS;
    public MainTask MT;
    public LookAt GUIF;
    public GameObject GUIFobj;
    public helpscreencontrol HSC;
    public int PetID;

    /// <summary>
    /// Time of the last regeneration tick. It throttles Update to one tick per 5 seconds.
    /// </summary>
    private float lastadd;
    public bool istongbu;
    private EnemyDamage targetDamage;
    private PrivateStatus targetStatus;
    /// <summary>
    /// damage, stime and damageT hold ApplyDamage values across its yields.
    /// </summary>
    private int damage;
    private float stime;
    private int damageT;
    private int skillPoints;

    /// <summary>
    /// Caches components. On the owner, it registers this pet with HeroAvatar as PSP and copies
    /// mm.equipped into the weapon selectors.
    /// </summary>
    public virtual void Awake()
    {
        FollAI = (FollowerAI)GetComponent(typeof(FollowerAI));
        Selid = PlayerPrefs.GetInt("SelectP");
        passiveDefense = PlayerPrefs.GetInt(SelectID + "beidong" + 0, 0);
        if (networkView.isMine)
        {
            HA = (HeroAvatar)UnityEngine.Object.FindObjectOfType(typeof(HeroAvatar));
            if (HA != null)
            {
                HA.PSP = this;
                if (SelectID == Selid)
                {
                }
            }
            // Scaled body height, for example a controller height of 2 at scale 1.5 gives 3.
            shengao = ((CharacterController)GetComponent(typeof(CharacterController))).height * transform.localScale.y;
            SkillS = (SkillsStats)UnityEngine.Object.FindObjectOfType(typeof(SkillsStats));
            if (SkillS != null && Selid == SelectID)
            {
            }
            // Scene index 3 is the only one where the SelectWeapon copy happens.
            if (Application.loadedLevel == 3 && oo != null) oo.equipped = mm.equipped;
            oo1 = (WeaponSelect)GetComponent(typeof(WeaponSelect));
            if (oo1 != null) oo1.equipped = mm.equipped;
        }
    }

    /// <summary>
    /// The coroutine gathers scene objects, then loads and broadcasts the stats on the owner. It
    /// waits briefly before filling hp and the HeroAvatar bar, and finally has the owner call
    /// tongbu.
    /// </summary>
    public virtual IEnumerator Start()
    {
        Selid = PlayerPrefs.GetInt("SelectP");
        VS = (VSrank)UnityEngine.Object.FindObjectOfType(typeof(VSrank));
        FollAI = (FollowerAI)GetComponent(typeof(FollowerAI));
        if (FollAI != null) xuetiaoPool = (EffectXuetiaopool)UnityEngine.Object.FindObjectOfType(typeof(EffectXuetiaopool));
        FontPool = UnityEngine.Object.FindObjectOfType(typeof(EffectFontpool)) as EffectFontpool;
        if (networkView.isMine)
        {
            if (Application.loadedLevel == 5)
            {
                Furn = (Furnace)UnityEngine.Object.FindObjectOfType(typeof(Furnace));
                if (FollAI == null)
                {
                }
            }
            // Only the selected character binds the joystick, UI loader, shops, tasks and DieBack.
            if (SelectID == Selid)
            {
                js = (Joystick)UnityEngine.Object.FindObjectOfType(typeof(Joystick));
                UICL = (UIControlLoader)UnityEngine.Object.FindObjectOfType(typeof(UIControlLoader));
                SS = (SellInventory)UnityEngine.Object.FindObjectOfType(typeof(SellInventory));
                BS = (BuyStore)UnityEngine.Object.FindObjectOfType(typeof(BuyStore));
                MT = (MainTask)UnityEngine.Object.FindObjectOfType(typeof(MainTask));
                if (BS != null)
                {
                }
                if (SS != null)
                {
                }
                if (mm != null)
                {
                }
                if (MT != null)
                {
                }
                if (DB == null)
                {
                    DB = (DieBack)UnityEngine.Object.FindObjectOfType(typeof(DieBack));
                    if (DB != null)
                    {
                    }
                }
                Ts = (Taskwork)UnityEngine.Object.FindObjectOfType(typeof(Taskwork));
                if (Ts != null)
                {
                }
            }
            isLocal = true;
            hitsn = (hitsss)UnityEngine.Object.FindObjectOfType(typeof(hitsss));
            // With Selid 2 the key is "2Chalv", and a missing key yields level 1.
            string prefKey = Selid + "Chalv";
            level = PlayerPrefs.GetInt(prefKey, 1);
            // AllBuffered stores the call, so peers that join later also receive the level.
            networkView.RPC("setLV", RPCMode.AllBuffered, level);
            // At level 4 this gives maxHealth 708 and Staminaps 40.
            maxHealth = level * 52 + 500;
            Staminaps = level * 10;
            prefKey = SelectID + "Chada";
            Basedamage = PlayerPrefs.GetInt(prefKey, 10);
            Alldamage = Basedamage;
            networkView.RPC("setDa", RPCMode.AllBuffered, Alldamage);
            prefKey = SelectID + "Chade";
            // The stored defense plus the passive bonus: 10 + 5 gives 15.
            defense = PlayerPrefs.GetInt(prefKey, 10) + passiveDefense;
            Alldefense = defense;
            networkView.RPC("setDe", RPCMode.AllBuffered, Alldefense);
            // Money and bloodstone keys carry no character prefix, so all characters share them.
            prefKey = "ChaMoney";
            money = PlayerPrefs.GetInt(prefKey, 0);
            prefKey = "ChaBStone";
            bloodstone = PlayerPrefs.GetInt(prefKey, 0);
            prefKey = SelectID + "ChaSoul";
            Soul = PlayerPrefs.GetInt(prefKey, 0);
            prefKey = SelectID + "ChaRank";
            Rank = PlayerPrefs.GetInt(prefKey, 0);
            prefKey = SelectID + "ChaRanknum";
            Ranknum = PlayerPrefs.GetInt(prefKey, 0);
            if (HA != null && Selid == SelectID) HA.ADsoul();
        }
        else
        {
            isLocal = false;
        }
        if (networkView.isMine)
        {
            Alldefense = defense;
            tuifan = (tuifanPet)GetComponent(typeof(tuifanPet));
        }
        // The enemy list is gathered only while no attacker transform is known.
        if (!targetp) targets = GameObject.FindGameObjectsWithTag("Enemy");
        // The first wait lets the buffered RPCs settle before hp is filled. The second delays the
        // HeroAvatar bar and portrait update.
        yield return new WaitForSeconds(0.2f);
        if (networkView.isMine) hp = maxHealth;
        yield return new WaitForSeconds(0.5f);
        if (HA != null)
        {
            HA.PetXuetiao(hp, maxHealth, level);
            HA.PetTX(PetID);
        }
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        // Non-owners stop here. The owner waits one more frame and then calls tongbu.
        if (!networkView.isMine)
        {
            yield break;
        }
        yield return null;
        tongbu();
    }

    /// <summary>
    /// Rebroadcasts level, max health, defense and id, then resets hp to full. setHP is sent last
    /// so receivers already have the new maximum.
    /// </summary>
    public virtual void tongbu()
    {
        networkView.RPC("setLV", RPCMode.AllBuffered, level);
        networkView.RPC("setMXHP", RPCMode.AllBuffered, maxHealth);
        networkView.RPC("setDe", RPCMode.AllBuffered, Alldefense);
        networkView.RPC("setID", RPCMode.AllBuffered, playerID);
        hp = maxHealth;
        networkView.RPC("setHP", RPCMode.AllBuffered, hp);
    }

    public virtual void Update()
    {
        if (!networkView.isMine)
        {
        }
        if (battlemod && !(Time.time < battletime + 5)) battlemod = false;
        // Returns early unless 5 seconds have passed since the last tick.
        if (Time.time < lastadd + 5) return;
        lastadd = Time.time;
        // Heals only if a full tick fits. With maxHealth 700 and Staminaps 40, hp 650 becomes 690,
        // while hp 670 is left alone.
        if (hp <= maxHealth - Staminaps)
        {
            if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.hptiao());
            hp = hp + Staminaps;
        }
        // Catches hp that is already above the maximum, for example after updateStatus lowers
        // maxHealth.
        if (!(hp > maxHealth)) return;
        hp = maxHealth;
        if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.hptiao());
    }

    /// <summary>
    /// info[0] is the attacker's playerID, info[1] the raw damage, and info[2] the stun time in
    /// 0.05 s steps, so 10 gives 0.5 s. The attacker search runs before the dead check, and the
    /// last matching object wins.
    /// </summary>
    public virtual IEnumerator ApplyDamage(int[] info)
    {
        pnumber = info[0];
        damage = info[1];
        stime = info[2] * 0.05f;
        targets = GameObject.FindGameObjectsWithTag("Enemy");
        int i = 0;
        for (int length = targets.Length; i < length; i++)
            if ((bool)(targetDamage = (EnemyDamage)targets[i].GetComponent(typeof(EnemyDamage))) && pnumber == targetDamage.playerID)
                targetp = targets[i].transform;
            else if ((bool)(targetStatus = (PrivateStatus)targets[i].GetComponent(typeof(PrivateStatus))) && pnumber == targetStatus.playerID)
                targetp = targets[i].transform;
        if (dead) yield break;
        // Skips the hit reaction while "changzhuan" is playing.
        if (!animation.IsPlaying("changzhuan")) networkView.RPC("HitAnimation", RPCMode.All, 1);
        if (!(Alldefense >= 900) || !(relativePosition.z >= 0))
        {
            networkView.RPC("Blood", RPCMode.All);
            networkView.RPC("HitAudio", RPCMode.All, 1);
            if (networkView.isMine && Selid == SelectID) ThirdPersonController.isControllable = false;
        }
        // Defense scales damage per thousand. Damage 200 against Alldefense 150 gives 200 * 850 *
        // 0.001 = 170, and Alldefense 1000 gives 0.
        damageT = (int)(damage * (1000 - Alldefense) * 0.001f);
        hp -= damageT;
        if (HA != null) HA.PetXuetiao(hp, maxHealth, level);
        if (Selid == SelectID)
        {
            if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.hptiao());
            // Fury gained is 10% of the damage taken after truncation, so 170 gives 17.
            SendMessage("AddFury", (int)(damageT * 0.1f));
        }
        UpNumber(damageT);
        // Only non-owner copies tell the attacker how much damage landed.
        if (!isLocal && (bool)targetp) targetp.SendMessage("adds", damageT, SendMessageOptions.DontRequireReceiver);
        // Death sequence: hp is clamped to 0, a death effect plays, and control is blocked with a
        // buffered RPC. The attacker is told of the kill, then the death animation and sounds
        // play, and Respawn follows if nothing has revived the pet.
        if (hp <= 0)
        {
            hp = 0;
            // Clears the static pet selection.
            SpawnPrefab2.PetSelect = 0;
            networkView.RPC("setHP", RPCMode.All, hp);
            if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
            if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(17, transform));
            dead = true;
            networkView.RPC("CantControl", RPCMode.AllBuffered);
            if (SelectID == Selid && VS != null)
            {
            }
            if (networkView.isMine && Selid == SelectID) Loadlevel.canload = true;
            if (!isLocal && (bool)targetp) targetp.SendMessage("kills", SendMessageOptions.DontRequireReceiver);
            networkView.RPC("HitAnimation", RPCMode.All, 2);
            if ((bool)deathSound) networkView.RPC("HitAudio", RPCMode.All, 3);
            // 1.5 s after death the landing sound plays. 3 s later Respawn is broadcast, but only
            // if fuhuo has not cleared dead in the meantime.
            yield return new WaitForSeconds(1.5f);
            if ((bool)deathland) networkView.RPC("HitAudio", RPCMode.All, 4);
            yield return new WaitForSeconds(3);
            if (dead) networkView.RPC("Respawn", RPCMode.All);
            yield break;
        }
        // On survival, control returns after stime seconds unless ThirdPersonController.yun is
        // set.
        networkView.RPC("setHP", RPCMode.All, hp);
        yield return new WaitForSeconds(stime);
        if (networkView.isMine && Selid == SelectID && !ThirdPersonController.yun) ThirdPersonController.isControllable = true;
    }

    [RPC]
    public virtual void CantControl()
    {
        if (networkView.isMine && Selid == SelectID)
        {
            moveshow.show = false;
            moveshow.nshow = true;
            alljoy.v = 0;
            alljoy.h = 0;
            alljoy.jumpButton = false;
            alljoy.attackButton = false;
            alljoy.skill1Button = false;
            alljoy.skill2Button = false;
            alljoy.skill3Button = false;
            if (js != null)
            {
                js.can = true;
                js.ResetJoystick();
            }
        }
    }

    /// <summary>
    /// Floating damage text uses style 0 on the owner and 1 on other peers, so 170 shows as "-170".
    /// </summary>
    public virtual void UpNumber(int Num)
    {
        if (networkView.isMine)
            FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(0, transform, "-" + Num.ToString()));
        else
            FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(1, transform, "-" + Num.ToString()));
    }

    /// <summary>
    /// setyun, jitui and jifei broadcast a stun, a push-back and a launch to all peers. Each
    /// handler changes movement state only on the owner.
    /// </summary>
    public virtual void setyun()
    {
        networkView.RPC("yun", RPCMode.All);
    }

    public virtual void jitui()
    {
        networkView.RPC("tuihou", RPCMode.All);
    }

    public virtual void jifei(bool dd)
    {
        networkView.RPC("houfei", RPCMode.All, dd);
    }

    [RPC]
    public virtual void tuihou()
    {
        if (networkView.isMine) tuifan.houtui = 2;
    }

    [RPC]
    public virtual void houfei(bool dd)
    {
        if (!networkView.isMine) return;
        if (dd)
        {
            if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
            if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(14, transform));
            tuifan.bb = true;
            tuifan.cc = true;
            tuifan.ups = 15;
        }
        else
        {
            tuifan.bb = true;
            tuifan.ups = 12;
        }
    }

    [RPC]
    public virtual void yun()
    {
        if (networkView.isMine) SendMessage("setyunself");
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(13, transform));
    }

    [RPC]
    public virtual void Blood()
    {
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null)
        {
            gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(12, transform));
            if (UnityEngine.Random.Range(0, 100) > 30) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(7, transform));
            if (UnityEngine.Random.Range(0, 100) > 80) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(17, transform));
        }
    }

    [RPC]
    public virtual void HitAudio(int hitsound)
    {
        if (hitsound == 1)
        {
            struckSound = struckSounds[UnityEngine.Random.Range(0, struckSounds.Length)];
            audio.PlayOneShot(struckSound, UnityEngine.Random.Range(0.4f, 1.2f));
        }
        if (hitsound == 2) audio.PlayOneShot(dundangSound, UnityEngine.Random.Range(0.2f, 0.5f));
        if (hitsound == 3) audio.PlayOneShot(deathSound);
        if (hitsound == 4) audio.PlayOneShot(deathland);
    }

    [RPC]
    public virtual void HitAnimation(int ani)
    {
        if (ani == 1)
        {
            animation.Blend("underfire", UnityEngine.Random.Range(0, hitw), 0.1f);
            if (Alldefense < 900)
                SendMessage("CallAnimation2", "underfire", SendMessageOptions.DontRequireReceiver);
            else
                SendMessage("CallAnimation2", "dundang", SendMessageOptions.DontRequireReceiver);
        }
        if (ani == 2)
        {
            animation["die"].layer = 15;
            animation.Stop();
            animation.Play("die");
            SendMessage("CallAnimation2", "die", SendMessageOptions.DontRequireReceiver);
        }
    }

    [RPC]
    public virtual void setHP(int newHP)
    {
        hp = newHP;
        if (networkView.isMine && HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.hptiao());
    }

    [RPC]
    public virtual void setNU(int newNU)
    {
        nuqi = newNU;
    }

    [RPC]
    public virtual void setID(int newID)
    {
        playerID = newID;
    }

    [RPC]
    public virtual void setLV(int newLV)
    {
        level = newLV;
    }

    [RPC]
    public virtual void setMXHP(int newMXHP)
    {
        maxHealth = newMXHP;
    }

    [RPC]
    public virtual void setDa(int newDa)
    {
        Alldamage = newDa;
    }

    [RPC]
    public virtual void setDe(int newDe)
    {
        Alldefense = newDe;
    }

    /// <summary>
    /// Changes defense on this peer only, without an RPC.
    /// </summary>
    public virtual void Updefence(int i)
    {
        Alldefense = i;
    }

    [RPC]
    public virtual IEnumerator Respawn()
    {
        if (networkView.isMine && Selid == SelectID && VS == null)
        {
            if (DB == null) DB = (DieBack)UnityEngine.Object.FindObjectOfType(typeof(DieBack));
            if (DB != null) DB.back();
        }
        yield return new WaitForSeconds(2);
        if (networkView.isMine && Selid != SelectID)
        {
            transform.position = new Vector3(10000, 10000, 0);
            SpawnPrefab2.cooperdie = true;
        }
    }

    public virtual void Getfuhuo()
    {
        networkView.RPC("fuhuo", RPCMode.All);
    }

    [RPC]
    public virtual IEnumerator fuhuo()
    {
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(48, transform));
        yield return new WaitForSeconds(2);
        if (networkView.isMine && Selid == SelectID)
        {
            moveshow.show = true;
            moveshow.nshow = false;
            transform.tag = "Player";
            if (HA != null && Selid == SelectID) HA.huiman = true;
        }
        hp = maxHealth;
        nuqi = 0;
        animation.Stop();
        animation["die"].layer = 0;
        animation["down"].layer = 0;
        animation["standup"].layer = 0;
        if (networkView.isMine && Selid == SelectID)
        {
            ThirdPersonController.isControllable = true;
            ThirdPersonController.yun = false;
            Loadlevel.canload = false;
            if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.huixue());
            if (HA != null && Selid == SelectID)
            {
                HA.StartCoroutine_Auto(HA.hptiao());
                HA.StartCoroutine_Auto(HA.nutiao());
            }
        }
        dead = false;
        if (js != null) js.can = false;
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(49, transform));
        // Every peer's copy runs this loop. Each enemy closer than 10 units is launched and sent
        // damage of level * 100 (400 at level 4), tagged with this playerID, and a stun of 4 +
        // pstime.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        int i = 0;
        for (int length = enemies.Length; i < length; i++)
            if (!(Vector3.Distance(enemies[i].transform.position, transform.position) >= 10))
            {
                enemies[i].SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
                int[] settingsArray = new[]
                {
                    playerID,
                    level * 100,
                    4 + pstime
                };
                enemies[i].SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
            }
    }

    /// <summary>
    /// Starts Respawn on this peer only.
    /// </summary>
    public virtual void FalloutDeath()
    {
        StartCoroutine_Auto(Respawn());
    }

    /// <summary>
    /// Heals by powerUp, clamps to maxHealth, updates the pet bar and broadcasts the new hp.
    /// </summary>
    public virtual void AddHealth(int powerUp)
    {
        hp = hp + powerUp;
        if (hp > maxHealth) hp = maxHealth;
        if (HA != null) HA.PetXuetiao(hp, maxHealth, level);
        if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.hptiao());
        networkView.RPC("setHP", RPCMode.All, hp);
    }

    /// <summary>
    /// Adds fury, clamps it to maxfury and broadcasts the result with setNU.
    /// </summary>
    public virtual void AddFury(int powerUp)
    {
        nuqi = nuqi + powerUp;
        if (nuqi > maxfury) nuqi = maxfury;
        if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.nutiao());
        networkView.RPC("setNU", RPCMode.All, nuqi);
    }

    /// <summary>
    /// Applies on the owner only and saves immediately. A negative amount prints with its own minus
    /// sign, such as "-50Gold", while a positive one gets "+".
    /// </summary>
    public virtual void AddMoney(int i)
    {
        if (networkView.isMine)
        {
            money += i;
            PlayerPrefs.SetInt("ChaMoney", money);
            if (i < 0) FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(3, transform, i.ToString() + "Gold"));
            else FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(3, transform, "+" + i.ToString() + "Gold"));
        }
    }

    public virtual void AddBloodStone(int i)
    {
        if (networkView.isMine)
        {
            bloodstone += i;
            PlayerPrefs.SetInt("ChaBStone", bloodstone);
            if (i < 0) FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(5, transform, i.ToString() + "Blood Stone"));
            else FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(5, transform, "+" + i.ToString() + "Blood Stone"));
        }
    }

    /// <summary>
    /// Soul is saved under a per-character key, for example "2ChaSoul", and the HUD refreshes for
    /// the selected character.
    /// </summary>
    public virtual void AddSoul(int i)
    {
        if (networkView.isMine)
        {
            Soul += i;
            PlayerPrefs.SetInt(SelectID + "ChaSoul", Soul);
            if (HA != null && Selid == SelectID) HA.ADsoul();
        }
    }

    /// <summary>
    /// Uses SendMessage without DontRequireReceiver, so Unity reports an error if no component
    /// handles "adds".
    /// </summary>
    public virtual void AddExp(int i)
    {
        if (networkView.isMine && Selid == SelectID)
        {
            SendMessage("adds", i);
            FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(4, transform, "+" + i.ToString() + "XP"));
        }
    }

    /// <summary>
    /// The cap is checked before adding, so Rank 9 plus 3 reaches 12. Ranknum counts each accepted
    /// call.
    /// </summary>
    public virtual void AddRank(int i)
    {
        if (networkView.isMine && Rank < 10)
        {
            Rank += i;
            Ranknum++;
            string prefKey = SelectID + "ChaRank";
            PlayerPrefs.SetInt(prefKey, Rank);
            prefKey = SelectID + "ChaRanknum";
            PlayerPrefs.SetInt(prefKey, Ranknum);
        }
    }

    public virtual void slow()
    {
        networkView.RPC("Cold", RPCMode.All);
    }

    [RPC]
    public virtual IEnumerator Cold()
    {
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(24, transform));
        if (!networkView.isMine || Selid != SelectID) yield break;
        ThirdPersonController playerController = (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
        playerController.bing = true;
        yield return new WaitForSeconds(3);
        playerController.bing = false;
    }

    /// <summary>
    /// info holds bonus damage, bonus defense, Rhpt, pstime, bonus fury, bonus health and regen. At
    /// level 4 with info[5] = 300, maxHealth is 208 + 200 + 300 = 708. These RPCs are not buffered.
    /// </summary>
    public virtual void updateStatus(int[] info)
    {
        Alldamage = Basedamage + info[0];
        networkView.RPC("setDa", RPCMode.All, Alldamage);
        Alldefense = defense + info[1];
        networkView.RPC("setDe", RPCMode.All, Alldefense);
        Rhpt = info[2];
        pstime = info[3];
        maxfury = 100 + info[4];
        if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.nutiao());
        maxHealth = level * 52 + 200 + info[5];
        networkView.RPC("setMXHP", RPCMode.All, maxHealth);
        Staminaps = info[6];
    }

    /// <summary>
    /// Adds 1 level, 2 base damage, 1 saved skill point and 52 max health, then heals fully. It
    /// then runs the selected owner's UI hint and broadcasts the level-up effect.
    /// </summary>
    public virtual void Upgrade()
    {
        level++;
        string prefKey = SelectID + "Chalv";
        PlayerPrefs.SetInt(prefKey, level);
        Basedamage += 2;
        prefKey = SelectID + "Chada";
        PlayerPrefs.SetInt(prefKey, Basedamage);
        prefKey = SelectID + "ChaSP";
        skillPoints = PlayerPrefs.GetInt(prefKey);
        skillPoints++;
        PlayerPrefs.SetInt(prefKey, skillPoints);
        maxHealth += 52;
        hp = maxHealth;
        if (HA != null && Selid == SelectID) HA.StartCoroutine_Auto(HA.huixue());
        if (networkView.isMine && Selid == SelectID)
        {
            if (UICL == null) UICL = (UIControlLoader)UnityEngine.Object.FindObjectOfType(typeof(UIControlLoader));
            if (UICL != null) UICL.diantishi();
        }
        networkView.RPC("shengji", RPCMode.All);
    }

    [RPC]
    public virtual void shengji()
    {
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null) gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(25, transform));
        FontPool.StartCoroutine_Auto(FontPool.SpawnEffect(3, transform, "Level upgrade!"));
    }

    /// <summary>
    /// Plays effects 45 and 46 on this peer only.
    /// </summary>
    public virtual void Transfer()
    {
        if (gamePool == null) gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        if (gamePool != null)
        {
            gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(45, transform));
            gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(46, transform));
        }
    }

    public virtual void Main()
    {
    }
}

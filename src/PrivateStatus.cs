/*
 * Holds one networked character's combat and progress values (hp, fury, damage, defense, level,
 * currency, rank) and keeps them in step across peers through NetworkView RPCs. Awake and Start
 * load the values from PlayerPrefs keys prefixed with SelectID. They also hand this component to
 * scene objects found with FindObjectOfType, then broadcast level, damage, defense and health as
 * buffered RPCs so that peers who join later receive them. ApplyDamage takes an int array of
 * attacker id, raw damage and stun ticks, reduces hp by defense, and plays hit or death feedback
 * on every peer. On death it calls Respawn after a delay, and fuhuo revives the character and
 * strikes nearby enemies. Much of the logic runs only when the NetworkView is owned here and
 * SelectID equals the stored "SelectP" value.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class PrivateStatus : MonoBehaviour
{
    public int playerID;
    /// <summary>
    /// Prefixes every per-character PlayerPrefs key, and is compared with Selid to tell whether
    /// this object is the currently selected character.
    /// </summary>
    public int SelectID = 0;

	/// <summary>
	/// Update clears this flag once Time.time reaches battletime plus 5 seconds.
	/// </summary>
	public bool battlemod;
	 public int battletime;
	 public int hp = 500;
     /// <summary>
     /// Effective damage: Basedamage plus the equipment bonus from updateStatus, mirrored to peers
     /// through setDa.
     /// </summary>
     public int Alldamage=0;
     /// <summary>
     /// Effective defense. At 900 or more with the attacker in front, a hit counts as blocked. Any
     /// hit is scaled by (1000 - Alldefense) / 1000.
     /// </summary>
     public int Alldefense=0;
	 /// <summary>
	 /// Fury. AddFury caps it at maxfury, and fuhuo resets it to 0.
	 /// </summary>
	 public int nuqi=0;
	 public int maxfury=100;
	 /// <summary>
	 /// Rhpt, pstime and Staminaps are filled by updateStatus from info[2], info[3] and info[6].
	 /// Staminaps is the hp regained on each 5-second tick in Update, and pstime lengthens the stun
	 /// of the revive strike in fuhuo.
	 /// </summary>
	 public int Rhpt=0;
	 public int pstime=0;
	 public int Staminaps;
	public int bloodstone;
	public int money;
	public int Soul = 0;
	public int level=1;
     public int Rank;
     public int Ranknum;
	 public VSrank VS;
	 /// <summary>
	 /// Start recomputes this as level*52+200, and updateStatus adds a bonus on top.
	 /// </summary>
	 public int maxHealth = 500;
	 public int Basedamage = 10;
     public int defense = 10;
	 public bool dead = false;
	 
	
	/// <summary>
	/// Upper bound of the random blend weight used for the "hit" animation in HitAnimation.
	/// </summary>
	public float hitw = 0.5f;
	 /// <summary>
	 /// HitAudio(1) indexes this array at random, so it needs at least one clip whenever a
	 /// non-blocked hit can occur.
	 /// </summary>
	 public  AudioClip[] struckSounds;
	 public  AudioClip dundangSound;
	public AudioClip deathSound;
	public AudioClip deathland;
	private AudioClip struckSound;
	private EffectGamepool gamePool;

	public Transform s;

	private Vector3 respawnPosition;
	private hitsss hitsn;

    /// <summary>
    /// playerID of the most recent attacker, taken from info[0] in ApplyDamage.
    /// </summary>
    public int pnumber;
	private HeroAvatar HA;

	public GameObject[] targets;
	/// <summary>
	/// Set by ApplyDamage when an Enemy-tagged object's playerID matches the attacker. If no object
	/// matches, it keeps the previous attacker.
	/// </summary>
	public Transform targetp;//攻击对象
	// Store position of target object
    public Vector3 relativePosition = new Vector3(0,0,0);

    /// <summary>
    /// True only when Start found the NetworkView owned here.
    /// </summary>
    private bool isLocal = false;
	private tuifan1 tuifan;
    private PrivateStatus PS;
	public SkillsStats SkillS;
	 private EffectFontpool FontPool;
	 private Furnace Furn;
     /// <summary>
     /// Copy of the "SelectP" preference. It is compared with SelectID throughout so that HUD and
     /// input changes apply only to the selected character.
     /// </summary>
     private int Selid;
     private UIControlLoader UICL;
	 private EffectXuetiaopool xuetiaoPool;
	private FollowerAI FollAI;
	 private  float shengao;

     public  int usekiller;
     /// <summary>
     /// Passive defense bonus, read in Awake and added to defense in Start.
     /// </summary>
     private int stp;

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
    public bool isPet = false;

    /// <summary>
    /// Time.time of the last regeneration tick in Update.
    /// </summary>
    private float lastadd;
    public bool istongbu;
    private EnemyDamage targetDamage;
    private PrivateStatus targetStatus;
    private int damage;
    private float stime;
    private int damageT;
    private int msp;


	 /// <summary>
	 /// Runs before Start, so the inventory and the HeroAvatar, SkillsStats and SelectInventory
	 /// links exist before Start loads stats and broadcasts them.
	 /// </summary>
	 public void Awake(){
         FollAI = (FollowerAI)GetComponent(typeof(FollowerAI));
         Selid = PlayerPrefs.GetInt("SelectP");
         // Builds a key such as "2beidong0" for SelectID 2. A missing key yields 0, so there is no
         // passive defense bonus.
         string stps=(SelectID+"beidong"+0);
         stp = PlayerPrefs.GetInt(stps,0);
         PS = this;
    if(GetComponent<NetworkView>().isMine){
 		string rank = SelectID+"ChaRank";
        Rank = PlayerPrefs.GetInt(rank,0);
		string ranknum = SelectID+"ChaRanknum";
        Ranknum = PlayerPrefs.GetInt(ranknum,0);


        HA = (HeroAvatar)FindObjectOfType(typeof(HeroAvatar));
        // HeroAvatar is linked only for the selected character that has no FollowerAI, so
        // followers never drive the main HUD.
        if (HA != null&&Selid==SelectID&&FollAI==null) { HA.ps = this; if (SelectID == Selid)HA.GetStar(this); }
       


		shengao=((CharacterController)GetComponent(typeof(CharacterController))).height*transform.localScale.y;

            SkillS = (SkillsStats)FindObjectOfType(typeof(SkillsStats));
            if (SkillS != null && Selid == SelectID) SkillS.PS = this;
		
		mm=(SelectInventory)FindObjectOfType(typeof(SelectInventory));

        
            // Loads the inventory for this character before its equipped array is copied into the
            // weapon components below.
            mm.AwakeInv(SelectID);
         
			
            SelectInventory.selectpeople = SelectID;

            // Level index 3 is the only scene where the SelectWeapon component shares the
            // inventory's equipped array.
            if (Application.loadedLevel == 3 && oo != null) oo.equipped = mm.equipped;
		
		
             oo1=(WeaponSelect)GetComponent(typeof(WeaponSelect));

             if(oo1!=null) oo1.equipped=mm.equipped;
		
		
	
	
}
	}
         

	/// <summary>
	/// Coroutine with an ordered startup. It finds scene objects, loads and broadcasts stats for an
	/// owned view, and after 0.2 s fills hp. After another 0.5 s it starts HUD routines, then one
	/// frame later calls tongbu to rebroadcast everything.
	/// </summary>
	public IEnumerator Start () {

        Selid = PlayerPrefs.GetInt("SelectP");
        VS=(VSrank)FindObjectOfType(typeof(VSrank));
		
        FollAI = (FollowerAI)GetComponent(typeof(FollowerAI));
        // Only followers use the pool found here.
        if (FollAI != null) xuetiaoPool = (EffectXuetiaopool)FindObjectOfType(typeof(EffectXuetiaopool));
        FontPool = FindObjectOfType(typeof(EffectFontpool)) as EffectFontpool;

        if (GetComponent<NetworkView>().isMine)
        {
			string soul = SelectID+"ChaSoul";
			Soul =  PlayerPrefs.GetInt(soul,0);
            // In level index 5, a non-follower character registers with the Furnace and asks it to
            // synchronise.
            if (Application.loadedLevel == 5)
            {
                Furn = (Furnace)FindObjectOfType(typeof(Furnace));

                if (FollAI == null)
                {
                    Furn.PS = this;
                    Furn.tongbu();
                }
            }

            // UI, shop, task and death-screen objects are bound only to the selected character, so
            // the other owned characters never overwrite their PS link.
            if (SelectID == Selid)
            {
                js = (Joystick)FindObjectOfType(typeof(Joystick));

                UICL = (UIControlLoader)FindObjectOfType(typeof(UIControlLoader));
                SS = (SellInventory)FindObjectOfType(typeof(SellInventory));
                BS = (BuyStore)FindObjectOfType(typeof(BuyStore));
                MT = (MainTask)FindObjectOfType(typeof(MainTask));

                if (BS != null) BS.PS = this;
                if (SS != null) SS.PS = this;
                if (mm != null) mm.PS = this;
                if (MT != null) MT.PS = this;

                UICL.PS = this;
                // DB may already be assigned in the Inspector. The scene lookup runs only when it
                // is empty.
                if (DB == null)
                {
                    DB = (DieBack)FindObjectOfType(typeof(DieBack));
                    if (DB != null)
                    {
                        DB.Player = gameObject;
                        DB.PS = this;
                    }
                }



                Ts = (Taskwork)FindObjectOfType(typeof(Taskwork));

                if (Ts != null) Ts.ps = this;
       
            }
            
			
            isLocal = true;
			
			hitsn = (hitsss)FindObjectOfType(typeof(hitsss));
			
			string lvs=SelectID+"Chalv";
			level =  PlayerPrefs.GetInt(lvs,1);
			// AllBuffered keeps the call in the network buffer, so clients that connect later also
			// receive this level.
			GetComponent<NetworkView>().RPC("setLV", RPCMode.AllBuffered, level);
			
			// Level 3 gives 3*52+200 = 356. Upgrade adds 52 per level to stay consistent with this
			// formula.
			maxHealth = level*52+200;

            string de = SelectID + "Chada";
            // Missing keys default to 10 for damage and 10 for defense. Alldamage starts equal to
            // the base until updateStatus adds equipment.
            Basedamage = PlayerPrefs.GetInt(de, 10);
            Alldamage = Basedamage;

            GetComponent<NetworkView>().RPC("setDa", RPCMode.AllBuffered, Alldamage);
			
            string df = SelectID + "Chade";
            defense = PlayerPrefs.GetInt(df, 10) + stp;
            Alldefense = defense;

            GetComponent<NetworkView>().RPC("setDe", RPCMode.AllBuffered, Alldefense);
			

			// Money and blood stone keys carry no SelectID prefix, so every character shares the
			// same balances.
			string ms="ChaMoney";
			money =  PlayerPrefs.GetInt(ms,0);
			
			string bstone="ChaBStone";
			bloodstone =  PlayerPrefs.GetInt(bstone,0);
			
			
			string rank = SelectID+"ChaRank";
            Rank=PlayerPrefs.GetInt(rank,0);
			string ranknum = SelectID+"ChaRanknum";
            Ranknum = PlayerPrefs.GetInt(ranknum,0);

           
			
			
			
			

            if (HA != null && Selid == SelectID) HA.ADsoul();
           
		}
		
		else
			isLocal = false;
		
		
		
// Alldefense falls back to the unmodified defense. tuifan is fetched only for an owned view, which
// is the only case where tuihou and houfei touch it.
if(GetComponent<NetworkView>().isMine){
		Alldefense = defense;
		tuifan= (tuifan1)GetComponent(typeof(tuifan1));
}
		
		
		if(!targetp)
			targets = GameObject.FindGameObjectsWithTag("Enemy");
		
		// hp is filled only after this delay, so maxHealth already holds the value loaded above.
		yield return new WaitForSeconds(0.2f);
		
		
		if(GetComponent<NetworkView>().isMine)
			hp = maxHealth;
		
		yield return new WaitForSeconds(0.5f);

        // Pets report their bar and portrait to HeroAvatar instead of the main health bar.
        if (HA != null && isPet)
        {
            HA.PetXuetiao(hp, maxHealth, level);
            HA.PetTX(PetID);
        }

		if (HA != null && Selid == SelectID)
        { HA.StartCoroutine(HA.huixue()); HA.StartCoroutine(HA.hptiao()); }
		
		if (gamePool == null)
			gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		
		if (gamePool != null) gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;

        if (GetComponent<NetworkView>().isMine)
        {

            // The Ranknum > 0 guard avoids dividing by zero. Integer division truncates: Rank 25
            // over Ranknum 10 gives 2, times 10 is 20, and the value is only printed.
            if (SelectID == Selid && Ranknum > 0)
            {
                int dengji = Rank / Ranknum * 10;
                print(dengji);


            }
            // Waits one frame before tongbu rebroadcasts the values and refills hp.
            yield return null;
			
			tongbu();
		}
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Rebroadcasts level, max health, defense and playerID as buffered RPCs, then sets hp to
	/// maxHealth and broadcasts it. Any earlier damage is therefore undone.
	/// </summary>
	public void  tongbu (){
		GetComponent<NetworkView>().RPC("setLV", RPCMode.AllBuffered, level);
		GetComponent<NetworkView>().RPC("setMXHP", RPCMode.AllBuffered, maxHealth);
		GetComponent<NetworkView>().RPC("setDe", RPCMode.AllBuffered, Alldefense);
		
		GetComponent<NetworkView>().RPC("setID", RPCMode.AllBuffered, playerID);
		
		
		hp = maxHealth;
		GetComponent<NetworkView>().RPC("setHP", RPCMode.AllBuffered, hp);
	}
	
	

	public void  Update (){

			// battletime is an int, so the 5-second window is measured from a whole second.
			if(battlemod&&Time.time>=battletime+5)
			battlemod = false;		 
     
		
		
		// Regeneration runs once every 5 seconds, measured from lastadd.
		if(Time.time >= (lastadd+5))
		{
			lastadd=Time.time;
			// Staminaps is added only if it cannot overshoot. With maxHealth 500 and Staminaps 20,
			// hp 480 becomes 500, but hp 485 gets nothing. The change stays local and is not
			// broadcast.
			if(hp <= (maxHealth - Staminaps))
			{ if( HA != null && Selid == SelectID ) HA.StartCoroutine(HA.hptiao()); hp += Staminaps; }
			
			
			// Clamps hp when it already exceeds maxHealth, for example after updateStatus lowered
			// the maximum.
			if(hp > maxHealth)
			{hp = maxHealth; if( HA != null &&Selid == SelectID) HA.StartCoroutine(HA.hptiao()); }
			
		}
		
	}
	
	
	 /// <summary>
	 /// Expects info[0] to hold the attacker's playerID, info[1] the raw damage and info[2] a stun
	 /// length in 0.05 s ticks. For example, 10 ticks gives 0.5 s before control returns.
	 /// </summary>
	 public IEnumerator ApplyDamage (int[] info) {
        pnumber = info[0];
		 
		damage = info[1];
		int time = info[2];
		
		stime= time*0.05f;
			

        // Matches the attacker by playerID, trying EnemyDamage first and PrivateStatus second.
        // When several objects match, the last one wins.
        targets=GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject tar in targets){
             targetDamage = tar.GetComponent(typeof(EnemyDamage)) as EnemyDamage;
			if(targetDamage&&pnumber==targetDamage.playerID)
			targetp=tar.transform;
            else
            { targetStatus = tar.GetComponent(typeof(PrivateStatus)) as PrivateStatus; if (targetStatus && pnumber == targetStatus.playerID) targetp = tar.transform; }
			}
			
        // Calculate and store the relative position between the attacker and our player
        if (targetp)
            relativePosition = transform.InverseTransformPoint(targetp.transform.position);
		
		
		
		
        // If we are not already dead, find out what killed us and handle related functions 
        if (!dead )
        {

            // The shared combo counter is updated only for characters that are not local. The
            // first hit of a combo records this transform.
            if (hitsn != null&&!isLocal)
            { hitsn.hitt = Time.time; hitsn.hitn += 1; hitsn.beng = true;hitsn.cx=0;hitsn.cy=0; if (hitsn.hitn == 1)hitsn.obj = transform; }
			
                // The block sound needs z strictly above 0, while the blood branch below is
                // skipped at z >= 0. An attacker exactly at z = 0 therefore produces neither
                // sound.
                if (Alldefense >= 900 && relativePosition.z > 0)//防御力大于900且人物在前
             GetComponent<NetworkView>().RPC("HitAudio", RPCMode.All, 2);
				

                if (!GetComponent<Animation>().IsPlaying("changzhuan"))
                GetComponent<NetworkView>().RPC("HitAnimation", RPCMode.All, 1);
			
				
			
			if(!(Alldefense >= 900&&relativePosition.z>=0))
			{
				GetComponent<NetworkView>().RPC("Blood", RPCMode.All);
				
				GetComponent<NetworkView>().RPC("HitAudio", RPCMode.All, 1);



                // Input is locked only for the owned selected character. The survive branch
                // unlocks it after stime unless the controller is stunned.
                if (GetComponent<NetworkView>().isMine&&Selid==SelectID)
					ThirdPersonController.isControllable=false;
			}
            // Damage 200 with Alldefense 300 gives 200*700*0.001 = 140, and the cast truncates any
            // fraction. At defense 900 the same hit deals 20.
            damageT = (int)(damage * (1000 - Alldefense) * 0.001f);
			hp = hp - (damageT);

            if (HA != null&&isPet) HA.PetXuetiao(hp, maxHealth,level);
            if (Selid == SelectID)
            {
                if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.hptiao());
                // Taking damage builds fury at a tenth of the damage, so 140 damage adds 14 fury,
                // clamped by AddFury.
                SendMessage("AddFury", (int)(damageT * 0.1f));
            }
			
		UpNumber(damageT);
			// The attacker is told how much damage it dealt, and only when this character is not
			// local.
			if(!isLocal&&targetp)
                targetp.SendMessage("adds", damageT, SendMessageOptions.DontRequireReceiver);	 
            // Death sequence: clamp and broadcast hp, spawn an effect and mark the character dead.
            // Then lock input on all peers, report rank, and tell the attacker about the kill.
            // Play the death animation and sounds, and finally request Respawn.
            if (hp <= 0)
            {
				hp=0;
		
				GetComponent<NetworkView>().RPC("setHP", RPCMode.All, hp);
				
				if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
				if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(17, transform));
                // Our player is dead
                this.dead = true;
				
				// Buffered, so peers who join later also apply the lock.
				GetComponent<NetworkView>().RPC("CantControl", RPCMode.AllBuffered);
				
				if(SelectID==Selid&&VS!=null)
                    VS.Getrank(this);
                if (GetComponent<NetworkView>().isMine&&Selid==SelectID)
                    Loadlevel.canload = true;

				if(!isLocal&&targetp)
                    targetp.SendMessage("kills", SendMessageOptions.DontRequireReceiver);
               
                 GetComponent<NetworkView>().RPC("HitAnimation", RPCMode.All, 2);
				if(deathSound)
				
                    GetComponent<NetworkView>().RPC("HitAudio", RPCMode.All, 3);
				
				yield return new WaitForSeconds (1.5f);

                if (deathland)
                    GetComponent<NetworkView>().RPC("HitAudio", RPCMode.All, 4);

				yield return new WaitForSeconds (3);
				
                // dead is checked again after the 4.5 s of waiting because fuhuo may have revived
                // the character in the meantime. In that case Respawn is skipped.
                if (dead) {
                    GetComponent<NetworkView>().RPC("Respawn", RPCMode.All);
                }
            }
			else
			{
				GetComponent<NetworkView>().RPC("setHP", RPCMode.All, hp);
				
                yield return new WaitForSeconds (stime);
                if (GetComponent<NetworkView>().isMine && Selid == SelectID && !ThirdPersonController.yun)
                ThirdPersonController.isControllable = true;
			}
        }
    }
	
	
	[RPC]
    public void  CantControl (){
		 if(GetComponent<NetworkView>().isMine&&Selid==SelectID){
		
		
		
		moveshow.show = false;
		moveshow.nshow = true;
		alljoy.v=0;
		alljoy.h=0;
		
		alljoy.jumpButton=false;
		alljoy.attackButton=false;
		alljoy.skill1Button = false;
		alljoy.skill2Button = false;
		alljoy.skill3Button = false;

            if (js != null){ js.can = true; js.ResetJoystick(); }
          
		 }
		 
	}
	
	/// <summary>
	/// Shows the damage as text such as "-140", using style 0 on the owning peer and style 1
	/// elsewhere.
	/// </summary>
	public void  UpNumber ( int Num  ){
		 
		 
		if(GetComponent<NetworkView>().isMine)
        FontPool.StartCoroutine(FontPool.SpawnEffect(0, transform, "-" + Num.ToString()));
		else
        FontPool.StartCoroutine(FontPool.SpawnEffect(1, transform, "-" + Num.ToString()));
		

	}
	/// <summary>
	/// setyun, jitui and jifei broadcast to every peer. Each RPC spawns visuals everywhere but
	/// changes movement only on the owner.
	/// </summary>
	public void  setyun (){

        GetComponent<NetworkView>().RPC("yun", RPCMode.All);
	}
	
	public void  jitui ()
    {
        GetComponent<NetworkView>().RPC("tuihou", RPCMode.All);
		
	}
	
	public void  jifei ( bool dd  ){
        
		GetComponent<NetworkView>().RPC("houfei", RPCMode.All,dd);
		
	}
	/// <summary>
	/// Sets the knock-back value on the owner's tuifan1, which Start fetched only for owned views.
	/// </summary>
	[RPC]
     public void  tuihou (){
		
        if(GetComponent<NetworkView>().isMine)
        tuifan.houtui = 2;
		
		
	}
	/// <summary>
	/// dd true gives the stronger launch (ups 15 with cc set, plus an effect). dd false only sets
	/// bb with ups 12.
	/// </summary>
	[RPC]
      public void  houfei ( bool dd  ){
      
        if (GetComponent<NetworkView>().isMine)
        {
            if (dd)
            {
                if (gamePool == null)
                    gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
                if (gamePool != null)
                    gamePool.StartCoroutine(gamePool.SpawnEffect(14, transform));

                tuifan.bb = true; tuifan.cc = true; tuifan.ups = 15;
            }
            else
            { tuifan.bb = true; tuifan.ups = 12; }


        }
        
	}
	
	/// <summary>
	/// Without braces, the isMine check covers only the SendMessage line. The effect below
	/// therefore spawns on every peer.
	/// </summary>
	[RPC]
    public void  yun (){
        if (GetComponent<NetworkView>().isMine)

            SendMessage("setyunself");
			
				if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
				if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(13, transform));
		
		
	}
	
	/// <summary>
	/// Effect 12 always spawns. Random.Range(0, 100) returns 0 to 99, so effect 7 appears on values
	/// 31 to 99 (69%) and effect 17 on 81 to 99 (19%).
	/// </summary>
	[RPC]
    public void  Blood (){
		
		
			if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
			if(gamePool!=null){
            gamePool.StartCoroutine(gamePool.SpawnEffect(12, transform));
		
               
            if (UnityEngine.Random.Range(0, 100) > 30)
                gamePool.StartCoroutine(gamePool.SpawnEffect(7, transform));
			
            if (UnityEngine.Random.Range(0, 100) > 80)
                gamePool.StartCoroutine(gamePool.SpawnEffect(17, transform));
			}
	}

    [RPC]
	public void  HitAudio ( int hitsound ){
if(hitsound==1)
        {
            struckSound = struckSounds[UnityEngine.Random.Range(0, struckSounds.Length)]; GetComponent<AudioSource>().PlayOneShot(struckSound, UnityEngine.Random.Range(0.4f, 1.2f));
		
		}
if(hitsound==2)
{
			GetComponent<AudioSource>().PlayOneShot(dundangSound, UnityEngine.Random.Range(0.2f, 0.5f));
		}
if(hitsound==3)
			
			GetComponent<AudioSource>().PlayOneShot(deathSound);
			
			if(hitsound==4)
			
			GetComponent<AudioSource>().PlayOneShot(deathland);
	

	}

    [RPC]
	public void  HitAnimation ( int ani  ){
		
if(ani==1){
			GetComponent<Animation>().Blend("hit", UnityEngine.Random.Range(0f, hitw), 0.1f);

            if (Alldefense < 900)
                SendMessage("CallAnimation2", "hit", SendMessageOptions.DontRequireReceiver);
            else
                SendMessage("CallAnimation2", "dundang", SendMessageOptions.DontRequireReceiver);
		

            }
if(ani==2){
		// Set the death animation to the highest layer to ensure it plays.
			// (the death animation is never truly blended with other animations, it just overrides all)
			GetComponent<Animation>()["die"].layer = 15;
			
			// Stop all animations and play the death animation
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().Play("die");
            SendMessage("CallAnimation2", "die", SendMessageOptions.DontRequireReceiver);
				

        }
		
    }

    /// <summary>
    /// Only setHP refreshes the health bar, and only on the owned selected character. The other
    /// setters change the field alone.
    /// </summary>
    [RPC]
    public void setHP(int newHP)
    {
        hp = newHP;
        if (GetComponent<NetworkView>().isMine && HA != null && Selid == SelectID) HA.StartCoroutine(HA.hptiao());
       
    }
    [RPC]
    public void setNU(int newNU)
    {
        nuqi = newNU;
    }
    [RPC]
    public void setID(int newID)
    {
        playerID = newID;
    }
	
	[RPC]
	public void  setLV ( int newLV   ){
		level = newLV;
	}


    [RPC]
    public void  setMXHP ( int newMXHP  ){
		maxHealth = newMXHP;
	}
	[RPC]
    public void  setDa ( int newDa  ){
		Alldamage = newDa;
	}
	[RPC]
       public void  setDe ( int newDe  ){
		Alldefense = newDe;
	}

      /// <summary>
      /// Sets defense locally without broadcasting, unlike setDe.
      /// </summary>
      public void Updefence(int i)
      {
          Alldefense = i;
      }


	/// <summary>
	/// Reached as an RPC from ApplyDamage or locally from FalloutDeath. The selected owner reports
	/// rank, or falls back to DieBack when VS is absent, while other peers only report rank.
	/// </summary>
	[RPC]
	 public IEnumerator Respawn(){

        if (GetComponent<NetworkView>().isMine && Selid == SelectID)
        {
            if (VS != null)
                VS.Getrank(this);
            else
            {
                if (DB == null) DB = (DieBack)FindObjectOfType(typeof(DieBack));
                if (DB != null) DB.back();
            }
        }
        else if (VS != null)
            VS.Getrank(this);
      
        yield return new WaitForSeconds (2);

        // After 2 s, an owned character that is not the selected one is moved far away and the
        // shared cooperdie flag is raised.
        if(GetComponent<NetworkView>().isMine&&Selid!=SelectID){
            this.transform.position = new Vector3(10000,10000,0);
            SpawnPrefab2.cooperdie = true;
        }
		
	}

    public void Getfuhuo()
    {
        GetComponent<NetworkView>().RPC("fuhuo", RPCMode.All);
    }

     /// <summary>
     /// Runs on every peer after Getfuhuo. Each peer restores full hp, clears fury and the dead
     /// flag, and resets the death-related animation layers. Only the owned selected character
     /// regains input and HUD routines.
     /// </summary>
     [RPC]
    public IEnumerator  fuhuo (){
     
		
		if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(48, transform));	
		
		yield return new WaitForSeconds (2);

        if (GetComponent<NetworkView>().isMine && Selid == SelectID)
        {
            moveshow.show = true;
            moveshow.nshow = false;

            // Restores the "Player" tag on the revived selected character.
            transform.tag = "Player";

            if (HA != null && Selid == SelectID) HA.huiman = true;
           

        }
		
		
		hp = maxHealth;
        nuqi = 0;
        GetComponent<Animation>().Stop();
            GetComponent<Animation>()["die"].layer = 0;//动画positon设为0
            GetComponent<Animation>()["down"].layer =0;
            GetComponent<Animation>()["standup"].layer = 0;

            if (GetComponent<NetworkView>().isMine && Selid == SelectID) { ThirdPersonController.isControllable = true; ThirdPersonController.yun = false; Loadlevel.canload = false; 
            
            if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.huixue()); if (HA != null && Selid == SelectID) { HA.StartCoroutine(HA.hptiao()); HA.StartCoroutine(HA.nutiao()); }
          
            }

       
		 
		dead = false;
		
        if (js != null) js.can = false;
		
		if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(49, transform));	
		
		
		
        // Every peer runs this loop, so each one sends the knock-back and damage to enemies within
        // 10 units on its own side. Level 5 with pstime 2 deals 500 damage with 6 stun ticks.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach(GameObject enemy in enemies){
            if (Vector3.Distance(enemy.transform.position, transform.position) < 10)
            {
                {
                    enemy.SendMessage("jifei", true, SendMessageOptions.DontRequireReceiver);
                    // send target info, damage amount, and attack time.
					int[] settingsArray = new int[3];
					settingsArray[0] = playerID;
               
			settingsArray[1] = level*100;
                    settingsArray[2] = 4 + pstime;

					enemy.SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);  // actually send values
                }
		
			}
		
		}
	}

     /// <summary>
     /// Starts Respawn locally through StartCoroutine rather than as an RPC, so other peers do not
     /// run it.
     /// </summary>
     public void FalloutDeath()
     {
         StartCoroutine(Respawn());
     }

     /// <summary>
     /// Clamps to maxHealth, so hp 480 plus 50 with a maximum of 500 ends at 500. It then refreshes
     /// the player or pet bar and broadcasts the result.
     /// </summary>
     public void AddHealth(int powerUp)
     {
         hp += powerUp;
         if (hp > maxHealth)
             hp = maxHealth;
         if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.hptiao());
         if (HA != null && isPet) HA.PetXuetiao(hp,maxHealth,level);
         GetComponent<NetworkView>().RPC("setHP", RPCMode.All, hp);
     }

     /// <summary>
     /// Clamps to maxfury, which updateStatus sets to 100 plus a bonus, then broadcasts.
     /// </summary>
     public void AddFury(int powerUp)
     {
         nuqi += powerUp;
         if (nuqi > maxfury)
             nuqi = maxfury;
         if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.nutiao());
         GetComponent<NetworkView>().RPC("setNU", RPCMode.All, nuqi);
         
     }

    



	/// <summary>
	/// Only the owning peer changes and saves the balance. The floating text reads "+50Gold" or
	/// "-50Gold" depending on the sign.
	/// </summary>
	public void  AddMoney ( int i  ){
		
		
		if(GetComponent<NetworkView>().isMine){
			money+=i;
			
			string ms="ChaMoney";
            PlayerPrefs.SetInt(ms, money);
			
			if(i<0)
				FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform,i.ToString()+"Gold"));
			else
                FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "+" + i.ToString() + "Gold"));
		}
		
	}
	
	public void  AddBloodStone ( int i  ){
		
		if(GetComponent<NetworkView>().isMine){
			bloodstone+=i;
			
			string bs="ChaBStone";
            PlayerPrefs.SetInt(bs, bloodstone);
			
			if(i<0)
                FontPool.StartCoroutine(FontPool.SpawnEffect(5, transform, i.ToString() + "Blood Stone"));
			else
                FontPool.StartCoroutine(FontPool.SpawnEffect(5, transform, "+" + i.ToString() + "Blood Stone"));
			
		}
		
	}
	
	/// <summary>
	/// Unlike money, soul is saved under a per-character key.
	/// </summary>
	public void  AddSoul ( int i  ){
		
		if(GetComponent<NetworkView>().isMine){
			Soul+=i;
			
			string soul=SelectID+"ChaSoul";
            PlayerPrefs.SetInt(soul, Soul);

            if (HA != null && Selid == SelectID) HA.ADsoul();
               
		}
		
	}

    /// <summary>
    /// Experience is forwarded by SendMessage to a handler on this same object. The XP text shows
    /// only on the owned selected character.
    /// </summary>
    public void AddExp(int i)
    {
        if (GetComponent<NetworkView>().isMine && Selid == SelectID)
        {
            SendMessage("adds", i);
            FontPool.StartCoroutine(FontPool.SpawnEffect(4, transform, "+" + i.ToString() + "XP"));
        }
		
	}

    /// <summary>
    /// Rank accumulates a running total and Ranknum counts entries. Start divides one by the other,
    /// and both are saved immediately.
    /// </summary>
    public void AddRank(int i)
    {
        Rank += i;
        Ranknum++;
		string rank = SelectID+"ChaRank";
        PlayerPrefs.SetInt(rank, Rank);
		string ranknum = SelectID+"ChaRanknum";
        PlayerPrefs.SetInt(ranknum, Ranknum);
	}


    public void slow()
    {
        GetComponent<NetworkView>().RPC("Cold", RPCMode.All);
	}
	/// <summary>
	/// The frost effect spawns on every peer. Only the owned selected character's controller gets
	/// the bing flag, which is cleared after 3 s.
	/// </summary>
	[RPC]
     public IEnumerator Cold(){
		
		if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(24, transform));	
		
		if(GetComponent<NetworkView>().isMine&&Selid==SelectID){
			ThirdPersonController playerController = (ThirdPersonController)GetComponent(typeof(ThirdPersonController));
            playerController.bing = true;
            yield return new WaitForSeconds(3);
            playerController.bing = false;
		}
	}
	
	/// <summary>
	/// Expects seven entries: damage and defense bonuses, Rhpt, pstime, fury bonus, health bonus
	/// and regeneration. Level 4 with a health bonus of 40 gives 4*52+200+40 = 448. hp itself is
	/// left unchanged.
	/// </summary>
	public void  updateStatus ( int[] info  ){
		
		Alldamage = Basedamage+info[0];
		
		
		GetComponent<NetworkView>().RPC("setDa", RPCMode.All, Alldamage);
		Alldefense = defense+info[1];
		GetComponent<NetworkView>().RPC("setDe", RPCMode.All, Alldefense);
		Rhpt = info[2];
		pstime = info[3];
		maxfury = 100+info[4];
        if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.nutiao());
		maxHealth = level*52+200+info[5];
		GetComponent<NetworkView>().RPC("setMXHP", RPCMode.All, maxHealth);
		Staminaps = info[6];
		
	}
	
	/// <summary>
	/// Raises level and base damage by 1 and 2, adds one skill point under the SelectID+"ChaSP"
	/// key, and refills hp. Alldamage keeps its previous value until updateStatus recomputes it.
	/// </summary>
	public void  Upgrade (){
		
		level++;
		
		string lv=SelectID+"Chalv";
        PlayerPrefs.SetInt(lv, level);
		
		Basedamage +=2;
		
		string da=SelectID+"Chada";
        PlayerPrefs.SetInt(da, Basedamage);
		
		string sp=SelectID+"ChaSP";
		msp = PlayerPrefs.GetInt(sp);
		msp+=1;
        PlayerPrefs.SetInt(sp, msp);



        // Adding 52 matches the level*52+200 formula without reapplying the health bonus from
        // updateStatus.
        maxHealth += 52;
        hp = maxHealth;

        if (HA != null && Selid == SelectID) HA.StartCoroutine(HA.huixue());
           
            if(GetComponent<NetworkView>().isMine && Selid == SelectID)
            {
                if (UICL == null) UICL = (UIControlLoader)FindObjectOfType(typeof(UIControlLoader));

                if(UICL!=null)
                    UICL.diantishi();
            }
		
		
		 GetComponent<NetworkView>().RPC("shengji", RPCMode.All);
		
	}
	/// <summary>
	/// Runs on every peer to show the level-up effect and text.
	/// </summary>
	[RPC]
    public void  shengji (){
		
		if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		if(gamePool!=null)
					gamePool.StartCoroutine(gamePool.SpawnEffect(25, transform));	
			
					
			FontPool.StartCoroutine(FontPool.SpawnEffect(3, transform, "Level upgrade!"));
		
	}


    /// <summary>
    /// Spawns the two effects locally only, with no RPC.
    /// </summary>
    public void Transfer()
    {
		if(gamePool==null)
					gamePool = FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
		if(gamePool!=null)
			{
					gamePool.StartCoroutine(gamePool.SpawnEffect(45, transform));	
					gamePool.StartCoroutine(gamePool.SpawnEffect(46, transform));
			}
	}
}

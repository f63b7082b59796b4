/*
 * Tracks one player's level, experience and kill count, loading them in Start from PlayerPrefs
 * keys prefixed with the character's SelectID and writing them back as kills and experience
 * arrive. adds raises experience, compares it with the threshold from GetExperience and sends an
 * Upgrade message. kills counts a kill, copies the count into PrivateStatus and, when a task flag
 * is set, passes the enemy code to Detectquest. Awake links the HeroAvatar only for the locally
 * owned object whose SelectID matches the stored selection, and the avatar's coroutines run only
 * while that link exists.
 */
using UnityEngine;

[System.Serializable] public class ThirdPersonStatus : MonoBehaviour
{
	public GameObject hitsssobject;//命中特效
	private GameObject hitsobject;
	public GameObject jituiobject;
	private GameObject jiduibutton;
	private LevelStatus levelStateMachine;
	
	private PrivateStatus Status;
	private int SelectID;
	public int level = 1;
	public int Experience;
	public int expmax;
	public int killer;//标记击杀数
	public static int jcgj;
	
	public HeroAvatar HA;
	private int taks1;
	private int taks2;
	private bool jianche;
	
	public int[] isTaskID; //标记当前任务
	private int Taskkill;
	
	public int Selid;//标记现在选择的是哪个
	
	//my task	
	public Taskquest[] myTask;
	
	public TaskRequest TaskRe;
	private float savetime;
	private int requestNum;
	private int levelo;
	private int addition;
	private int ratio;
	
	
	public virtual void Awake()
	{
		//强制横坚
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		
		levelStateMachine = (LevelStatus)FindObjectOfType(typeof(LevelStatus));
		if(!levelStateMachine) Debug.Log("No link to Level Status");

		// HA is assigned only when this instance is network-owned and its SelectID equals the
		// stored "SelectP" value; otherwise it stays null.
		if(networkView.isMine)
		{
			Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
			Selid = PlayerPrefs.GetInt("SelectP");
			if(Status.SelectID == Selid)
			{
				HA = (HeroAvatar)FindObjectOfType(typeof(HeroAvatar));
				HA.ts = this;
			}
		}
	}
	public virtual void Start()
	{
		hitsobject = Instantiate(hitsssobject) as GameObject;
		hitsss hits = (hitsss)hitsobject.GetComponent(typeof(hitsss));
		hits.target = (Transform)GetComponent(typeof(Transform));
		
		Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
		
		SelectID = Status.SelectID;

		// Keys join SelectID with a suffix, e.g. SelectID 3 reads "3Chalv", "3Exp" and "3kill".
		string key = SelectID + "Chalv";
		level = PlayerPrefs.GetInt(key,1);
		key = SelectID + "Exp";
		Experience = PlayerPrefs.GetInt(key,0);//保存当前拥有经验
		key = SelectID + "kill";
		killer = PlayerPrefs.GetInt(key,0);//保存当前所杀数量
		
		Status.usekiller = killer;
		if(HA!=null)
		HA.StartCoroutine(HA.huijingyan());
		
		Selid = PlayerPrefs.GetInt("SelectP");
		
		if(networkView.isMine && Status.SelectID == Selid)
		{
		}
		taks1 = PlayerPrefs.GetInt("Task1",0);
		taks2 = PlayerPrefs.GetInt("Task2",0);
		// jianche lets kills call Detectquest when either stored task flag equals 1.
		if(taks1 == 1 || taks2 ==1)
			jianche =true;
		
		key = SelectID + "Taskkill";
		requestNum = PlayerPrefs.GetInt(key,0);	
		TaskRe = (TaskRequest)FindObjectOfType(typeof(TaskRequest));
		if(TaskRe!=null)
		{
				myTask = new Taskquest[10];
				for(int i=0;i<myTask.Length;i++)
				{
					// For i 2 and SelectID 3 the key is "Task23"; slots whose stored id is 0 stay
					// null.
					key = "Task"+i+SelectID;
					if(PlayerPrefs.GetInt(key,0)!=0){
					Taskquest task1=null;
					task1 = TaskRe.GetTask(PlayerPrefs.GetInt(key,0),task1);
					myTask[i] = task1;	
					}
				}
		}
	}
		
	public virtual void adds(int i)
	{
			Experience += i;
			expmax = GetExperience(level,expmax);//当前升级经验是多少
			// Level rises by at most one per call, and Experience is not reduced after an upgrade.
			if(Experience >= expmax)
			{
				SendMessage("Upgrade",null);
				level += 1;//当前战机等级
			}
				// Experience is saved at most once per 10 seconds of Time.time; gains inside that
				// window stay in memory until a later call saves them.
				if(Time.time <= savetime + 10)
				{
				}
				else
				{
					savetime = Time.time;
						string key = SelectID + "Exp";
						PlayerPrefs.SetInt(key,Experience);
				}
			if(Status == null)
				Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
			if(HA != null && SelectID == Status.SelectID)
			HA.StartCoroutine(HA.jytiao());
	}
	
	public virtual void kills(string enemyCode)
	{
			killer +=1;
			if(Status == null)
				Status = (PrivateStatus)GetComponent(typeof(PrivateStatus));
			Status.usekiller = killer;
					string key = SelectID + "kill";
					PlayerPrefs.SetInt(key,killer);	
			
			if(jianche)
			Detectquest(enemyCode);
	}
	
	public virtual void Detectquest(string enemyCode)
	{
		string key = null;
		
		// The code expects enemyCode to hold at least three digits. The first two are parsed into block
		// and the third into r, so a shorter or non-numeric string makes Substring or int.Parse
		// throw.
		int block = int.Parse(enemyCode.Substring(0, 2));
		int r = int.Parse(enemyCode.Substring(2,1));
		
		
		if(taks1 ==1)
		{
			requestNum += 1;
			key = SelectID + "Taskkill";
			PlayerPrefs.SetInt(key,requestNum);
		}
		// Only a third digit above 4 marks the boss kill, e.g. "127" gives r 7.
		if(taks2 ==1 && r>4)
		{
			key = SelectID + "killboss";
			PlayerPrefs.SetInt(key,1);
		}
	}
	
	public virtual int GetExperience(int lv,int ex)
	{
		// The ex argument is ignored. For lv 1 the loop runs once: ex becomes 1000 and 2000 is
		// returned. For lv 2, ex becomes 2000 and 4000 is returned. For lv 0, 400 is returned.
		if(lv<12)
		{
			ex = 200;addition = 800; levelo = 0;ratio = 200;
			while(levelo < lv)
			{
			ex += addition;//200 1000 2000
			ratio += ratio*6/100;
			addition += ratio/100*100;
			levelo++;
			}
		}
		else
		{
			// For lv 12, addition becomes 3720 and ex 24320, so 48640 is returned.
			ex = 20600;levelo = 11;addition=3100;
			while(levelo < lv)
			{
				addition = (int)(addition * 1.2f);
				ex += addition;
				
				levelo++;
			}
		}
		return ex*2;
	}
}

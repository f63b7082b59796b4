using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectAI : MonoBehaviour
{
	private int SelectID; 
	public AudioClip attacksound;
	public float speed = 2.0f;
	public float rotationSpeed = 10.0f;
	public Vector3 last;
	public Transform Ftarget;
	[System.NonSerialized]
	public static bool se;
	bool arrived;
	bool canReturn = true;
	public bool dd = true;
	[System.NonSerialized]
	public static bool sb;
	[System.NonSerialized]
	public static int ptime = -3;
	SelectAnimation selectAnimation; 
	public CharacterController characterController;
	SelectWeapon weapon; 
	public SelectInventory SelectInv;
	public GameObject iconstart;//头像框背景
	public UIRadioBtn iconT;//红色框
	public UIControlLoader UIL;//头像等
	public DebugText deb;
	private EffectXuetiaopool xuetiaoPool;
	// Use this for initialization
	public void Awake(){
		// Seeds the starting money and items only while "Money1" is 0; setting it to 1 afterwards
		// makes this run once per save.
		if(PlayerPrefs.GetInt("Money1",0)==0){
			PlayerPrefs.SetInt("ChaMoney",200);
			PlayerPrefs.SetInt("ChaBStone",10);
			// String concatenation gives the keys "PE01" and "PE12", not sums.
			PlayerPrefs.SetInt("PE"+0+1,110111);
			PlayerPrefs.SetInt("PE"+1+2,110111);
			// Here the number comes first, so the keys are "1ChaMHPotion" and "2ChaMHPotion".
			PlayerPrefs.SetInt(1+"ChaMHPotion",3);
			PlayerPrefs.SetInt(2+"ChaMHPotion",3);
			PlayerPrefs.SetInt(1+"ChaTRoll",3);
			PlayerPrefs.SetInt(2+"ChaTRoll",3);
			PlayerPrefs.SetInt("Money1",1);
		}
	}
	private int level;
	private string key;
	private float shengao;
	public void Start() {
		xuetiaoPool = (EffectXuetiaopool)FindObjectOfType (typeof(EffectXuetiaopool));
		SelectID=((PrivateStatus)GetComponent(typeof(PrivateStatus))).SelectID;
		key=SelectID+"Chalv";
		level=PlayerPrefs.GetInt(key,1);
		shengao=((CharacterController)GetComponent(typeof(CharacterController))).height*transform.localScale.y;
		// The final argument joins the digits of SelectID and level, e.g. id 2 at level 15 gives
		// 215.
		xuetiaoPool.StartCoroutine(xuetiaoPool.SpawnEffect(1,transform,1,1,shengao+0.7f,int.Parse(SelectID.ToString()+level.ToString() )));
		weapon = (SelectWeapon)GetComponent (typeof(SelectWeapon)); 
		selectAnimation = (SelectAnimation)GetComponent (typeof(SelectAnimation));
		
		// Start position saved here; Back() walks the hero to it again.
		last = transform.position;
		PlayerPrefs.SetInt("SelectP",1);//锁定主角1
		characterController = ((CharacterController)GetComponent (typeof(CharacterController)));//得到角色控制器
		// Speed 0 is at or below minimumWalkSpeed, so the hero begins in idle.
		speed = 0;//把速度设为0
		selectAnimation.SendMessage ("SetSpeed", speed);//速度等于0
	}
	
	// Update is called once per frame
	public void Update(){
		// Returns only once Forward has finished (canReturn), input is allowed (se) and some hero has
		// reached a point (sb); canReturn goes false so Back starts only once.
		if(canReturn && se && sb){
			if(PlayerPrefs.GetInt("SelectP",0)!=SelectID){//如果切换主角 他们开始慢慢返回
				canReturn=false;
				StartCoroutine(Back());
			}
		}
		bool a=true;//检查战斗状态 自动回复
		// While in battle mode, battletime keeps being reset to the current second.
		if(((PrivateStatus)GetComponent(typeof(PrivateStatus))).battlemod==a)((PrivateStatus)GetComponent(typeof(PrivateStatus))).battletime=(int)Time.time;
	}
	//当选中
	public IEnumerator OnMouseDown() {
		// ptime is static, so taps on any hero share one 4-second cooldown; it starts at -3 so the
		// first tap passes at once.
		if(ptime+4<Time.time ){
		ptime=(int)Time.time;
		SelectID=((PrivateStatus)GetComponent(typeof(PrivateStatus))).SelectID;//获得自己spawnid
		PlayerPrefs.SetInt("SelectP",SelectID);	//告诉DebutText 谁是主角
		
		
		SelectInventory.selectpeople=SelectID;//告诉背包 谁是主角
		se=true;//告诉inventory主角攻击 true
		yield return new WaitForSeconds (0.1f);
		
		// dd is false while an attack combo plays, so a new tap in that window does not start
		// another run.
		if(dd)StartCoroutine(Forward());
		SelectInv.AwakeInv(SelectID);
		iconT.Liang();

		UIL.GetInv();//发送数据到UI等相关数据
		UIL.GetInv();
		UIL.GetInv();
		iconstart.gameObject.SetActiveRecursively(true);
		
		UIL.touxiang(SelectID);
			
		deb.isSelect=true;
		}
	}
	//人物自动战斗 自动补血方法
	public IEnumerator SelectOn(){
		SelectID=((PrivateStatus)GetComponent(typeof(PrivateStatus))).SelectID;
		PlayerPrefs.SetInt("SelectP",SelectID);	//告诉DebutText 谁是主角
		se=true;//告诉inventory主角攻击 true
		yield return new WaitForSeconds (0.1f);
		if(dd)StartCoroutine(Forward());
		SelectInv.AwakeInv(SelectID);
		iconstart.gameObject.SetActiveRecursively(true);
		
		

	}
	
	
	//主角战斗前向前跑方法
	public IEnumerator Forward(){
		// Clearing se stops Update from starting Back while this run is under way.
		se=false;//输入暂时 不接受
		speed=3;
		selectAnimation.SendMessage("SetSpeed",speed);//跑
		Vector3 FollowpointPosition=Ftarget.transform.position;//核心点位置
		arrived=false;//走
		while (!arrived){
			MoveTowards(FollowpointPosition);
			yield return null;
		}
		canReturn=true;//开始攻击 转弯
		((PrivateStatus)GetComponent(typeof(PrivateStatus))).battlemod=true;
		((PrivateStatus)GetComponent(typeof(PrivateStatus))).battletime=(int)Time.time;
		animation.CrossFade("battle",0.2f);//播放战斗动画
		yield return new WaitForSeconds(0.3f);//等待 0.3
		dd=false;//按键暂时 不接受
		if(attacksound)audio.PlayOneShot(attacksound); //如果有 声音 播放攻击的声音
		if(weapon.weaponType<3){//武器 类型如果小于3进行判断
			animation.CrossFade("duan01",0.1f);//第一个段攻击 淡入 播放
			// Ends 0.1 s early so the cross-fade into duan02 overlaps the end of duan01.
			yield return new WaitForSeconds(animation["duan01"].length-0.1f);//等待动画播放剩余0.1秒
			animation.CrossFade("duan02",0.1f);//第二个段攻击 剩余0.1
			dd=true;//按键开启接受
		}else{
			//chang01 要搞长 就是这样搞的 慢慢慢一样 停顿 起初还以为是循环的动画
			animation.Play("chang01");//第3个段攻击
			yield return new WaitForSeconds(animation["chang01"].length-0.2f);
			animation.CrossFade("chang02",0.2f);
			dd=true;
		}
	}
	//主角攻击完成后 返回
	public IEnumerator Back(){
		((PrivateStatus)GetComponent(typeof(PrivateStatus))).battlemod=false;//关闭战斗mod
		arrived=false;//走
		float angle=180;//角度为 180度
		// First turns in place until the start point is within 30 degrees, so the walk back does
		// not curve wide.
		while(angle>30){//判断角度》30度
			speed=1;//走路
			selectAnimation.SendMessage("SetSpeed",speed);//
			angle=Mathf.Abs(RotateTowardsPosition(last));//计算现在位置
			yield return null;
		}
		while (!arrived){
			// Speed 3 is below minimumRunSpeed (4), so this plays the walk clip, not run.
			speed=3;//现在没有了锁定目标转身 朝1.8秒 所以当在0.8秒时 不转向了 直接走就行。
			selectAnimation.SendMessage("SetSpeed",speed);//速度为 3
			MoveTowards(last);//向最后的位置走
			yield return null;
		}
		angle=180;//角度改为180
		// Last, turns to face Ftarget within 5 degrees, ready for the next selection.
		while(angle>5){//角度大于5
			speed=1;//走路
			selectAnimation.SendMessage("SetSpeed",speed);//
			angle=Mathf.Abs(RotateTowardsPosition(Ftarget.transform.position));//计算
			yield return null;
		}
		selectAnimation.SendMessage("SetSpeed",(object)0);//动画设置速度为0
		canReturn=false;//暂停 攻击开关
	}
	
	//走路方法
	public virtual void MoveTowards( Vector3 position){
		
		Vector3 direction=position-transform.position;//当前位置-新位置== 方向
		direction.y=0;
        // Stops within 0.5 units to avoid jitter around the target.
        if(direction.magnitude>=0.5f){//方向不等于0 负数都是0
			transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(direction),rotationSpeed*Time.deltaTime);//与对方lockat的点相同并赋值
			transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);//这里改为y--finalDirection.eulerAngles replace  transform.eulerAngles
			Vector3 forward=transform.TransformDirection(Vector3.forward);//方向向前 即z点
			// Facing away from the goal makes the dot product negative; clamping to 0 makes the
			// hero turn before it moves.
			float curSpeed=Vector3.Dot(forward,direction.normalized);//开始执行动画 两点点积
			curSpeed=Mathf.Clamp01(curSpeed);//0,1之间
			direction=forward * speed * curSpeed;//方向相加
			characterController.SimpleMove(direction);//人物移动到
		}else{
			selectAnimation.SendMessage("SetSpeed",(object)0);//到了速度等于0
			arrived=true;//不用走 停止
			sb=true;//最后的位置返回bool
		}
	}
	//角度自动朝 目标
	public float  RotateTowardsPosition(Vector3 targetPos){
		Vector3 Pos=transform.InverseTransformPoint(targetPos);
		float Angle=Mathf.Atan2(Pos.x,Pos.z)*Mathf.Rad2Deg;//得到角度
		// Turns at most 200 degrees per second; the full angle is still returned so callers can
		// check when they are facing the target.
		float maxRotation=200*Time.deltaTime;
		float finalRotation=Mathf.Clamp(Angle,-maxRotation,maxRotation);//控制返回角度在所有角度的最大范围里
	    transform.Rotate(Vector3.up*finalRotation);//自动旋转的角度
		return Angle;
	}
}

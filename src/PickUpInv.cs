/*
 * Looks up two UI panel managers by their configured names at Start and brings in the second one
 * when GetInv runs. It also has helpers that turn the object toward a point and find the nearest
 * object tagged Player.
 */
using UnityEngine;

[System.Serializable]
public class PickUpInv : MonoBehaviour
{
public UIPanelManager UIPM1;
public UIPanelManager UIPM2;

public string PanaelName1;
public string PanaelName2;

public UIPanelManager UIPanelM1;
public UIPanelManager UIPanelM2;

public int panelid1;
public int panelid2;
public int panelid3;
public int panduan;

public GameObject xidianpre;
public SkillsStats Skillsp;

private float distanceToPlayer;
private bool bb;
private Vector3 restPoint;

public moveshow MS;
public bool can;
public void Update()
{

}

public void GetInv()
{

// Looks the panel up by name again on every call instead of using UIPanelM2.
UIPM2 = GameObject.Find(PanaelName2).GetComponent<UIPanelManager>();
UIPM2.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);



}

public void Awake()
{
if(xidianpre!= null)
xidianpre.SetActiveRecursively(false);
}


public void Start () { 

UIPanelM1 = GameObject.Find(PanaelName1).GetComponent<UIPanelManager>(); //与pickup相连接
UIPanelM2 = GameObject.Find(PanaelName2).GetComponent<UIPanelManager>(); //与pickup相连接

 

 
restPoint = transform.position + transform.forward; 
} 


/// <summary>
/// Turns about the y axis toward targetPos by at most 200 degrees per second and returns the full
/// signed angle, which is positive to the right. Example: with a target 90 degrees to the right and
/// 0.02 s per frame, the object turns 4 degrees this frame and the method returns 90.
/// </summary>
public float RotateTowardsPosition (Vector3 targetPos) {
 
 //计算目标的相关相对位置
 
 Vector3 relativePos = transform.InverseTransformPoint(targetPos);      

 //获得围绕y-axis得角度
 float angleToTarget = Mathf.Atan2 (relativePos.x, relativePos.z) * Mathf.Rad2Deg;

 
 //计算我们还要走多远
 
 float turnSpeed = 200 * Time.deltaTime;
 float clampedAngle =  Mathf.Clamp (angleToTarget, -turnSpeed, turnSpeed);
 transform.Rotate (0, clampedAngle, 0);
 
 //Return the angle that we calculated  
 return angleToTarget;
}




/// <summary>
/// Compares squared distances, which rank the same as true distances without taking a square root.
/// Returns null when no object is tagged Player, and on a tie keeps the one found first.
/// </summary>
public GameObject FindClosestEnemy ()
 
 { 
  GameObject[] gos = null;
  
 //为了简单我们使用标签来找最近的敌人

 gos=GameObject.FindGameObjectsWithTag("Player");
 GameObject closest=null; 

 float distance = Mathf.Infinity;
 Vector3 position = transform.position;

 // 迭代找到附近所有带标签的敌人．
 foreach(GameObject go in gos)
 { 
  Vector3 diff = (go.transform.position - position);
  float curDistance = diff.sqrMagnitude;
  
  if(curDistance < distance)
  { 
   closest = go; 
   distance = curDistance; 
  } 
 } 
 return closest; 
}
}

/*
 * Opens a warehouse UI when the object is clicked with the player nearby, and closes it when the
 * player walks away. OnMouseDown starts TestDistance, which each frame measures the distance to
 * the nearest Player-tagged object and sets can within 5 units. panduan picks what a click opens:
 * 0 brings in the bag and storage panels, 1 shows xidianpre. The static moveshow.show flag is
 * cleared while a UI is open and set again when it closes, which gates further clicks. After the
 * player leaves, the object turns back toward restPoint before polling stops.
 */
using UnityEngine; 
using System.Collections;
[System.Serializable]
public class Warehouse : MonoBehaviour 
{ 
	private UIPanelManager  UIPanelM1;
	private UIPanelManager  UIPanelM2;
	public string PanaelName1;
	public string PanaelName2;
	public int panelid1;
	public int panelid2;
	public int panelid3;
	public int panduan;
	public  GameObject xidianpre;
	public SkillsStats Skillsp;
    private float distanceToPlayer;
	public bool bb ;
	private Vector3 restPoint;
	public moveshow MS;
	public bool can;
	public SelectInventory Selectinv;
	public UIControlLoader UICL;
	public Transform onguibag;
	public Transform onguicangku;
    private Vector3 tempbag;
    private Vector3 tempcang;
	
	public void Awake()
	{
	// These saved on-screen positions are restored when the panels open; while the panels are
	// closed the transforms are moved to x = 100 and x = -100.
	tempbag=onguibag.transform.position;
	tempcang=onguicangku.transform.position;
	
	if(xidianpre != null)
	xidianpre.SetActiveRecursively(false);
	
	}
	
	
	public void Start() 
{            
    if(Selectinv==null)
	Selectinv=(SelectInventory)FindObjectOfType(typeof(SelectInventory)); 



	UIPanelM1= (UIPanelManager)GameObject.Find(PanaelName1).GetComponent(typeof(UIPanelManager));
	UIPanelM2= (UIPanelManager)GameObject.Find(PanaelName2).GetComponent(typeof(UIPanelManager));
	// Sets a point one unit in front of the start position; the object turns back toward it when
	// the player leaves.
	restPoint=this.transform.position+this.transform.forward;
	animation["idle"].wrapMode= WrapMode.ClampForever;
	animation.Stop();
	
    }
	public void OnMouseDown() 
	{
	

	if(moveshow.show)
		{
		if(MS==null)
		MS=(moveshow)FindObjectOfType(typeof(moveshow));
	
		
			bb=true;
			StartCoroutine(TestDistance());
			// The coroutine's first pass runs synchronously up to its first yield, so a player
			// already within 5 units sets can in time for this check.
			if(can)
				{
				animation.Play("idle");
				if(panduan==0)
					{
					UICL.opencang();
					UIPanelM1.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
					onguibag.transform.position=tempbag;
					UIPanelM2.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
					onguicangku.transform.position=tempcang;
					moveshow.show=false;
					can=false;
					}
				if(panduan==1)
					{
					xidianpre.SetActiveRecursively(true);	
					moveshow.show=false;
					can=false;
					}
				}
		}
	
	
	
	}
/// <summary>
/// Closes the panduan 1 panel and re-enables clicks through moveshow.show.
/// </summary>
public void no()
   {
   xidianpre.SetActiveRecursively(false);
   moveshow.show=true;
   }

public float RotateTowardsPosition(Vector3 targetPos) 
{
    // Flat.
    
    Vector3 relativePos = transform.InverseTransformPoint(targetPos);
    // Atan2(x, z) gives the signed yaw to the target in the local frame, e.g. a point directly to
    // the right gives 90.
    float angle = Mathf.Atan2(relativePos.x, relativePos.z) * Mathf.Rad2Deg;
    // Turning is capped at 200 degrees per second; the unclamped angle is returned so the caller
    // can tell when the turn is done.
    float max= 200 * Time.deltaTime;
    float final= Mathf.Clamp(angle , -max , max);
    transform.Rotate(0,final,0);
    return angle;
}
/// <summary>
/// Picks the nearest Player-tagged object by squared distance, which ranks objects the same way as
/// true distance; returns null if none exist.
/// </summary>
public GameObject FindClosestEnemy() { 
        GameObject[] gos; 
       gos= GameObject.FindGameObjectsWithTag("Player");

        GameObject closest = null; 
        float distance = Mathf.Infinity; 
        Vector3 position = transform.position; 
        foreach (GameObject go in gos) { 
            Vector3 diff = (go.transform.position - position); 
            float curDistance = diff.sqrMagnitude; 
            if (curDistance < distance) { 
                closest = go; 
                distance = curDistance; 
            } 
        } 
        return closest; 
    }
public void guanbi()
	{
	animation.Play("idle0");
	}
public  IEnumerator TestDistance() 
{
    // The target is chosen once, so the loop keeps following the same object throughout.
    var playerTransform = FindClosestEnemy().transform;

    while(bb)
    {
       
        distanceToPlayer= Vector3.Distance(playerTransform.position, this.transform.position);
        if(distanceToPlayer <= 5)
        {
		can=true;
        }
        else if(distanceToPlayer > 5)
        {
        // The UI is closed only if it was opened in range; can is cleared either way.
        if(can)
	{
	if(Selectinv!=null)
	Selectinv.liangUp();
	UIPanelM1.MoveBack();
	onguibag.transform.position=new Vector3(100,0,0);
	UIPanelM2.MoveBack();
	onguicangku.transform.position=new Vector3(-100,0,0);
	animation.Play("idle0");
	moveshow.show=true;
	}
	
	can=false;
            Debug.Log("Player has left !");
	
	
            // Starting at 180 makes the turning loop run at least once.
            float angle = 180.0f;
            // Turns back until within 5 degrees of restPoint before the loop ends.
            while(angle > 5)
            {
                angle= Mathf.Abs(RotateTowardsPosition(restPoint));
                yield return null;
            }
            // Clearing bb ends the outer loop, so a later click must start TestDistance again.
            bb=false;
         
        }
        yield return null;
    }
}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled pickup: touching it draws loot, opens the loot panel, then returns it to the pickup pool;
/// the panel closes when the player moves more than 5 units away.
/// </summary>
[System.Serializable]
public class PickupEquip : MonoBehaviour
{
	public int pickupType=1;
	public int amount=1;
	public AudioClip sound;
	public int xx;

	EffectGamepool gp;
	EffectFontpool FontPool;
	PickupGamepool PickPool;
	PotionManage Potion;
	int stp;
	int tempamount;
	public int TypeID;
	LootTable lootTable;
	public static bool cantGet;
	SelectInventory si;
	public bool can;
	UIControlLoader UICont;
	public UIPanelManager UIPM;
	public static bool lootWindowOpen;
	private bool only;
	private bool clicked;
	
	public InventoryItem[] contentArray;
	
	private GameObject mc;
	private Transform playerTransform;
	private Transform thisTransform;
	private PickupEquip thisLootableItem;
	public string PanaelName;
	public float distanceToPlayer;
	
	
	void Awake()
	{
		PickPool =(PickupGamepool)FindObjectOfType(typeof(PickupGamepool));
		gp = (EffectGamepool)FindObjectOfType(typeof(EffectGamepool));
		FontPool=(EffectFontpool)FindObjectOfType(typeof(EffectFontpool));
// This declares a local that shadows the field, so the field stp stays 0.
int stp=PlayerPrefs.GetInt("SelectP");
	}
	void Start()
	
	{   UIPM= (UIPanelManager)GameObject.Find(PanaelName).GetComponent(typeof(UIPanelManager));
		thisTransform = transform;
		only=true;
		thisLootableItem=this;
		clicked=false;
		UICont=(UIControlLoader)FindObjectOfType(typeof(UIControlLoader));
		LootableObject.cantGet=false;
		si=(SelectInventory)FindObjectOfType(typeof(SelectInventory));
	
		}
	
	public virtual void OnEnable()
	{
	
		// tempamount is never assigned here, so every re-enable from the pool resets amount to 0.
		// A reuse from the pool rolls and sends its loot anew.
		amount = tempamount; clicked = false; only = true;
		if (sound)
			AudioSource.PlayClipAtPoint(sound,transform.position,1);
	}
	
	public virtual bool ApplyPickup(PrivateStatus playerStatus)
	{
		return true;
	}
	void OnTriggerEnter(Collider col)
	{
		PrivateStatus  playerStatus= (PrivateStatus)col.GetComponent(typeof( PrivateStatus));
		
		if (playerStatus==null)
			return;
		
		if(!ApplyPickup(playerStatus))
			return;
		// Effect index passed to the effect pool's SpawnEffect.
		int effect=26;
print(cantGet);
		// Static flag shared by every loot panel, read before any loot is drawn.
		if(!LootableObject.cantGet)
		{

lootTable = (LootTable)FindObjectOfType(typeof(LootTable));
if (!lootTable)
	Debug.Log("InventoryLootableItem.Start(): No link to LootTable");
else
{		
	Loot();
	
	
		
// can is only set true by TestDistance, which waits a second between checks, so on this touch it
// may still be false.
if(can)
{if(si==null)
 si=(SelectInventory)FindObjectOfType(typeof(SelectInventory));
 si.PU=null; si.lootpick=null;
		animation.Play("idle");
		UIPM.BringIn(0,UIPanelManager.MENU_DIRECTION.LEFT); 
		SendMessage("GetInv",SendMessageOptions.DontRequireReceiver);
			LootableObject.cantGet=true;
		}
}
		}
		if(sound)
			AudioSource.PlayClipAtPoint(sound,this.transform.position,1);
		// The effect and unspawn run even when no loot table exists or the pickup is blocked.
		gp.StartCoroutine(gp.SpawnEffect(effect,this.transform));
		// Returns this object to the pool, which is what fires OnEnable again on reuse.
		PickPool.UnspawnPickup(xx,gameObject);
	}
	
	
	
	
	
	
	
	void  OnMouseDown()
	{
		
	}
	
	
	
	
	
	/// <summary>
	/// Closes the panel only if it was opened, and re-arms only so a later Loot resends the
	/// content.
	/// </summary>
	public virtual void guanbi()
	{
		if(can)
		{
			animation.Play("idle0");
		lootWindowOpen=false;
			
		UIPM.MoveBack(); 
		can=false;
			only=true;
			LootableObject.cantGet=false;
		lootWindowOpen=false;
			}
		
	}
	public virtual void Loot()
	{
		
		
		// Loot is rolled once per spawn: clicked is cleared in Start and OnEnable.
		if(!clicked)
		{	
			clicked=true;
			contentArray=lootTable.NewPickContent(TypeID);
		}
		
		
		// Content goes to MoveControl once per spawn; only stays true until that object exists.
		if(only)
		{	
			mc=GameObject.Find("MoveControl");
			if(mc!=null)
			{
				
				mc.SendMessage("GetPick",contentArray,SendMessageOptions.DontRequireReceiver);
				only=false;
				
				
				
			}		
		}	
		LootableObject.lootWindowOpen=false;
		lootWindowOpen=true;	
		StartCoroutine (TestDistance());
	}
	
	public virtual void UpdateContentArray ( InventoryItem[] newContentArray)
	{
		contentArray = newContentArray;
	}
	

	public virtual void LootWindowClosed()
	{
		//Possibility to do aditional stuff when window is closed
		lootWindowOpen = false;
	}
	
	//Check distance to player & if he leaves a building, close the window
	public virtual IEnumerator TestDistance()
	{
		//Get a refference to Player
		playerTransform = GameObject.FindWithTag("Player").transform;
		// Polls once a second, so the panel can stay open up to a second after the player leaves.
		while (lootWindowOpen)
		{
			//Calculate the distance from the lootable object to the player
			distanceToPlayer = Vector3.Distance(playerTransform.position, thisTransform.position);
			// 5 units is the range that keeps the panel open.
			if (distanceToPlayer > 5f) //If player is out of range
			{
				if(can)
				{Debug.Log("Player has left the building!");
				animation.Play("idle0");
				lootWindowOpen = false; //We don't need to loop anymore
				can=false;
				only=true;
			UIPM.MoveBack(); 
				LootableObject.cantGet=false;
				}
			}
			else		can=true;
			yield return new WaitForSeconds(1);
			
		}
		yield break;
	}
	
	
	void Reset()
	{
		// Pickups depend on trigger callbacks, so a trigger BoxCollider is ensured when none
		// exists.
		if(collider == null)
			gameObject.AddComponent(typeof(BoxCollider));
		collider.isTrigger = true;
	}
}

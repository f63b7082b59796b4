using UnityEngine;
using System;

using System.Collections;



[Serializable]
public class LootableObject : MonoBehaviour {
  public InventoryItem[] contentArray;
    LootableObject thisLootableItem;
    bool clicked;
    LootTable lootTable;
    [NonSerializedAttribute]
    static public  bool lootWindowOpen;
  Transform playerTransform;
    Transform thisTransform;
GameObject mc;
SelectInventory si;
public UIPanelManager UIPanel;
public bool can;
UIControlLoader UICont;
public UIPanelManager UIPM;
public string PanaelName;
[NonSerializedAttribute]
static public bool  cantGet;
bool only;
	
		public float distanceToPlayer;
		public GameObject playerObj;
	

 /// <summary>
 /// Checks once per second while the window is open. The panel closes only after the player has
 /// been within 5 units at least once (can) and then moves beyond 5. If no Player-tagged object
 /// exists, the check never starts.
 /// </summary>
 public virtual IEnumerator TestDistance () {
     playerObj = FindClosestEnemy();
    if(playerObj!=null)
    {
	playerTransform=playerObj.transform;

        while (lootWindowOpen) {      
			
	   distanceToPlayer = Vector3.Distance(playerTransform.position, thisTransform.position);
				      
			  if(distanceToPlayer>5) {

				if(can){
                Debug.Log("Player has left the building!");
                animation.Play("idle0"); //receive a distance warning!
                lootWindowOpen = false;
				can=false;
				only=true;
				UIPM.MoveBack();
				cantGet=false;
				}
			  }else{
			can=true;	  
			  }
			yield return new WaitForSeconds(1);//this value must not be < than the GetMouseDown delta otherwise it will break...set to DoubleClickSpeed+x on panw first...
	}
		}
}	 				  	

	public void  Start () {
	
		UIPM=(UIPanelManager)GameObject.Find(this.PanaelName).GetComponent(typeof(UIPanelManager));
		animation["idle"].wrapMode = WrapMode.ClampForever;
		animation.Stop();
		thisTransform = transform; //these 2 lines are meant for distance calcualtions
		only=true;
		thisLootableItem = this;
		
	
		clicked = false;
		UICont=(UIControlLoader)UnityEngine.Object.FindObjectOfType(typeof(UIControlLoader));

		cantGet=false;
		si=(SelectInventory)UnityEngine.Object.FindObjectOfType(typeof(SelectInventory));
	}
	
	// func that is called when item is clicked
	public void  OpenXiangzi () {
      
	print (cantGet);
	
	 // Loot() starts TestDistance, and its body runs synchronously up to the first yield. That
	 // sets can before the check below, so a player standing too far away gets no panel, and
	 // only is re-armed so that a later opening sends the contents again.
	 if(!cantGet)
	 {
		// First test if there is a lootTable to loot from
		lootTable=(LootTable)UnityEngine.Object.FindObjectOfType(typeof(LootTable));	
		if(!lootTable){ Debug.Log("InventoryLootableItem.Start(): No link to LootTable"); return;}
		
		Loot ();
		if(can){
		
		 if(si==null)	
		si=(SelectInventory)UnityEngine.Object.FindObjectOfType(typeof(SelectInventory));		
		 si.lootpick=this;
		 si.PU=null;
		 UICont.LTabelEQ=this;
		
        animation.Play("idle");
        UIPM.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
	   transform.SendMessage("GetInv",SendMessageOptions.DontRequireReceiver);
	 cantGet=true;
		 		 
		 }
		 else
		 only=true;

	 }
	}
	
public void  CloseXiangzi () {
	
	guanbi();
}

//close function for panw
public void  guanbi () {
	// Without can the panel was never opened, so there is nothing to close.
	if(can)
	{
    animation.Play("idle0");
	lootWindowOpen=false;
    UIPM.MoveBack();
	can=false;
	only=true;
	cantGet=false;
	lootWindowOpen = false;
	}
	
}

public virtual	void  Loot () {
		// if this item hasnt been clicked before, generate all loot and store it in arr
		if(!clicked) {
			clicked = true;
			contentArray = lootTable.NewLootContent(thisLootableItem);		}
		
	// only is cleared just after a successful send, so the items reach the inventory once per
	// opening. If MoveControl is missing, the send is retried on the next opening.
	if(only) {// this only (prevent doule add inventory 
		mc=GameObject	. Find("MoveControl");	
		if(mc!=null)
		{
		  mc.SendMessage("GetPick",contentArray,SendMessageOptions.DontRequireReceiver);		
		  only=false;	
		}
	}//only
		lootWindowOpen = false; //maybe no need do
       	lootWindowOpen = true;// show inventory window
StartCoroutine(TestDistance());

	} // Loot
		
	
public virtual	void  UpdateContentArray ( InventoryItem[]  newContentArray  )   
		{
			contentArray = newContentArray;
		} 
		
public virtual	void  LootWindowClosed () {
			// we call this function when X is clicked
			// clicking X automatically closes inventory window.
		
			lootWindowOpen = false;
	}
	



	/// <summary>
	/// Returns the nearest Player-tagged object, or null if there is none. Squared distances give
	/// the same ordering and avoid square roots.
	/// </summary>
	public virtual	GameObject  FindClosestEnemy () {
	
         GameObject[]	objecs = null;
		 objecs = GameObject.FindGameObjectsWithTag("Player");
		GameObject closest=null ;
			float distance = Mathf.Infinity;
			var position =transform.position;
			Vector3 diff;
			float curDistance;
			foreach ( GameObject	go  in 	objecs ) {
				diff = (go	. transform	. position - position	);
				 curDistance = diff.sqrMagnitude;
				if (curDistance <	distance	) {
					closest = go;
					distance = curDistance;
				}
			}
			return closest;
		}

	  
	public virtual	void  Main () {}
	} // LootableObject

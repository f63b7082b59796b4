/*
 * Builds random loot as InventoryItem arrays, each item filled by the Inventorymaker on the same
 * GameObject from a numeric item ID. Awake reads a stored level into cslevel. The Make and Sell
 * methods build a six-digit ID from that level and random digits into the shared ItemID field.
 * Each New*Content method sets ItemID right before passing it to FindItem.
 */
using UnityEngine;
using System;

[Serializable]
public class LootTable : MonoBehaviour
{


		public InventoryItem[] lootArray;
		private Inventorymaker Maker;
		public int ItemID;
		private InventoryItem invm;
	private int cslevel=1;
	string levelstring;
		
	
		public		  void 	Awake () {
		int SlectP=PlayerPrefs.GetInt("SelectP");
	// The key is the selected slot number joined to "Chalv"; a stored 5 gives 3, while the default
	// 1 gives -1 and is raised to 1 below.
	cslevel=	PlayerPrefs.GetInt(SlectP+"Chalv",1)-2;
				if(cslevel<1)
				cslevel=1;

			// GetComponent only searches this GameObject, so Inventorymaker must sit beside
			// LootTable.
			Maker = (Inventorymaker)GetComponent(typeof(Inventorymaker));
		}
		
public virtual		InventoryItem[] NewLootContent (LootableObject thisLootableItem) {
			
	// Integer Random.Range excludes its upper bound, so Range(1, 2) returns 1 and the array holds
	// one item.
	InventoryItem[] lootArray = new InventoryItem[UnityEngine.Random.Range(1, 2)];
	
			// run through all items in the array
			for (int i = 0; i < lootArray.Length; i++) {
				InventoryItem newItem = new InventoryItem();
				
				MakeItemID();
				newItem = Maker.FindItem(ItemID,newItem);
			
						
				lootArray[i] = newItem;
			}		
		
			return lootArray;
	}

public virtual InventoryItem[] NewPickContent (int id) {
			
	InventoryItem[] lootArray = new InventoryItem[UnityEngine.Random.Range(1, 2)];
	
			// run through all items in the array
			for (int i = 0; i < lootArray.Length; i++) {
				InventoryItem newItem = new InventoryItem();
				
				if(id<10)
				MakeItemID2();
				else
				MakeItemID();
			if(id==1||id==11)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+"1"+ItemID.ToString().Substring(2, 4));
				else if(id==2||id==12)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+UnityEngine.Random.Range(2, 4)+ItemID.ToString().Substring(2, 4));
				else if(id==4||id==14)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+"4"+ItemID.ToString().Substring(2, 4));
				else if(id==5||id==15)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+"5"+ItemID.ToString().Substring(2, 4));
				else if(id==6||id==16)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+"6"+ItemID.ToString().Substring(2, 4));
				else if(id==7||id==17)
				ItemID=int.Parse(	ItemID.ToString().Substring(0,1)+"7"+ItemID.ToString().Substring(2, 4));
				
				newItem = Maker.FindItem(ItemID,newItem);
			
						
				lootArray[i] = newItem;
			}		
		
			return lootArray;
	}





		
public virtual InventoryItem[] NewPickContentHelp (int id) {
			
	InventoryItem[] lootArray = new InventoryItem[UnityEngine.Random.Range(1, 2)];
	
			// run through all items in the array
			for (int i = 0; i < lootArray.Length; i++) {
				InventoryItem newItem = new InventoryItem();
				
				ItemID=160133;
				
				newItem = Maker.FindItem(ItemID,newItem);
			
						
				lootArray[i] = newItem;
			}		
		
			return lootArray;
	}
		

		
public virtual InventoryItem[] NewPickContentShuiJing (int id) {
			
	InventoryItem[] lootArray = new InventoryItem[UnityEngine.Random.Range(1, 2)];
	
			// run through all items in the array
			for (int i = 0; i < lootArray.Length; i++) {
				InventoryItem newItem = new InventoryItem();
				
				// Appends "133" to id as text, so id 16 gives 16133.
				ItemID=int.Parse(id.ToString()+"133");
				
				newItem = Maker.FindItem(ItemID,newItem);
			
						
				lootArray[i] = newItem;
			}
			print("shui jing ===========");
		
			return lootArray;
	}
		

public virtual void MakeItemID()
			{
				// The level offset is 0 to 2 and is zero-padded to two characters, so cslevel 3
				// plus 1 gives "04".
				int allLevel=cslevel+UnityEngine.Random.Range(0, 3);
				if(allLevel<10)
				{levelstring="0"+allLevel;}
				else
				{levelstring=allLevel.ToString();}
			// "1", a digit 1 to 7, the level, then two digits 0 to 3; digit 5 with 2 and 3 gives
			// 150423.
			ItemID=int.Parse("1"+UnityEngine.Random.Range(1,8)+levelstring+UnityEngine.Random.Range(0, 4)+UnityEngine.Random.Range(0, 4));
			}

public virtual void MakeItemID2()
			{
				int allLevel=cslevel+UnityEngine.Random.Range(0, 3);
				if(allLevel<10)
				{levelstring="0"+allLevel;}
				else
				{levelstring=allLevel.ToString();}
			// Same layout as MakeItemID, but the last two digits are 4 to 6.
			ItemID=int.Parse("1"+UnityEngine.Random.Range(1,8)+levelstring+UnityEngine.Random.Range(4, 7)+UnityEngine.Random.Range(4,7));
			}



	
public virtual void SellItemID()
			{
				int allLevel=cslevel+UnityEngine.Random.Range(0, 3);
				if(allLevel<10)
				{levelstring="0"+allLevel;}
				else
				{levelstring=allLevel.ToString();}
			// Same layout, but the last two digits are 7 to 9.
			ItemID=int.Parse("1"+UnityEngine.Random.Range(1,8)+levelstring+UnityEngine.Random.Range(7, 10)+UnityEngine.Random.Range(7, 10));
			}


	public virtual	void  Main () {}

}

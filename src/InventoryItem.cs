using System;
using UnityEngine;




/// <summary>
/// Plain serializable data for one item. LootTable fills it through Inventorymaker.FindItem.
/// </summary>
[Serializable]
public class InventoryItem	 {
	/*
	Save_Load script wont know about this, since its not a monobehaviour. 
	This class only contains fields related to each item.
	*/

	public	int	itemID	;              //rand id
	public	string	itemName	;          //name
	public	GameObject	itemmodle1	;
	public	GameObject	itemmodle2	;	 //m prefab	
	public	int	itemLevel	;            //level
	public	int	itemAmmont	;          //ammont
	public	int	itemQuality	;          //quality	
	public	SlotType	slotType	;//type in xiang
	public	WeaponType	weaponType	;//type iund sc	
	public	GameObject	EZicon	;//ui icon
	
}

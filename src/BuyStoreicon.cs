/*
 * A click on this object sets the linked store's selected id to this icon's id.
 */
using UnityEngine;

public class BuyStoreicon : MonoBehaviour {
	public int id;
	public BuyStore BS;
	public BuyStoreicon(){}
	
	public virtual void  Update (){
	}

	public void  OnMouseDown (){
		if(BS != null)BS.downid = id;
	}

	public void  Main (){
	}
}

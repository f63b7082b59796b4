/*
 * A trigger that opens the LootableObject's box when the local hero enters and closes it when that
 * hero leaves.
 */
using UnityEngine;

[System.Serializable]
public class xiangzi :MonoBehaviour{
	
PrivateStatus	PS;
private int Selid;
public LootableObject LTO;

public virtual void Start(){
	
	Selid=PlayerPrefs.GetInt("SelectP");
}
public virtual void Update(){
	
	}

public virtual void OnTriggerEnter(Collider other){
	if(other.tag=="Player"){
		
	PS=other.GetComponent(typeof (PrivateStatus))as PrivateStatus;
	// Both network ownership and a SelectID equal to the saved SelectP are needed, so remote
	// players and other heroes don't toggle the box.
	if(PS!=null&&PS.networkView.isMine&&PS.SelectID==Selid)
	LTO.OpenXiangzi();
	}
}

public virtual void OnTriggerExit(Collider other){
		if(other.tag=="Player"){
	PS=other.GetComponent(typeof (PrivateStatus))as PrivateStatus;
	if(PS!=null&&PS.networkView.isMine&&PS.SelectID==Selid)	
	LTO.CloseXiangzi();
	}
	}

	public virtual void Main () {}
}

/*
 * A trigger zone for the local hero, meaning a player whose SelectID equals the saved SelectP. On
 * entry, it points every cached zhayao's ShiTou at par and calls ZYC.show; on exit, it clears them
 * and calls ZYC.exit.
 */
using UnityEngine;

[System.Serializable]
public class ShiKuai :MonoBehaviour{

private PrivateStatus	PS;
private int Selid;

private	zhayao[]	ZY;
public	 BombtongShikuai par;

public	 ZhaYaoControl ZYC;

	

public virtual void Start()
{
	ZYC=FindObjectOfType(typeof(ZhaYaoControl)) as ZhaYaoControl;
		
	Selid=PlayerPrefs.GetInt("SelectP");
}

public virtual void Update()
{
	
}

public virtual void OnTriggerEnter(Collider other){
	if(other.tag=="Player"){
		
	FindP(other.gameObject);
	// Heroes with another SelectID, and players without PrivateStatus, are ignored.
	if(PS!=null&&PS.SelectID==Selid){
	print(ZY);
	for(int a=0;a<ZY.Length;a++)
	if(ZY[a]!=null)
	ZY[a].ShiTou=par;
	
	ZYC.show();
	}
	}
}

public virtual void OnTriggerExit(Collider other){
		if(other.tag=="Player"){
		FindP(other.gameObject);
		if(PS!=null&&PS.SelectID==Selid){
		for(int a=0;a<ZY.Length;a++)
		if(ZY[a]!=null)
		ZY[a].ShiTou=null;
	ZYC.exit();
	}
	}
	}
/// <summary>
/// The zhayao list is gathered only on first use, so zhayao created later are not included. PS is
/// refreshed on every call.
/// </summary>
public virtual void FindP(GameObject obj){
	PS=obj.GetComponent(typeof(PrivateStatus))as PrivateStatus;
	if(ZY==null)
	ZY=FindObjectsOfType(typeof(zhayao))as zhayao[];
	}

public virtual void Main () {}
}

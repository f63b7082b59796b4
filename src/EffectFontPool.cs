/*
 * Pools objects that display a score string. Awake builds one GameObjectPool per EffectSSS entry.
 * SpawnEffect takes an instance near a transform, hands the string to its EZScore, parents it, and
 * returns it to the pool after dtime seconds.
 */
using UnityEngine;
using System.Collections;
 
 
 

[System.Serializable]
public class EffectSSS{
	public GameObjectPool effectPool;
	public GameObject effectprefab;
	public int cache;
	public bool parents;
	public float dtime;
	public float offsetup;
	public float offsetforward;	
}

[System.Serializable]
public class EffectFontpool : MonoBehaviour {
   public EffectSSS[] EffectP;
	private EZScore EZS;

    public void Awake ()
    {
        for(int i =0;i<EffectP.Length;i++)  
        {
			// Passes cache*2 to the pool, for example 10 for a cache of 5, then prepopulates cache
			// instances.
			EffectP[i].effectPool = new GameObjectPool(EffectP[i].effectprefab, EffectP[i].cache * 2, InitializeGameObject, false);
        	EffectP[i].effectPool.PrePopulate(EffectP[i].cache);
        }

    }

    public void InitializeGameObject (GameObject target)
    {
       

    }

    public IEnumerator SpawnEffect (int i,Transform spawnP,string score) {
        // Starts at spawnP and shifts offsetup units along its local up and offsetforward units
        // along its local forward.
        Vector3 spawnPoint = spawnP.transform.position  + spawnP.transform.up *  EffectP[i].offsetup+spawnP.transform.forward*EffectP[i].offsetforward;
        Quaternion spawnRotation = spawnP.transform.rotation;	

        GameObject newEffect = EffectP[i].effectPool.Spawn(spawnPoint, spawnRotation);
        if(newEffect != null)
        {
        EZS=(EZScore)newEffect.gameObject.GetComponent(typeof(EZScore));
	    EZS.setx(score);
		}
		if(newEffect)
		if(EffectP[i].parents==true)
        newEffect.transform.parent=spawnP.transform;
        else
            newEffect.transform.parent=transform;
		

        yield return new WaitForSeconds (EffectP[i].dtime);
   
		
	  // An instance parented to spawnP is moved back under the pool before it is unspawned.
	  if(EffectP[i].parents==true && newEffect)
        newEffect.transform.parent=transform;

        UnspawnEffect (i,newEffect);
        
    }
    
    
    

    //Unspawns a gameobject given an object to unspawn    
    public void UnspawnEffect (int i,GameObject obj) 
    {
        EffectP[i].effectPool.Unspawn (obj);
        
    }
}

/*
 * Pools reusable effect objects, one pool per EffectSS entry, each set up in Awake from its prefab
 * and cache count. SpawnEffect places an instance at an offset from a transform, using that
 * transform's rotation. It parents the instance to the transform or to this pool according to
 * parents, waits dtime seconds, and returns it to the pool, so it must run as a coroutine.
 */
using UnityEngine;
using System.Collections;
 
 
 

[System.Serializable]
public class EffectSS{
	public GameObjectPool effectPool;
	public GameObject effectprefab;
	public int cache;
	public bool parents;
	public float dtime;
	public float offsetup;
	public float offsetforward;	
	
}

[System.Serializable]
public class EffectGamepool : MonoBehaviour {
   public EffectSS[] EffectP;
	

    public void Awake ()
    {
        for(int i =0;i<EffectP.Length;i++)  
        {
			EffectP[i].effectPool = new GameObjectPool(EffectP[i].effectprefab, EffectP[i].cache * 2, InitializeGameObject, false);
        	EffectP[i].effectPool.PrePopulate(EffectP[i].cache);
        }

    }

    public void InitializeGameObject (GameObject target)
    {
       

    }

    public IEnumerator SpawnEffect (int i,Transform spawnP) {
        Vector3 spawnPoint = spawnP.transform.position  + spawnP.transform.up *  EffectP[i].offsetup+spawnP.transform.forward*EffectP[i].offsetforward;
        Quaternion spawnRotation = spawnP.transform.rotation;

        GameObject newEffect = EffectP[i].effectPool.Spawn(spawnPoint, spawnRotation);

		// In these nested ifs the else pairs with the parents test, so a null spawn skips
		// parenting entirely.
		if(newEffect)
		if(EffectP[i].parents==true)
        newEffect.transform.parent=spawnP.transform;
        else
            newEffect.transform.parent=transform;
		

        yield return new WaitForSeconds (EffectP[i].dtime);
   
		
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

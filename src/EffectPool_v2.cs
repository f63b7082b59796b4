/*
 * Pools objects that receive HP values, one pool per EffectSSSs entry, built in Awake like the
 * other effect pools. Each SpawnEffect copies the HP range, height and level into the shared
 * hpObj. It then points the spawned EZxuetiao at the spawn transform, starts its setx coroutine,
 * and unspawns the object after dtime seconds. The overload that takes an EnemyDamage also stores
 * that EZxuetiao in enemyD.EZxt. Every spawn reuses the one hpObj instance, so its fields hold the
 * values of the latest spawn.
 */
using UnityEngine;
using System.Collections;
 
 
 

[System.Serializable]
public class EffectSSSs{
	public GameObjectPool effectPool;
	public GameObject effectprefab;
	public int cache;
	public bool parents;
	public float dtime;
	public float offsetup;
	public float offsetforward;	
}

/// <summary>
/// Holds the values handed to EZxuetiao.setx: mi and ma from minHP and maxHP, gao from shengao, lv
/// from the level, and rot.
/// </summary>
[System.Serializable]
public class classHP {
	public float mi;
	public float ma;
	public Quaternion rot;
	public float gao;
	public int lv;
}

[System.Serializable]
public class EffectXuetiaopool : MonoBehaviour {
   public classHP hpObj;
   public EffectSSSs[] EffectP;
	private EZxuetiao ezx;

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

    public IEnumerator SpawnEffect (int i,Transform spawnP, int minHP, int maxHP, float shengao,int lv,EnemyDamage enemyD) {
        Vector3 spawnPoint = spawnP.transform.position  + spawnP.transform.up *  EffectP[i].offsetup+spawnP.transform.forward*EffectP[i].offsetforward;
        Quaternion spawnRotation = spawnP.transform.rotation;

        GameObject newEffect = EffectP[i].effectPool.Spawn(spawnPoint, spawnRotation);
        
        
        if(newEffect != null)
        {
			// Rotation is reset to identity before it is copied into hpObj.rot, so rot is always
			// Quaternion.identity here.
			newEffect.transform.rotation=Quaternion.identity;
			this.hpObj.mi=minHP;
			this.hpObj.ma=maxHP;
			this.hpObj.gao=shengao;
			this.hpObj.rot=newEffect.transform.rotation;
			this.hpObj.lv=lv;
			enemyD.EZxt=(EZxuetiao)newEffect.GetComponent(typeof(EZxuetiao));
			ezx=(EZxuetiao)newEffect.gameObject.GetComponent(typeof(EZxuetiao));
	        ezx.par=spawnP;
	        ezx.StartCoroutine( ezx.setx(this.hpObj));
	        // StartCoroutine runs setx up to its first yield before xx and xuetiaoPool are set to
	        // the entry index and this pool.
	        ezx.xx=i;
	        ezx.xuetiaoPool=this;
		}
		if(newEffect)
		if(EffectP[i].parents==true)
        newEffect.transform.parent=spawnP.transform;
        else
            newEffect.transform.parent=transform;
		

        yield return new WaitForSeconds (EffectP[i].dtime);
   
		
	  // Moves an object still parented under spawnP back to the pool before returning it.
	  if(EffectP[i].parents==true && newEffect)
        newEffect.transform.parent=transform;

        UnspawnEffect (i,newEffect);
        
    }
    
    
    
    /// <summary>
    /// Same as the overload above, except that it writes nothing to an EnemyDamage.
    /// </summary>
    public IEnumerator SpawnEffect (int i,Transform spawnP, int minHP, int maxHP, float shengao,int lv) {
        Vector3 spawnPoint = spawnP.transform.position  + spawnP.transform.up *  EffectP[i].offsetup+spawnP.transform.forward*EffectP[i].offsetforward;
        Quaternion spawnRotation = spawnP.transform.rotation;

        GameObject newEffect = EffectP[i].effectPool.Spawn(spawnPoint, spawnRotation);
        
        
        if(newEffect != null)
        {
			newEffect.transform.rotation=Quaternion.identity;
			this.hpObj.mi=minHP;
			this.hpObj.ma=maxHP;
			this.hpObj.gao=shengao;
			this.hpObj.rot=newEffect.transform.rotation;
			this.hpObj.lv=lv;
			ezx=(EZxuetiao)newEffect.gameObject.GetComponent(typeof(EZxuetiao));
	        ezx.par=spawnP;
	        ezx.StartCoroutine( ezx.setx(this.hpObj));
	        ezx.xx=i;
	        ezx.xuetiaoPool=this;
		}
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

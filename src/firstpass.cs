/*
 * Enemy networking and lifecycle: clients follow the server's enemy movement through interpolation
 * with their own AI turned off, and the server handles spawning, despawning and respawning. A
 * player entering a SpawnMonster trigger network-instantiates one enemy, links it to a SpawnSub
 * and a SpawnObjDes, and starts a cooldown. SpawnSub counts players in its area and sends Back to
 * the enemy when the last one leaves. SpawnObjDes has SpawnMonster destroy the enemy while an
 * Enemy-tagged collider stays in its trigger. bossRandom picks the spawn prefab, bossRespawn
 * periodically plays effects or spawns enemy pairs, and destroybody rolls drops before removing a
 * corpse.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class MonsterNetInit : MonoBehaviour
{
    private NetworkInterpolatedTransform interpolation;

    public virtual void Start()
    {
        // On the server, local AI moves the enemy, so interpolation is off. On a client, the AI
        // scripts are off and interpolation is on. When neither server nor client, nothing
        // changes.
        interpolation = (NetworkInterpolatedTransform)GetComponent("NetworkInterpolatedTransform");
        if (Network.isServer)
            interpolation.enabled = false;
        else if (Network.isClient)
        {
            // Each AI type is checked on its own, because a monster may carry any subset of them.
            // A missing component converts to false through Unity's object-to-bool conversion.
            if ((EnemyXiaobing)GetComponent(typeof(EnemyXiaobing)))
                ((EnemyXiaobing)GetComponent(typeof(EnemyXiaobing))).enabled = false;
            if ((magicAI)GetComponent(typeof(magicAI)))
                ((magicAI)GetComponent(typeof(magicAI))).enabled = false;
            if ((EnemyBoss)GetComponent(typeof(EnemyBoss)))
                ((EnemyBoss)GetComponent(typeof(EnemyBoss))).enabled = false;
            if ((EnemyBoss1)GetComponent(typeof(EnemyBoss1)))
                ((EnemyBoss1)GetComponent(typeof(EnemyBoss1))).enabled = false;
            interpolation.enabled = true;
        }
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class SkillPar : MonoBehaviour
{
    public GameObject par;

    public virtual void Start()
    {
        par = GameObject.Find("SkillPOSn");
        // Needs an active object named SkillPOSn in the scene. This object becomes its child and
        // sits one unit back along its local z.
        transform.parent = par.gameObject.transform;
        transform.localPosition = new Vector3(0, 0, -1);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class SpawnMonster : MonoBehaviour
{
    public bool pp;
    public GameObject enemyPrefab;
    public GameObject currentEnemy;
    public int reloadtime;
    public GameObject sphere;
    public SpawnSub ss;
    public EnemyDamage Ex;
    public SpawnObjDes So;
    public GameObject ObjDes;
    public string gizmoName;

    public SpawnMonster()
    {
        pp = true;
        // reloadtime is in seconds and is read by Cooldown's WaitForSeconds.
        reloadtime = 120;
    }

    public virtual void Start()
    {
        pp = true;
        // sphere and ObjDes must be set in the inspector. Their components are cached so the spawn
        // trigger can arm them.
        ss = (SpawnSub)sphere.GetComponent("SpawnSub");
        So = (SpawnObjDes)ObjDes.GetComponent("SpawnObjDes");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Spawns only while enabled (levelcontrol turns it off below level 10), on the server, off
        // cooldown, and when no enemy from this spawner is alive.
        if (other.tag == "Player" && pp && enabled && Network.isServer && currentEnemy == null)
        {
            currentEnemy = (GameObject)Network.Instantiate(enemyPrefab, transform.position, transform.rotation, 0);
            // The integer Range gives a yaw from -90 to 89 degrees, because the upper bound is
            // excluded.
            currentEnemy.transform.eulerAngles = new Vector3(0, UnityEngine.Random.Range(-90, 90), 0);
            // Arms SpawnObjDes so it starts calling Des, and gives SpawnSub the live instance it
            // will send Back to.
            So.shanchu = true;
            StartCoroutine(Cooldown());
            ss.enemyPrefab = currentEnemy;
        }
    }

    /// <summary>
    /// Only acts on the enemy this spawner created, and only when its EnemyDamage has canAtk false.
    /// It then clears SpawnSub's reference, allows spawning at once, and disarms SpawnObjDes.
    /// </summary>
    public virtual void Des()
    {
        if (currentEnemy != null)
        {
            Ex = (EnemyDamage)currentEnemy.GetComponent(typeof(EnemyDamage));
            if (!Ex.canAtk && Network.isServer && currentEnemy != null)
            {
                Network.Destroy(currentEnemy);
                ss.enemyPrefab = null;
                pp = true;
                So.shanchu = false;
            }
        }
    }

    public virtual IEnumerator Cooldown()
    {
        pp = false;
        yield return new WaitForSeconds(reloadtime);
        pp = true;
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, gizmoName + ".psd");
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class SpawnObjDes : MonoBehaviour
{
    public GameObject Parent;
    public SpawnMonster SpawnM;
    public bool shanchu;

    public virtual void Start()
    {
        SpawnM = (SpawnMonster)Parent.GetComponent(typeof(SpawnMonster));
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Any Enemy-tagged collider triggers the check, not only this spawner's enemy. Des itself
        // tests currentEnemy.
        if (other.tag == "Enemy" && shanchu)
            SpawnM.Des();
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class SpawnSub : MonoBehaviour
{
    public GameObject enemyPrefab;
    public GameObject Parent;
    public SpawnMonster SpawnM;
    /// <summary>
    /// Counts Player colliders inside the trigger. Because enters and exits pair up, it returns to
    /// 0 only when every player has left.
    /// </summary>
    public int num;

    public virtual void Start()
    {
        num = 0;
        SpawnM = (SpawnMonster)Parent.GetComponent("SpawnMonster");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            num++;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            num--;
            // enemyPrefab holds the spawned instance set by SpawnMonster, not a prefab.
            // DontRequireReceiver avoids an error if nothing handles Back. Setting pp skips the
            // remaining cooldown, but SpawnMonster still won't spawn while currentEnemy is
            // non-null.
            if (enemyPrefab != null && num == 0 && Network.isServer)
            {
                enemyPrefab.SendMessage("Back", transform, SendMessageOptions.DontRequireReceiver);
                SpawnM.pp = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class bossRandom : MonoBehaviour
{
    public GameObject[] enemyPrefabs;
    private SpawnMonster SpawnM;

    public virtual void Awake()
    {
        SpawnM = (SpawnMonster)GetComponent("SpawnMonster");
    }

    public virtual void Start()
    {
        // The integer Range never returns Length, so every index is reachable. The array needs at
        // least one entry.
        SpawnM.enemyPrefab = enemyPrefabs[UnityEngine.Random.Range(0, enemyPrefabs.Length)];
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class bossRespawn : MonoBehaviour
{
    public int reloadtime;
    /// <summary>
    /// An index into the effect pool passed to SpawnEffect, not an object reference.
    /// </summary>
    public int EffectPrefab;
    public Transform EnemyPrefab;
    private EffectGamepool gamePool;
    private bool ready;

    public bossRespawn()
    {
        reloadtime = 30;
        ready = true;
    }

    public virtual IEnumerator Start()
    {
        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        // Offsets the start by 0 to 1 second. Each cycle then waits reloadtime. Both
        // sub-coroutines are awaited, so ready is true again before Rebuld runs. With the
        // defaults, a cycle takes about 30 + 2 + 2 = 34 s.
        yield return new WaitForSeconds(UnityEngine.Random.value);
        while (true)
        {
            yield return new WaitForSeconds(reloadtime);
            // Only the server runs the cycle; its RPCs reach every peer. An EffectPrefab of 0
            // means no effect is spawned.
            if (EffectPrefab != 0 && Network.isServer)
                yield return StartCoroutine(Reload());
            if (EnemyPrefab && Network.isServer)
                yield return StartCoroutine(Rebuld());
        }
    }

    public virtual IEnumerator Reload()
    {
        // Clearing ready blocks a second effect or rebuild for 2 s after one is sent.
        if (ready)
        {
            ready = false;
            // RPCMode.All runs Reloads on every peer, including the server. Each peer spawns the
            // effect from its own pool, which needs a NetworkView on this object.
            networkView.RPC("Reloads", RPCMode.All);
            yield return new WaitForSeconds(2);
            ready = true;
            yield break;
        }
    }

    [UnityEngine.RPC()]
    public virtual void Reloads()
    {
        // gamePool is set in Start on each peer, so Start must have run before the RPC arrives.
        gamePool.StartCoroutine(gamePool.SpawnEffect(EffectPrefab, transform));
    }

    public virtual IEnumerator Rebuld()
    {
        if (ready)
        {
            ready = false;
            // The server's Network.Instantiate brings the pair to every peer.
            networkView.RPC("Rebulds", RPCMode.Server);
            yield return new WaitForSeconds(2);
            ready = true;
            yield break;
        }
    }

    [UnityEngine.RPC()]
    public virtual void Rebulds()
    {
        // Spawns one enemy 2 or 3 units to the right and one 2 or 3 units to the left, because the
        // integer Range excludes 4.
        Network.Instantiate(EnemyPrefab, transform.position + transform.right * UnityEngine.Random.Range(2, 4), transform.rotation, 0);
        Network.Instantiate(EnemyPrefab, transform.position - transform.right * UnityEngine.Random.Range(2, 4), transform.rotation, 0);
    }

    public virtual void Main()
    {
    }
}
[Serializable]
public class destroybody : MonoBehaviour
{
    private Transform dropped;
    private EffectGamepool gamePool;
    private PickupGamepool PickPool;

    public virtual IEnumerator Start()
    {
        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        PickPool = UnityEngine.Object.FindObjectOfType(typeof(PickupGamepool)) as PickupGamepool;
        yield return new WaitForSeconds(0.5f);
        // roll is 0–99. Below 30 (30%), a second 0–69 roll above LevelStatus.leve gives pickup
        // 1–2, otherwise 4–5. Example: with leve 20 and a second roll of 45, 45 > 20 picks from
        // 1–2. Above 90 (91–99, 9%), the result is pickup 4 or 6–7. A higher leve makes the second
        // branch likelier, and it always wins at 69 or more.
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll < 30)
            if (UnityEngine.Random.Range(0, 70) > LevelStatus.leve)
                PickPool.StartCoroutine(PickPool.SpawnPickup(UnityEngine.Random.Range(1, 3), transform));
            else
                PickPool.StartCoroutine(PickPool.SpawnPickup(UnityEngine.Random.Range(4, 6), transform));
        if (roll > 90)
            if (UnityEngine.Random.Range(0, 70) > LevelStatus.leve)
                PickPool.StartCoroutine(PickPool.SpawnPickup(4, transform));
            else
                PickPool.StartCoroutine(PickPool.SpawnPickup(UnityEngine.Random.Range(6, 8), transform));
        // An independent 4% chance (96–99) of pickup 8.
        if (UnityEngine.Random.Range(0, 100) > 95)
            PickPool.StartCoroutine(PickPool.SpawnPickup(8, transform));
        // These two spawns happen on every death.
        PickPool.StartCoroutine(PickPool.SpawnPickup(2, transform));
        gamePool.StartCoroutine(gamePool.SpawnEffect(15, transform));
        // A 4% chance of a pickup from 16–20, skipped in scenes with build index 28 or 29.
        if (UnityEngine.Random.Range(0, 100) > 95 && UnityEngine.Application.loadedLevel != 28 && UnityEngine.Application.loadedLevel != 29)
            PickPool.StartCoroutine(PickPool.SpawnPickup(UnityEngine.Random.Range(16, 21), transform));
        yield return new WaitForSeconds(5);
        int i = 0;
        // After 5 s, the body stops colliding with every ground-tagged collider, and the object is
        // removed 1 s later.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("ground");
        for (int count = gameObjects.Length; i < count; i++)
            Physics.IgnoreCollision(collider, gameObjects[i].collider);
        Destroy(gameObject, 1);
    }

    public virtual void Main()
    {
    }
}

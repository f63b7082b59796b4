/*
 * Plays a boss's death sequence: it slows the time scale, spawns pooled effects and a randomized
 * set of pickups, and adds special drops when the saved quest step and loaded level match. It then
 * restores normal speed. After a further wait it stops the body colliding with ground-tagged
 * objects, spawns a final effect and pickup, and destroys the object a second later. Everything
 * runs in one Start coroutine, and the effect and pickup pools must already be in the scene when
 * it begins.
 */
using UnityEngine;
using System.Collections;
using System;
[Serializable]
public class destroybossbody : MonoBehaviour
{
    private Transform dropped;
    private EffectGamepool gamePool;
    private PickupGamepool PickPool;
    /// <summary>
    /// Each flag is set per instance and turns on one of the conditional drops below. The flags are
    /// checked independently, so one death can produce several drops.
    /// </summary>
    public bool MainTask905002;
    public bool MainTask907002;
    public bool MainTask908002;
    public bool MainTask9090031;
    public bool MainTask9090032;
    public bool MainTask9090033;
    public bool MainTask9090034;


    public bool MainTask910002;
    public bool MainTask910004;

    private int Selid; //difficultyp
    private string questKey;

    public virtual IEnumerator Start()
    {
        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        PickPool = UnityEngine.Object.FindObjectOfType(typeof(PickupGamepool)) as PickupGamepool;
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(30, transform));
        // Slow motion is applied only when the game is at normal speed, but the restore below
        // always sets the scale back to 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0.5f;
        }
        // WaitForSeconds runs on scaled time, so at 0.5 scale this lasts about one real second.
        yield return new WaitForSeconds(0.5f);
        // Random.Range with ints excludes the top value, so the roll is 0 to 69. With leve 10 the
        // threshold is 35, so 34 of 70 rolls pick the 1 to 3 band and the rest pick 4 to 7.
        if (UnityEngine.Random.Range(0, 70) > LevelStatus.leve + 25)
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(UnityEngine.Random.Range(1, 4), transform));
        }
        else
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(UnityEngine.Random.Range(4, 8), transform));
        }
        // Rolls of 51 to 99 pass, a 49 in 100 chance.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(8, transform));
        }
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(16, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(5, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(5, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(2, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(5, transform));
        // Range(9, 15) picks a type from 9 to 14.
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(UnityEngine.Random.Range(9, 15), transform));

        Selid = PlayerPrefs.GetInt("SelectP"); //难度
        // Progress is stored per difficulty; for example, Selid 2 reads the key MainTask2. A
        // missing key reads as 0 below, which matches no step.
        questKey = ("MainTask") + Selid;


        if (MainTask905002)    //当任务进行到E达到掉落条件时产生特殊掉落
            if (PlayerPrefs.GetInt(questKey, 0) == 905002 && Application.loadedLevel == 12)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(21, transform));
            }

        if (MainTask907002)    //当任务进行到F达到掉落条件时产生特殊掉落
            if (PlayerPrefs.GetInt(questKey, 0) == 907002 && Application.loadedLevel == 6)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(22, transform));
            }
        if (MainTask908002)    //当任务进行到G达到掉落条件时产生特殊掉落
            if (PlayerPrefs.GetInt(questKey, 0) == 908002 && Application.loadedLevel == 30)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(23, transform));
            }

        // These four drops need the step to have reached at least 910002 in level 31. Each one
        // stays off once its own saved flag is nonzero.
        if (MainTask9090031)
            if (PlayerPrefs.GetInt(questKey, 0) >= 910002 && Application.loadedLevel == 31 && PlayerPrefs.GetInt("heishuijing1", 0) == 0)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(25, transform));
            }
        if (MainTask9090032)
            if (PlayerPrefs.GetInt(questKey, 0) >= 910002 && Application.loadedLevel == 31 && PlayerPrefs.GetInt("heishuijing2", 0) == 0)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(26, transform));
            }
        if (MainTask9090033)
            if (PlayerPrefs.GetInt(questKey, 0) >= 910002 && Application.loadedLevel == 31 && PlayerPrefs.GetInt("heishuijing3", 0) == 0)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(27, transform));
            }
        if (MainTask9090034)
            if (PlayerPrefs.GetInt(questKey, 0) >= 910002 && Application.loadedLevel == 31 && PlayerPrefs.GetInt("heishuijing4", 0) == 0)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(28, transform));
            }

        if (MainTask910002)    //当任务进行到G达到掉落条件时产生特殊掉落
            if (PlayerPrefs.GetInt(questKey, 0) >= 910002 && Application.loadedLevel == 27 && PlayerPrefs.GetInt("heianzhijian", 0) == 0)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(29, transform));
            }
        // Moves the stored step from 910005 to 910006, so this branch no longer matches on later
        // deaths.
        if (MainTask910004)
            if (PlayerPrefs.GetInt(questKey, 0) == 910005 && Application.loadedLevel == 31)
            {
                PlayerPrefs.SetInt(questKey, 910006);
                print("jie ju");
            }

        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;

        yield return new WaitForSeconds(5);
        int i = 0;
        // Five seconds after normal speed returns, the body ignores collisions with each
        // ground-tagged object found now. Objects tagged later are not affected.
        GameObject[] grounds = GameObject.FindGameObjectsWithTag("ground");
        for (int count = grounds.Length; i < count; i++)
        {
            Physics.IgnoreCollision(collider, grounds[i].collider);
        }
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(36, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(0, transform));
        UnityEngine.Object.Destroy(gameObject, 1);

    }
}

/*
 * Runs the same death sequence as the main boss body with a smaller fixed drop set. In level 29 it
 * first moves the quest from 902002 to 903001, looks up the help screen and quest NPC, and
 * notifies the NPC. When a help screen is present it receives helpboss twice: mid-sequence with
 * the configured values, then with false and 1 once destruction is scheduled. The pickup 0 bonus
 * is given only while a saved flag is unset.
 */
using UnityEngine;
using System.Collections;
using System;
[Serializable]
public class destroybossbodyHelp : MonoBehaviour
{
    private Transform dropped;
    private EffectGamepool gamePool;
    private PickupGamepool PickPool;

    public int num = 0;
    public bool help = false;
    public helpscreencontrol HSC;



    public bool JoyBool = false;
    public int Selid; //difficultyp
    public string t;


    public virtual IEnumerator Start()
    {
        // HSC is looked up only here, so in other levels the help calls run only if HSC was
        // assigned in the inspector.
        if (Application.loadedLevel == 29)
        {
            Selid = PlayerPrefs.GetInt("SelectP"); //难度
            t = ("MainTask") + Selid;
            int questStep = PlayerPrefs.GetInt(t, 0);

            if (questStep == 902002)
            {
                PlayerPrefs.SetInt(t, 903001);
            }
            yield return null;
            yield return null;

            HSC = (helpscreencontrol)UnityEngine.Object.FindObjectOfType(typeof(helpscreencontrol));
            maintasknpc MTK = (maintasknpc)UnityEngine.Object.FindObjectOfType(typeof(maintasknpc));
            if (MTK != null)
            {
                MTK.SendMessage("GetFuhao", SendMessageOptions.DontRequireReceiver);
            }
        }

        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
        PickPool = UnityEngine.Object.FindObjectOfType(typeof(PickupGamepool)) as PickupGamepool;
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(30, transform));
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0.5f;
        }
        yield return new WaitForSeconds(0.5f);
        if (UnityEngine.Random.Range(0, 70) > LevelStatus.leve + 25)
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(UnityEngine.Random.Range(1, 4), transform));
        }
        else
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(UnityEngine.Random.Range(4, 8), transform));
        }
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(8, transform));
        }
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(16, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(5, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(5, transform));
        PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(13, transform));
        yield return new WaitForSeconds(0.5f);
        // help stops this instance from showing the help screen twice.
        if (HSC != null && !(help))
        {
            help = true;
            HSC.helpboss(num, JoyBool, 0.3f);
        }
        yield return new WaitForSeconds(1);
        Time.timeScale = 1;
        yield return new WaitForSeconds(5);
        int i = 0;
        GameObject[] grounds = GameObject.FindGameObjectsWithTag("ground");
        for (int count = grounds.Length; i < count; i++)
        {
            Physics.IgnoreCollision(collider, grounds[i].collider);
        }
        gamePool.StartCoroutine_Auto(gamePool.SpawnEffect(36, transform));

        // The first death with the flag unset drops one pickup 0, plus a second one at 50 in 100
        // odds (rolls 0 to 49 pass). Later deaths drop none.
        if (PlayerPrefs.GetInt("helpxueshi", 0) == 0)
        {
            PlayerPrefs.SetInt("helpxueshi", 1);
            PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(0, transform));
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                PickPool.StartCoroutine_Auto(PickPool.SpawnPickup(0, transform));
            }
        }

        UnityEngine.Object.Destroy(gameObject, 1);
        // This still runs while the object exists, because the Destroy above is delayed one
        // second.
        if (HSC != null)
        {
            HSC.helpboss(num, false, 1);
        }

    }
}

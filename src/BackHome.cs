/*
 * Records where a trip started and sends the player back through this trigger. When the object is
 * enabled, it passes its child "intPiont" position to PlayerPre under TransmissionPoint and the
 * scene index to TransmissionLevel, which Gate reads later. After 300 seconds it clears
 * SpawnPrefab2.Gate. Touching the trigger sets Gate, stores 5 in Loaded, deletes "5LevelPoint" and
 * loads the LoadLevel scene.
 */
using UnityEngine;
using System.Collections;

public class BackHome : MonoBehaviour {
    
    Transform entryPoint;
    bool canplay = true;
    public lc mp;
    
    public void Awake()
    {
        entryPoint = transform.Find("intPiont");
    }
    
    public void Start() {
    
    }
    
    public void OnEnable()
    {
        // canplay stops later enables from overwriting the recorded point until a player has used
        // this trigger.
        if(canplay)
        {
            PlayerPre.SetVector3("TransmissionPoint",entryPoint.transform.position);
            PlayerPrefs.SetInt("TransmissionLevel",Application.loadedLevel);
            canplay = false;
            StartCoroutine(timeout());
        }
    }
    
    public void OnTriggerEnter(Collider other) {
        if((other.tag == "Player") && !other.attachedRigidbody)
        {
            other.SendMessage("GanBack", SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.DeleteKey(5+"LevelPoint");
            SpawnPrefab2.Gate = true;
            SpawnPrefab2.cooperdie = false;
            PlayerPrefs.SetInt("Loaded",5);
            if(mp == null)
            mp = (lc)FindObjectOfType(typeof(lc));
            PlayerPrefs.SetInt("isrand",PlayerPrefs.GetInt("RDnum"));
            Application.LoadLevel("LoadLevel");
            canplay =true;
        }
    }
    
    public IEnumerator timeout() {
        yield return new WaitForSeconds(300);
        SpawnPrefab2.Gate = false;
    }
}

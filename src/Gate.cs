/*
 * Returns the player to the point BackHome recorded. On a player trigger it reads
 * TransmissionPoint and TransmissionLevel, stores that point under "<level>LevelPoint" and
 * "RandomLevelPoint<RDnum>", clears SpawnPrefab2.Gate, and loads LoadLevel with Loaded set to the
 * recorded level.
 */
using UnityEngine;

public class Gate : MonoBehaviour {
        
    Transform entryPoint;
    
    public void Awake()
    {
        entryPoint = transform.Find("intPiont");
    }
    
    public void OnTriggerEnter(Collider other) {
        if((other.tag == "Player") && !other.attachedRigidbody)
        {
            other.SendMessage("GanBack", SendMessageOptions.DontRequireReceiver);
            var point = PlayerPre.GetVector3("TransmissionPoint");
            var loaded = PlayerPrefs.GetInt("TransmissionLevel");
            // For example, level 12 gives the key "12LevelPoint".
            PlayerPre.SetVector3(loaded+"LevelPoint",point);
            var floorKey = "RandomLevelPoint"+PlayerPrefs.GetInt("RDnum"); 
            PlayerPrefs.SetInt("RDxia",1);
            print(floorKey+"----------");
            PlayerPre.SetVector3(floorKey,point);
            SpawnPrefab2.Gate = false;
            PlayerPrefs.SetInt("Loaded",loaded);
            Application.LoadLevel("LoadLevel");
        }
    }
}

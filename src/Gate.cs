using UnityEngine;

/// <summary>
/// Return gate: takes the player back to the spot and scene that BackHome saved.
/// </summary>
public class Gate : MonoBehaviour {
        
    Transform pp;
    
    public void Awake()
    {
        pp = transform.Find("intPiont");
    }
    
    public void OnTriggerEnter(Collider other) {
        if((other.tag == "Player") && !other.attachedRigidbody)
        {
            other.SendMessage("GanBack", SendMessageOptions.DontRequireReceiver);
            var tp = PlayerPre.GetVector3("TransmissionPoint");
            var loaded = PlayerPrefs.GetInt("TransmissionLevel");
            // Sets the saved point as the spawn for the target scene and for the current random
            // floor, so whichever scene loads can place the player there.
            PlayerPre.SetVector3(loaded+"LevelPoint",tp);
            var op = "RandomLevelPoint"+PlayerPrefs.GetInt("RDnum"); 
            // Marks the arrival as a descent onto the floor.
            PlayerPrefs.SetInt("RDxia",1);
            print(op+"----------");
            PlayerPre.SetVector3(op,tp);
            SpawnPrefab2.Gate = false;
            PlayerPrefs.SetInt("Loaded",loaded);
            Application.LoadLevel("LoadLevel");
        }
    }
}

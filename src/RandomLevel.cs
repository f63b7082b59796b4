/*
 * Moves the player between floors numbered by RDnum. Start reads the floor into Level. Going down
 * saves a return point for the current floor and raises RDnum while Level is below 6. Going up
 * lowers RDnum until floor 0. In every case it sets Loaded and loads a random scene from 20 to 23.
 */
using UnityEngine;

public class RandomLevel : MonoBehaviour {
    
    public int Level;
    
    public Transform pp;
    
    public bool down;
    
    public string t;
    
    public void Awake() {
    }
    
    public void Start() {
        Level = PlayerPrefs.GetInt("RDnum");
    }
    
    public void OnTriggerEnter(Collider other) {
        if((other.tag == "Player") && !other.attachedRigidbody)
        {
        if(down)
        {
            other.SendMessage("GanBack", SendMessageOptions.DontRequireReceiver);
            // For example, RDnum 2 gives the key "RandomLevelPoint2".
            t = "RandomLevelPoint"+PlayerPrefs.GetInt("RDnum"); 
            PlayerPre.SetVector3(t,pp.transform.position);
            PlayerPrefs.SetInt("RDxia",0);
        }
        else
        {
            if(Level==0)
                PlayerPrefs.SetInt("RDxia",0);
            else
                PlayerPrefs.SetInt("RDxia",1); 
        }
        if(Application.loadedLevel==5)
            {
                for(var i =6;i<18;i++)
                {
                    t=i+"LevelPoint";
                    PlayerPrefs.DeleteKey(t);
                }
                PlayerPrefs.GetInt("RDxia",0);
            }
        
        // The first else belongs to if(Level<6) and the second to if(down). So going down at Level
        // 6 sets Loaded to 30, and going up at Level 0 sets Loaded to 8.
        if(down)
        if(Level<6)
        {
            PlayerPrefs.SetInt("RDnum",Level+1);
            PlayerPrefs.SetInt("Loaded",24);
        }else
        {
            PlayerPrefs.SetInt("Loaded",30);
        }else
        {
            if(Level>0)
            {
                PlayerPrefs.SetInt("RDnum",Level-1);
                PlayerPrefs.SetInt("Loaded",24);
            }else{
                PlayerPrefs.SetInt("Loaded",8);
            }
        }
        Application.LoadLevel(Random.Range(20,24));
        }
    }
}

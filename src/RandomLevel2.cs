/*
 * Works like RandomLevel with different limits. Going down raises RDnum while Level is below 12
 * and otherwise sets Loaded to 27. Going up lowers RDnum down to 0 and then sets Loaded to 12.
 * Every floor change uses Loaded 26. Unlike RandomLevel, it leaves RDxia unchanged.
 */
using UnityEngine;

public class RandomLevel2 : MonoBehaviour {
    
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
            t = "RandomLevelPoint"+PlayerPrefs.GetInt("RDnum"); 
            PlayerPre.SetVector3(t,pp.transform.position);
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
        
        // The first else pairs with if(Level<12) and the second with if(down). Example: going down
        // at Level 12 keeps RDnum and sets Loaded to 27.
        if(down)
        if(Level<12)
        {
            PlayerPrefs.SetInt("RDnum",Level+1);
            PlayerPrefs.SetInt("Loaded",26);
        }else
        {
            PlayerPrefs.SetInt("Loaded",27);
        }else
        {
            if(Level>0)
            {
                PlayerPrefs.SetInt("RDnum",Level-1);
                PlayerPrefs.SetInt("Loaded",26);
            }else{
                PlayerPrefs.SetInt("Loaded",12);
            }
        }
        Application.LoadLevel(Random.Range(20,24));
        }
    }
}

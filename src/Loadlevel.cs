/*
 * Exit trigger for a scene. It saves the entry point of the current scene under "<scene
 * index>LevelPoint", stores Level in Loaded and loads a random scene from 20 to 23, because
 * Random.Range excludes 24. When waiyu is set, the exit stays shut until the selected character's
 * MainTask value reaches 909002, and the trigger then raises that value to 909003.
 */
using UnityEngine;
using System.Collections;

public class Loadlevel : MonoBehaviour {
        
    public int Level;
    
    Transform entryPoint;
    static public bool canload;
    public  bool waiyu;
    
    public int Selid;
    public string t ;
    
    public void Awake()
    {
        canload=false;
        entryPoint = transform.Find("intPiont");
    }
    
    public IEnumerator OnTriggerEnter(Collider other) {
      if(waiyu){
      Selid=PlayerPrefs.GetInt("SelectP");
       t="MainTask"+Selid;
        // The task check runs for any collider, before the Player test, and the one-frame wait
        // comes before the write.
        if(PlayerPrefs.GetInt(t,0)<909002) yield break ;
        if(PlayerPrefs.GetInt(t,0)==909002)
        {
            yield return null;
            PlayerPrefs.SetInt(t,909003);
        }
      }
        if((other.tag == "Player") && !other.attachedRigidbody && !canload )
        {
            other.SendMessage("GanBack", SendMessageOptions.DontRequireReceiver);
            var key = Application.loadedLevel +"LevelPoint"; 
            PlayerPre.SetVector3(key,entryPoint.transform.position);
            // Leaving scene 5 deletes saved points 6 to 31 and resets RDnum and RDxia to 0.
            if(Application.loadedLevel==5)
            {
                for(var i =6;i<32;i++)
                {
                    key=i+"LevelPoint";
                    PlayerPrefs.DeleteKey(key);
                }
                PlayerPrefs.SetInt("RDnum",0);
                PlayerPrefs.SetInt("RDxia",0);
            }
            PlayerPrefs.SetInt("Loaded",Level);
            Application.LoadLevel(Random.Range(20,24));
        }
    }
}

/*
 * Shows the child "Pre" while a Player-tagged collider is inside this trigger. Start hides it,
 * OnTriggerEnter shows it and OnTriggerExit hides it again, and each call toggles all its
 * descendants. OnCollisionExit only logs the name of the object that left contact.
 */
using UnityEngine;

public class MapCollision : MonoBehaviour {
    
    public GameObject Pre;
    
    public void Start() {
        Pre = transform.Find("Pre").gameObject;
        Pre.gameObject.SetActiveRecursively(false);
    }
    
    public void OnTriggerEnter(Collider other) {
        if(other.tag == "Player")
        {
            print("zhuang");
            Pre.gameObject.SetActiveRecursively(true);
        }
    }
    
    public void OnTriggerExit(Collider other) {
        if(other.tag == "Player")
        {
            print("zhuang");
            Pre.gameObject.SetActiveRecursively(false);
        }
    }
    
    public void OnCollisionExit(Collision collisionInfo) {
        print("No longer in contact with " + collisionInfo.transform.name);
    }
}

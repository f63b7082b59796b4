/*
 * While a collider tagged "Player" stays in the trigger and sits in a different root hierarchy, it
 * becomes the follower's target on every physics step.
 */
using UnityEngine ;

[System.Serializable]
public class qiuai1 : MonoBehaviour
{
    public FollowerAI follower;
    public void OnTriggerStay ( Collider other  ){
        if (other.tag == "Player" && other.transform.root != this.transform.root) 
            follower.Ftarget = other.transform;
    }
}

using UnityEngine ;
using System.Collections;

[System.Serializable]
public class conScript : MonoBehaviour
{
    private FollowerAI followAI;
    private FollowerAIPet followAIPet;
    private ThirdPersonStatus zhu;
    public DebugText deb;
    public void Start ()
    {
        deb = FindObjectOfType(typeof(DebugText)) as DebugText;
    }
    /// <summary>
    /// Coroutine that walks the companion and then the pet toward the player for as long as each is
    /// flagged to follow.
    /// </summary>
    public IEnumerator followme ()
    {
        followAI = FindObjectOfType(typeof(FollowerAI)) as FollowerAI;
        zhu = FindObjectOfType(typeof(ThirdPersonStatus)) as ThirdPersonStatus;
        if (followAI) {
            followAI.flt = true;
            followAI.Ftarget = zhu.transform;
            var direction = followAI.transform.position - zhu.transform.position;
            while (followAI) {
                if (!((PrivateStatus)followAI.GetComponent(typeof(PrivateStatus))).dead) {
                    // The loop continues while flt is true (MoveTowards stops the follower within 4
                    // units). It ends once attack() clears flt, or when the follower is destroyed
                    // or dead.
                    if (followAI.flt) {
                        followAI.SendMessage("SetSpeed", 6);
                        followAI.MoveTowards(zhu.transform.position);
                        direction = followAI.transform.position - zhu.transform.position;
                        // Two yields mean each movement step runs every second frame.
                        yield return null;
                        yield return null;
                        continue;
                    }
                }
                break;
            }
        }
        // A dead companion ends its follow loop at once and is reported here.
        if (followAI && ((PrivateStatus)followAI.GetComponent(typeof(PrivateStatus))).dead && deb) {
            deb.StartCoroutine_Auto(deb.Deb("你的搭档已经死亡。"));
        }
        // The pet is handled only after the companion loop has finished, so the two never move at
        // the same time, and not at all once attack() has cleared the companion's flag.
        followAIPet = FindObjectOfType(typeof(FollowerAIPet)) as FollowerAIPet;
        if (followAIPet && (!followAI || followAI.flt)) {
            followAIPet.flt = true;
            followAIPet.Ftarget = zhu.transform;
            var direction1 = followAIPet.transform.position - zhu.transform.position;
            while (followAIPet) {
                if (!((PrivateStatusPet)followAIPet.GetComponent(typeof(PrivateStatusPet))).dead) {
                    if (followAIPet.flt) {
                        followAIPet.SendMessage("SetSpeed", 6);
                        followAIPet.MoveTowards(zhu.transform.position);
                        direction1 = followAIPet.transform.position - zhu.transform.position;
                        yield return null;
                        yield return null;
                        continue;
                    }
                }
                break;
            }
        }
        if (followAIPet != null && ((PrivateStatusPet)followAIPet.GetComponent(typeof(PrivateStatusPet))).dead && deb) {
            deb.StartCoroutine_Auto(deb.Deb("你的搭档已经死亡。"));
        }
    }
    /// <summary>
    /// Clears the follow flag so any running followme loop can stop, then sends both companions at
    /// qiuai.objs when a target exists.
    /// </summary>
    public void attack ()
    {
        if (!followAI) 
            followAI = FindObjectOfType(typeof(FollowerAI)) as FollowerAI;
        if (followAI) {
            followAI.flt = false;
            if (qiuai.objs != null) {
                followAI.target = qiuai.objs;
                followAI.battlemod = true;
                followAI.StartCoroutine_Auto(followAI.Attack());
            }
        }
        followAIPet = FindObjectOfType(typeof(FollowerAIPet)) as FollowerAIPet;
        if (followAIPet) {
            followAIPet.flt = false;
            if (qiuai.objs != null) {
                followAIPet.target = qiuai.objs;
                followAIPet.StartCoroutine_Auto(followAIPet.Attack());
            }   
        }
    }
}

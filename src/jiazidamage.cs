using UnityEngine;
using System.Collections;

//开启后自动先攻击
[System.Serializable]
public class jiazidamage : MonoBehaviour
{
    public Transform hitbomb;
    public Transform shoujia;

    public int hitPoints;
    public float stime;

    public jiazidamage()
    {
        hitPoints = 100;
        stime = 2.0f;
    }

    public void Awake()
    {
        // The trap's owner object is destroyed after 10 seconds even if never triggered.
        Destroy(shoujia.gameObject, 10);
    }
    /// <summary>
    /// Only objects tagged "Player" trigger damage, the attack animation and the freeze for stime
    /// seconds.
    /// </summary>
    public IEnumerator OnTriggerEnter(Collider other)
    {
        //造成伤害
        if (other.tag != "Player")
            yield break;
        //动画
        animation.Play("attack");

        //特效
        Instantiate(hitbomb, transform.position, transform.rotation);
        //进行伤害
        other.SendMessageUpwards("ApplyDamage", new[] { 0, hitPoints, 0 }, SendMessageOptions.DontRequireReceiver);
        // Unlike ApplyDamage, this send requires a receiver: ThirdPersonController.Frezz holds the
        // hero in place for stime seconds.
        other.SendMessage("Frezz", stime);
        yield return new WaitForSeconds(3);

        Destroy(shoujia.gameObject);
    }
}

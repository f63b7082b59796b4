/*
 * A projectile that hits Player-tagged colliders with ApplyDamage and disappears on any collision
 * or after 2 seconds.
 */
using UnityEngine;
public class jiandamage : MonoBehaviour
{

    public int hitPoints;
    private EffectGamepool gamePool;
    public jiandamage()
    {
        hitPoints = 30;
    }


    public virtual void Start()
    {
        UnityEngine.Object.Destroy(gameObject, 2);
    }

    public virtual void Awake()
    {
        // Damage grows by 9 for each level above 1; for example, leve 3 gives 30 + 18 = 48 with
        // the default.
        hitPoints += 9 * (LevelStatus.leve - 1);
        gamePool = UnityEngine.Object.FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Player")
        {
            // Sent as a single int array because SendMessage passes only one argument.
            int[] damageInfo =
            {
                0,
                hitPoints,
                3
            }
            ;
            collision.collider.SendMessage("ApplyDamage", damageInfo, SendMessageOptions.DontRequireReceiver);
        }
        UnityEngine.Object.Destroy(gameObject);
    }
}

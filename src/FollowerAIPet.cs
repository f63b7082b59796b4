/*
 * Makes a pet follow an owner transform (Ftarget) and fight the nearest object tagged "Enemy".
 * Start caches components, waits two seconds, then repeats Patrol for as long as Ftarget is set
 * and the pet's status is not dead. Each Patrol either runs Attack, when an enemy is in range and
 * unobstructed, or steers toward the owner. Attack turns and closes on the target, then hands off
 * to Shoot, which sends ApplyDamage scaled by the owner's damage value. Update separately pulls
 * the pet back whenever it is more than 50 units from the owner, and all speed changes go out as
 * "SetSpeed" messages.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FollowerAIPet : MonoBehaviour
{
    public bool flt = false;
    public float speed = 6f;
    public float rotateSpeed = 220f;
    public float attackRange = 12f;
    public float pouchtime = 2.0f;
    private Vector3 punchPosition = new Vector3(0, 1, 2);
    public int punchRadius = 4;
    private float attackAngle = 10.0f;
    private bool isAttacking = false;
    private float lastPunchTime = 0.0f;
    public float extraRunTime = 2f;
    private Vector3 offset;
    /// <summary>
    /// Supplies the dead flag that gates every behaviour and the playerID sent with each hit.
    /// </summary>
    private PrivateStatusPet Status;
    private int Alldamage;
    public Transform Ftarget;
    public Transform target;
    public bool yun = false;
    public CharacterController characterController;
    /// <summary>
    /// Starting at -5 lets the five-second check in Update pass as soon as Time.time is above zero.
    /// </summary>
    public int ptime = -5;
    public float juli;

    IEnumerator Start()
    {
        characterController = (CharacterController)GetComponent(typeof(CharacterController));
        Status = (PrivateStatusPet)GetComponent(typeof(PrivateStatusPet));
        if (animation["hit"] != null) animation["hit"].wrapMode = WrapMode.Once;
        Pause pau = (Pause)FindObjectOfType(typeof(Pause));
        yield return new WaitForSeconds(2);
        if (pau != null) pau.folowON();
        SendMessage("SetSpeed", speed);
        while (Ftarget != null && !Status.dead)
        {
            // Re-read from the owner's PrivateStatus on every pass, so the pet's hits follow
            // changes to the owner's damage.
            Alldamage = ((PrivateStatus)Ftarget.GetComponent(typeof(PrivateStatus))).Alldamage;
            // Start a new patrol
            yield return StartCoroutine(Patrol());
        }
    }

    void Update()
    {
        if (Status != null && !Status.dead)
        {
            // ptime is stored truncated to an int, so the interval between checks runs from five
            // to just under six seconds.
            if (Time.time - ptime > 5)
            {
                ptime = (int)Time.time;

                if (Ftarget != null)
                {
                    juli = Vector3.Distance(Ftarget.position, transform.position);
                    if (juli <= 50)
                        return;
                    else
                        transform.position = Vector3.Lerp(transform.position, Ftarget.position + transform.right * 2, Time.time);
                }
            }
        }
    }

    // Patrol around the area
    IEnumerator Patrol()
    {
        animation.CrossFade("idle", 0.3f);
        speed = 8;
        SendMessage("SetSpeed", speed);
        // Run towards that point
        Vector3 FollowpointPosition = Ftarget.transform.position;
        // Setting flt to true stops the pet from attacking, so it only follows.
        if (CanSeeTarget() && flt == false)
        {
            offset = transform.position - target.position;
            // Start the attack coroutine
            yield return StartCoroutine("Attack");
        }
        // Move towards that Way point
        MoveTowards(FollowpointPosition);
        yield return null;
    }

    bool CanSeeTarget()
    {
        GameObject enemy = FindClosestEnemy();

        // target is assigned here even if a later check fails, so it can name an enemy that is out
        // of range.
        if (enemy == null || Status.dead)
            return false;
        else target = enemy.transform;

        // Check if the enney is in the specified attack range
        if (Vector3.Distance(transform.position, target.position) > attackRange)
            return false;

        RaycastHit hit;
        // Check if the player isn't obstructed by scenery
        if (Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), new Vector3(target.position.x, target.position.y + 3, target.position.z), out hit))
            return false;
        // Return true if no collisions detected
        return true;
    }

    IEnumerator Shoot()
    {
        animation.CrossFade("attack", 0.3f);
        SendMessage("Playsounds", (object)0);
        yield return new WaitForSeconds(0.5f);
        // Random.Range with ints excludes the maximum, so with Alldamage 10 the damage is 10 to
        // 19; the last entry is always 4.
        int[] settingsArray = new int[] { Status.playerID, Alldamage + Random.Range(0, Alldamage), 4 };
        // punchPosition (0,1,2) in local space is one unit up and two units ahead of the pet.
        Vector3 pos = transform.TransformPoint(punchPosition);
        if (target)
            if ((pos - target.position).magnitude < punchRadius)
                target.SendMessage("ApplyDamage", settingsArray, SendMessageOptions.DontRequireReceiver);
    }

    public IEnumerator Attack()
    {
        isAttacking = true;
        // Rotate around until aiming at the target
        float angle = 180;
        float time = 0;
        Vector3 direction;
        // angle starts at 180 so the loop always runs at least once.
        while (angle > 10)
        {
            if (target)
            {
                time += Time.deltaTime;
                angle = Mathf.Abs(RotateTowardsPosition(target.position, rotateSpeed));

                // Forward drive fades as the target swings to the side: at 45 degrees it is 0.5,
                // so 2.5 units per second, and at 90 degrees or more the pet turns in place.
                float move = Mathf.Clamp01((90 - angle) / 90);
                direction = transform.TransformDirection(Vector3.forward * 5 * move);
                characterController.SimpleMove(direction);
                yield return null;
            }
            if (target == null || Status.dead)
                yield break;
        }

        float timer = 0.0f;
        bool lostSight = false;
        // timer only advances once the target has gone more than 40 degrees off-axis. Before that
        // the loop ends by landing a punch, or when the controller's velocity drops below 1.5,
        // which is what happens once the pet stops moving inside punch radius.
        while (timer < extraRunTime)
        {
            if (target == null || Status.dead)
                yield break;
            angle = RotateTowardsPosition(target.position, rotateSpeed);
            if (Mathf.Abs(angle) > 40)
                lostSight = true;
            if (lostSight)
                timer += Time.deltaTime;
            if (animation["battle"] != null) animation["battle"].wrapMode = WrapMode.Loop;
            animation.CrossFade("battle", 0.3f);
            offset = transform.position - target.position;
            if (offset.magnitude > punchRadius)
            {
                SendMessage("SetSpeed", 8);
                direction = transform.TransformDirection(Vector3.forward * 5);
                characterController.SimpleMove(direction);
            }
            else SendMessage("SetSpeed", (object)0f);

            Vector3 pos = transform.TransformPoint(punchPosition);
            print(pos);
            if (target == null || Status.dead)
                yield break;

            // Hits are limited to one per second; after a hit the loop exits so Patrol can
            // re-evaluate.
            if (Time.time > lastPunchTime + 1.0f &&
                (pos - target.position).magnitude < punchRadius &&
                target != null)
            {
                yield return StartCoroutine("Shoot");
                lastPunchTime = Time.time;
                break;
            }

            if (characterController.velocity.magnitude < 1.5f)
            {
                break;
            }
            yield return null;
        }
        isAttacking = false;
        animation.CrossFade("battle", 0.3f);
    }

    /// <summary>
    /// Turns the pet by at most rotateSpeed*deltaTime degrees per call, for example 4.4 degrees at
    /// 220 and 0.02 s. It returns the full signed yaw to the target, not the amount actually
    /// turned.
    /// </summary>
    float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed)
    {
        //Compute a vector and then a scalar that represents 
        //the enemy's left/right direction
        Vector3 pos = transform.InverseTransformPoint(targetPos);
        //Compute how much to rotate, and clamp it
        float yaw = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
        float maxRotation = rotateSpeed * Time.deltaTime;
        float clampedYaw = Mathf.Clamp(yaw, -maxRotation, maxRotation);

        //local space is mandatory
        //Rotate!
        transform.Rotate(0, clampedYaw, 0);
        return yaw;
    }

    public void MoveTowards(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        // From 4 to 8 units the pet walks at speed 3. Under 4 units, or dead, it stops and does
        // not turn.
        direction.y = 0;//Horizontal direction only

        // From 4 to 8 units the pet walks at speed 3. Under 4 units, or dead, it stops and does
        // not turn.
        if (direction.magnitude >= 4 && direction.magnitude < 8 && !Status.dead)
            SendMessage("SetSpeed", 3f);
        else
        {
            if (direction.magnitude < 4 || Status.dead)
            {
                SendMessage("SetSpeed", (object)0f);
                return;
            }
            // The value sent here is the speed field, while the SimpleMove below always uses the
            // speed field regardless of what was sent.
            SendMessage("SetSpeed", speed);
        }

        // Smoothly rotate towards the target point.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 5 * Time.deltaTime);
        // Removes any pitch or roll the Slerp introduced, so the pet stays upright.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        float dot = Vector3.Dot(forward, direction.normalized);
        // The clamp keeps the pet from moving while it faces away from the point, and scales
        // movement as it turns toward it.
        dot = Mathf.Clamp01(dot);
        direction = forward * speed * dot;
        characterController.SimpleMove(direction);
    }

    /// <summary>
    /// Sets yun for three seconds, then clears it.
    /// </summary>
    IEnumerator setyunself()
    {
        yun = true;
        yield return new WaitForSeconds(3.0f);
        yun = false;
    }

    GameObject FindClosestEnemy()
    {
        GameObject[] enemies = null;
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in enemies)
        {
            Vector3 diff = (go.transform.position - position);
            // Squared distance ranks enemies the same as true distance without a square root. An
            // empty tag search returns null.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }

    void OnDrawGizmosSelected()
    {
        // Draw punch range
        Gizmos.color = Color.yellow;
        // The yellow sphere is the hit zone that Shoot and Attack test against, and the red sphere
        // is the range CanSeeTarget uses.
        Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);

        // Draw attack range
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }
}

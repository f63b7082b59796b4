/*
 * Makes a follower character stay near Ftarget and fight the nearest object tagged "Enemy". Start
 * waits two seconds, then runs Patrol repeatedly while Ftarget exists and this unit is not dead,
 * copying battlemod from Ftarget on each pass. Each Patrol pass calls CanSeeTarget, which also
 * stores the nearest enemy in target; if that enemy is visible and flt is false, Attack runs
 * before the follower steps toward Ftarget. Separately, Update checks every five seconds and warps
 * the unit beside Ftarget once it is more than 50 units away. Speed changes go out through
 * SendMessage("SetSpeed"), so another component on this object handles them.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class FollowerAI : MonoBehaviour
{

    public bool battlemod = false;
    public bool attackButton = false; // used by others scripts to control AI behaviour

    public bool skill1Button = false;
    public bool skill2Button = false;
    public bool skill3Button = false;
    public bool flt = false;

    public float speed = 6.0f;
    public float rotateSpeed = 220.0f;
    public float attackRange = 12f;
    public float pouchtime = 2.0f;
    Vector3 punchPosition = new Vector3(0.0f, 1.0f, 1.0f);  // local position relative to the user where attack hit can be done
    public int punchRadius = 4;
    float attackAngle = 10.0f;

    bool isAttacking;        // is is doing attack now
    float lastPunchTime;     // last time attack started

    public float extraRunTime = 2f;   // ai will stay and attack this many secs after losing sight

    Vector3 offset;
    PrivateStatus Status;

    public Transform Ftarget;
    public Transform target;

    public bool yun = false;
    public CharacterController characterController;
    /// <summary>
    /// Starting at -5 lets the five-second check in Update pass on the first frames instead of
    /// waiting five seconds.
    /// </summary>
    public int ptime = -5;
    public float juli;

    public IEnumerator Start()
    {
        characterController = GetComponent(typeof(CharacterController)) as CharacterController;
        Status = GetComponent(typeof(PrivateStatus)) as PrivateStatus;
        // set hit animation to WrapMode.Once
        if (animation["hit"] != null)
            animation["hit"].wrapMode = WrapMode.Once;
        // Where is the target
        
        yield return new WaitForSeconds(2f);
        speed = 8;
        SendMessage("SetSpeed", speed);
        while (Ftarget != null && Status.dead!=true)
        {
            // Ftarget must carry a PrivateStatus component, because its battlemod is read directly
            // on every pass.
            battlemod = ((PrivateStatus)Ftarget.GetComponent(typeof(PrivateStatus))).battlemod;
            yield return StartCoroutine(Patrol());
        }
    }
    public void Update()
    {
        if (Status != null)
        if (Status.dead!=true)
        if (Time.time - ptime > 5)
            {
                // Stored as whole seconds, so a check at 12.7 s records 12, and the next check
                // runs once Time.time passes 17.
                ptime = (int)Time.time;
                if (Ftarget != null)
                {
                    juli =  Vector3.Distance(Ftarget.position, transform.position);
                    if (juli > 50)
                    {

                        // Unity's Lerp clamps its t to 1, and Time.time is at least 2 by then, so
                        // this is an instant jump to two units to this unit's right of Ftarget.
                        transform.position = Vector3.Lerp(transform.position, Ftarget.position + (transform.right * 2f),Time.time);
                    }
                }
            }
        
    }

    public IEnumerator Patrol()
    {
        speed = 8;
        SendMessage("SetSpeed", speed);
        // Captured before any attack, so after an attack the follower heads to where Ftarget stood
        // when the pass began.
        Vector3 FollowpointPosition = Ftarget.transform.position;

        if (CanSeeTarget() && !flt)
        {
            // target was just set by CanSeeTarget, so it refers to the enemy that was found
            // visible.
            offset = transform.position - target.position;
            yield return StartCoroutine("Attack");
        }
        MoveTowards(FollowpointPosition);
        yield return null;
    }


    public bool CanSeeTarget()
    {
        // This local hides the target field until that field is assigned below.
        GameObject target = FindClosestEnemy();
        if (target == null || Status.dead==true)
            return false;
        this.target = target.transform;
        if (Vector3.Distance(transform.position, target.transform.position) > attackRange)
            return false;
        RaycastHit hit;
        // Line of sight runs from 2 units above this unit to 3 units above the enemy; any collider
        // in between blocks the attack.
        return !Physics.Linecast(new Vector3(transform.position.x, transform.position.y + 2, transform.position.z),
        new Vector3(target.transform.position.x, target.transform.position.y + 3, target.transform.position.z), out hit);
    }

    public IEnumerator Shoot()
    {
        // attackButton stays true for exactly one frame, which is what other scripts read as a
        // single attack press.
        attackButton = true;
        battlemod = true;
        yield return null;
        attackButton = false;
    }


    public IEnumerator Attack()
    {
        isAttacking = true;

        float angle = 180;
        float time = 0;
        Vector3 direction = new Vector3();
        // First phase: turn until the enemy is within 5 degrees. Run speed scales with alignment,
        // so at 45 degrees move is 0.5 and speed 2.5, and at 90 degrees or more the unit turns in
        // place.
        while (angle > 5)   // rotate towards the player slowly before attack
        {
            if (target)
            {
                time += Time.deltaTime;
                angle = Mathf.Abs(RotateTowardsPosition(target.position, rotateSpeed));
                float move = Mathf.Clamp01(((90 - angle) / 90));
                animation["run"].weight = move;
                animation.CrossFade("run", 0.3f);
                direction = transform.TransformDirection(Vector3.forward * 5 * move);
                characterController.SimpleMove(direction);
            }
            yield return null;
            if (target == null || Status.dead==true)
                yield break;
        }
        float timer = 0;
        bool lostSight = false;
        // Second phase: the timer only advances after the enemy has once been more than 40 degrees
        // off, and lostSight never resets, so extraRunTime counts from the first loss of sight.
        while (timer < extraRunTime)
        {
            if (target == null || Status.dead==true)
                yield break;
            angle = RotateTowardsPosition(target.position, rotateSpeed);  // rotate towards target
            if (Mathf.Abs(angle) > 40)
                lostSight = true;
            if (lostSight)
                timer += Time.deltaTime;
            animation.CrossFade("battle" , 0.3f);
            // The run-in uses the distance to the target as it is now.
            offset = transform.position - target.position;
            // Closes in while farther than punchRadius + 3, which is 7 units with the default
            // radius.
            if (offset.magnitude > punchRadius + 3)
            {
                animation.CrossFade("run", 0.3f);
                direction = transform.TransformDirection(Vector3.forward * 5);
                characterController.SimpleMove(direction);
            }
            Vector3 pos = transform.TransformPoint(punchPosition);
            if (target == null || Status.dead==true)
                yield break;
            // Strikes only when at least one second has passed since the last strike and the point
            // at punchPosition lies within punchRadius + 3 of the enemy; after one strike the
            // attack ends.
            if (Time.time > lastPunchTime + 1)
                if ((pos - target.position).magnitude < punchRadius + 3)
            {
                // attack
                yield return StartCoroutine("Shoot");
                lastPunchTime = Time.time;
                break;
            }
            
            
            // Once movement falls below 1.5 the attack also ends, including when the unit is
            // already in range and standing still.
            if (characterController.velocity.magnitude < 1.5f)
            {
                break;
            }
            yield return null;
        }
        isAttacking = false;
        animation.CrossFade("battle" , 0.3f);
    }

    /// <summary>
    /// Returns the full signed angle to the target, not the clamped turn. For example, with a
    /// target 30 degrees right, rotateSpeed 220 and a 0.02 s frame, the unit turns 4.4 degrees but
    /// 30 is returned.
    /// </summary>
    public float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed)
    {
        Vector3 relative = transform.InverseTransformPoint(targetPos);
        float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;

        float maxRotation = rotateSpeed * Time.deltaTime;

        float clampedAngle = Mathf.Clamp(angle, -maxRotation, maxRotation);

        transform.Rotate(0, clampedAngle, 0);

        return angle;

    }

    public void MoveTowards(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        direction.y = 0;
        // Distance is measured flat, with height ignored, and the follower stops within 4 units of
        // the point.
        if (direction.magnitude < 4 || Status.dead==true)
        {
            SendMessage("SetSpeed", (object)0.0F);
            return;
        }
        SendMessage("SetSpeed", speed);

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 5 * Time.deltaTime);
        // Removes pitch and roll that LookRotation adds when the target point is higher or lower
        // than the unit.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        // The dot product is clamped to zero, so a follower facing away turns in place before
        // moving.
        float curSpeed = Vector3.Dot(forward, direction.normalized) ;
        curSpeed = Mathf.Clamp01(curSpeed);
        direction = forward * speed * curSpeed;
        characterController.SimpleMove(direction);
    }

    /// <summary>
    /// Must be started as a coroutine; it sets yun for three seconds, then clears it.
    /// </summary>
    public IEnumerator setyunself()
    {
        yun = true;
        yield return new WaitForSeconds(3);
        yun = false;
    }

    public GameObject FindClosestEnemy()
    {
        GameObject[] gos = null;
        // gets all game objects with tag "Enemy"
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = this.transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = (go.transform.position - position);
            // Squared distances rank the same as real ones. The result is null when nothing has
            // the tag, and on a tie the first object found wins.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }
}

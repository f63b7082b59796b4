using UnityEngine;
public class footeffects : MonoBehaviour
{
    private ParticleEmitter emitterActive;
    public virtual void Start()
    {
        emitterActive = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
    }

    /// <summary>
    /// Particles emit only while something is inside the trigger.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        emitterActive.emit = true;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        emitterActive.emit = false;
    }

    /// <summary>
    /// Editor Reset sets up a kinematic trigger so contacts raise trigger events without physics
    /// pushing the object.
    /// </summary>
    public virtual void Reset()
    {
        rigidbody.isKinematic = true;
        collider.isTrigger = true;

    }
}

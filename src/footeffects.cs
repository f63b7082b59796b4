/*
 * Emits particles from a child emitter while any collider overlaps this trigger. inside counts
 * overlaps, so when one of two leaves, emission stays on. Reset sets up a kinematic trigger body
 * in the editor.
 */
using UnityEngine;
public class footeffects : MonoBehaviour
{
    private ParticleEmitter emitterActive;
    private int inside;
    public virtual void Start()
    {
        emitterActive = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        inside++;
        emitterActive.emit = true;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (--inside <= 0) emitterActive.emit = false;
    }

    public virtual void Reset()
    {
        rigidbody.isKinematic = true;
        collider.isTrigger = true;

    }
}

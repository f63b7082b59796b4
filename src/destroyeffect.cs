/*
 * Fades this renderer's material to transparent. Alpha starts at 1 and drops 1.5 per second, so it
 * reaches 0 after about 0.67 s, and the object is then removed.
 */
using UnityEngine;
public class destroyeffect : MonoBehaviour
{
    private float alpha;
    public destroyeffect()
    {
        this.alpha = 1f;
    }

    public virtual void Update()
    {
        Color color = this.renderer.material.color;
        color.a = this.alpha;
        this.renderer.material.color = color;
        this.alpha += -1.5f * Time.deltaTime;
        this.alpha = Mathf.Clamp01(this.alpha);
        UnityEngine.Object.Destroy(gameObject, 1f);
    }
}

/*
 * Makes a help element blink while xianshi is false and hides it when xianshi is true. The blink
 * level m goes to the material color's alpha, or to _TintColor when there is no SpriteText. With
 * ziwuti set, the component copies xianshi from its parent's HelpScreenGUI.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpScreenGUI : MonoBehaviour
{
	public Color color1;
	public float m;
	public float mm1;
	float ptime;
	public SpriteText tex;
	public bool xianshi;
	public bool ziwuti;
	public HelpScreenGUI HSG;

	public HelpScreenGUI()
	{
		color1 = Color.white;
		ptime = -1f;
	}

	public virtual void Start()
	{
		// Setting ptime one second back makes the first Update start a new blink cycle.
		ptime = Time.time - 1;
		HSG = (HelpScreenGUI)transform.parent.gameObject.GetComponent(typeof(HelpScreenGUI));
		tex = (SpriteText)GetComponent(typeof(SpriteText));
	}

	public virtual void Update()
	{
		if (ziwuti && HSG != null)
		{
			xianshi = HSG.xianshi;
		}
		if (!xianshi)
		{
			// Example: a reset at t=10 sets ptime to 11. m rises to about 3 by t=11, falls back to
			// about 0 by t=12, then resets.
			if (!(Time.time - ptime <= 1))
			{
				ptime = 1 + Time.time;
				m = 0;
			}
			if (!(ptime <= Time.time))
				m += 3 * Time.deltaTime;
			else
				m -= 3 * Time.deltaTime;
			color1.a = m;
		}
		else
		{
			m = 0;
			color1.a = m;
		}
		if (tex != null)
		{
			Color c = renderer.material.color;
			c.a = m;
			renderer.material.color = c;
		}
		else
			renderer.material.SetColor("_TintColor", color1);
	}

	public virtual void Main()
	{
	}
}

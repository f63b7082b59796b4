/*
 * Fades this object in by raising the alpha of its material's _TintColor from mm by mm1 per second
 * each frame. Once alpha reaches 1, it waits 0.1 seconds and loads the "loader" scene.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class LogoJS : MonoBehaviour
{
	public float mm;
	public float mm1;
	public bool bianda1;
	
	private Color color1 = Color.white;
	

    //开始逻辑
    public virtual IEnumerator  Start()
    {
		bianda1 =true;
		var alpha = mm;
        //加载开始动画
		while(bianda1)
		{
			alpha +=mm1 * Time.deltaTime;
			color1.a = alpha;
			GetComponent<Renderer>().material.SetColor("_TintColor",color1);
			if(alpha>=1)
				bianda1 = false;
				yield return null;
		}
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("loader");
	}//delayed loading
	public virtual void Main ()
    {
    }
}

/*
 * Scales this GUITexture's pixel inset to the screen width at Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class FitScreen : MonoBehaviour
{
	GUITexture gui;

	public FitScreen ()
	{
	}
	
	/// <summary>
	/// All four inset values are multiplied by Screen.width times 0.002083 (about 1/480), which
	/// keeps the shape. At width 960, an inset width of 100 becomes about 200.
	/// </summary>
	public virtual void Awake ()
    {
        // 获取GUITexture组件引用。
        gui = (GUITexture)GetComponent(typeof(GUITexture));
        //高宽比例为800×480
        gui.pixelInset = new Rect(gui.pixelInset.x * Screen.width * 0.002083f, gui.pixelInset.y * Screen.width * 0.002083f, gui.pixelInset.width * Screen.width * 0.002083f, gui.pixelInset.height * Screen.width * 0.002083f);
    	}
	
	public virtual void Main ()
	{
        }
}

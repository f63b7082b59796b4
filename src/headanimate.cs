/*
 * Cycles this GUITexture through text2d at framesPerSecond, choosing the frame from elapsed game
 * time, so the animation loops endlessly.
 */
using UnityEngine;

//头像做的贴图动画
[System.Serializable]
public class headanimate : MonoBehaviour
{
    public Texture2D[] text2d;
    public int framesPerSecond;

    public headanimate()
    {
        framesPerSecond = 10;
    }

    public void Update()
    {
        int index = (int)(Time.time * framesPerSecond % text2d.Length);
        ((GUITexture)GetComponent(typeof(GUITexture))).texture = text2d[index];
    }
}

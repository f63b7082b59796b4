/*
 * On Awake, stores the GameObject named "Main Cameranear" in respawn.
 */
using UnityEngine;

//测试用的
[System.Serializable]
public class miaozhun : MonoBehaviour
{
    public object respawn;
    public miaozhun()
    {

    }
    public void Update()
    {
    }
    public void Awake()
    {
        respawn = GameObject.Find("Main Cameranear");
    }
}

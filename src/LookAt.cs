/*
 * Turns this object toward the main camera every LateUpdate, either at once or by a damped slerp.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class LookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 4.0F;
	public bool smooth =true;
	public bool zhuaning;
	public Vector3 m;
	public Vector3 n;
	public int x1 = 2;
	public int y1 = 2;

    public virtual void LateUpdate()
    {
        //初始化注视目标
        if (target)
        {
            //保证注视朝向
            if (smooth)
            {
                //保持归正状态
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // Zeroing the quaternion's x and z leaves only y and w, so the smoothed turn is
                // about the vertical axis alone.
                rotation.z = 0;
                rotation.x = 0;
                // At 60 frames per second with damping 4, each frame covers about 0.07 of the
                // remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
                transform.LookAt(target);
        }

    }//归正化相机状态
    public virtual void  Start (){
		target =Camera.main.transform;

    }
	public virtual void Main ()
    {
    }
}

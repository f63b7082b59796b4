/*
 * Pushes the character backward at 10 units per second for a short knockback. jitui sets bb to 1
 * and FixedUpdate drains it at 10 per second, so the push lasts about 0.1 s and covers about 1
 * unit.
 */
using UnityEngine;
public class jituishot : MonoBehaviour
{

    private Vector3 move = new Vector3(); //向量＋速度
    public float bb = 0f;
    private CharacterController controller; //角色控制器
    public virtual void Awake()
    {
        controller = (CharacterController)GetComponent(typeof(CharacterController));

    }
    public virtual void FixedUpdate()
    {
        if (bb > 0)
        {
            move = -transform.TransformDirection(Vector3.forward) * 10 * Time.deltaTime;
            controller.Move(move);//角色控制器的移动


            bb -= 10 * Time.deltaTime;
        }

    }
    public virtual void jitui()
    {
        bb = 1;
    }
}

/*
 * On Awake, detaches this object from its parent and moves it to weizhi in world coordinates.
 */
using UnityEngine ;

[System.Serializable]
public class Cez : MonoBehaviour
{
    public Vector3 weizhi;
    public bool DesIad;
    public void Awake ()	{
        transform.parent = null;
        transform.position = weizhi;
    }
}

/*
 * Clicking this object deactivates it and the linked object, including all their children.
 */
using UnityEngine ;

[System.Serializable]
public class ADyincang : MonoBehaviour
{
    public GameObject another;
    public void OnMouseDown (){
        gameObject.SetActiveRecursively(false);
        another.SetActiveRecursively(false);
    }
}

/*
 * Shows or hides a buy panel on alternate calls, starting hidden.
 */
using UnityEngine ;

[System.Serializable]
public class BuyActive : MonoBehaviour
{
    public GameObject buyChild;
    [System.NonSerialized]
    public static int a;
    public void Start ()
    {
        buyChild.SetActiveRecursively(false);
    }
    public void BuyEnable ()
    {
        // The counter is static, so every instance shares one alternation: even counts show the
        // panel and odd counts hide it.
        if(a % 2 == 0)
            buyChild.SetActiveRecursively(true);
        else
            buyChild.SetActiveRecursively(false);
        a = a + 1;
    }
}

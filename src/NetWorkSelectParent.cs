/*
 * Passes a display name and its LanControl to the pre entry, which shows the name after "Name : ".
 */
using UnityEngine;

[System.Serializable]
public class NetWorkSelectParent : MonoBehaviour
{
public NetWork NetWorkObj;
public LanControl LC;
public SpriteText SSS;
public NetWorkSelectObj pre;


public void Update () {
}
public void SetText(string str)
{
pre.SetText(str);
pre.LC = LC;
}
}

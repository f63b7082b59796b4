/*
 * Sets this list item's invoke target to the scene's MainTask at start, leaving it unchanged if
 * none exists.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TaskQuedingObj : MonoBehaviour
{
    public UIListItem UIlist;
    public MainTask MT;
    public virtual void Start()
    {
        MT = (MainTask)FindObjectOfType(typeof(MainTask));
        if (MT != null)
        {
            UIlist.scriptWithMethodToInvoke = MT;
        }
    }

    public virtual void Update()
    {
    }
}

/*
 * Slides two panels in on Start and, from 0.7 seconds later, lets the next mouse-button release
 * slide both back out.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class News : MonoBehaviour
{
public UIPanelManager UIPM1;
public UIPanelManager UIPM2;
public GameObject news;
private bool can;
public void Start()
{
chu();
}
public void Update()
{
if(can)
{
if(Input.GetMouseButtonUp(0))
{
hui();
}
}
}
public void chu()
{
UIPM1.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
UIPM2.BringIn(0,UIPanelManager.MENU_DIRECTION.Forwards);
StartCoroutine(bian());
}
public IEnumerator bian()
{
// During this delay a mouse release is ignored, so a click made while the panels slide in does not
// close them at once.
yield return new WaitForSeconds(0.7f);
can = true;
}
public void hui()
{
can = false;
UIPM1.MoveBack();
UIPM2.MoveBack();
}
}

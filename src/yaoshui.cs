/*
 * Brings in the panel at index 0 of UIPM, with Auto direction, when moveout is called.
 */
using UnityEngine;

[System.Serializable]
public class yaoshui : MonoBehaviour {

          public int yao1;
          public UIPanelManager UIPM;
	
	public void Update () {

	}

	public void moveout () {
       UIPM.BringIn(0, UIPanelManager.MENU_DIRECTION.Auto);
	}

}

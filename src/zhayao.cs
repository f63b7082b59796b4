/*
 * When the object is clicked or use is called in scene index 9, the item is taken from the
 * inventory through UseZhayao and, if that succeeds, SKbaozha runs on the linked BombtongShikuai.
 * The inventory is found by search once and then cached in trans. On click, a message is shown if
 * no target is linked.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class zhayao : MonoBehaviour
{
    private SelectInventory trans;
    public BombtongShikuai ShiTou;
    public ShiKuai SK;
    public DebugText deb;

    void Update()
    {
            
    }
		private IEnumerator OnMouseDown(){
		if (Application.loadedLevel == 9) {
						if (deb == null)
								deb = (DebugText) FindObjectOfType (typeof(DebugText));
						if (ShiTou != null) {
								if (trans == null)
										trans = (SelectInventory)FindObjectOfType (typeof(SelectInventory));
								if (trans != null) {
										// UseZhayao is called two frames after the click, not in
										// the click's own frame.
										yield return null;
										yield return null;
										if (trans.UseZhayao ())
												ShiTou.StartCoroutine (ShiTou.SKbaozha ());
								}
						} else
								deb.StartCoroutine (deb.Deb ("你不能在这里使用它。"));
				}
		}

		/// <summary>
		/// Takes the same path as a click, but without the frame wait or the message. Returns true
		/// only when the scene index is 9, a target is linked, an inventory is found and UseZhayao
		/// succeeds.
		/// </summary>
		public bool use(){
		if (Application.loadedLevel == 9) {
				if (ShiTou != null) {
						if (trans == null)
								trans = (SelectInventory)FindObjectOfType (typeof(SelectInventory));
						if (trans != null) {
								if (trans.UseZhayao ()) {
										ShiTou.StartCoroutine (ShiTou.SKbaozha ());
										return true;
								}
						}
				}
		} 
		return false;
		}
}

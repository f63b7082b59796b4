/*
 * Shows one quarter of the material's main texture: Awake halves the texture tiling and sets the
 * texture offset from zz.
 */
using UnityEngine;
 
[System.Serializable]
public class AutoUV : MonoBehaviour {
	private float offsetX;
	private float offsetY;
	private Vector2 singleTexSize = new Vector2(0.5f,0.5f);
	public int zz =1;
	
	public void Awake () {
		renderer.material.mainTextureScale = singleTexSize;

		// Any zz outside 1 to 4 leaves both offsets at 0, which is the same cell as 3.
		switch(zz){
		case 3:
			offsetX =0;
			offsetY =0;
			break;
		case 4:
			offsetX =0.5f;
			offsetY =0;
			break;
		case 1:
			offsetX =0;
			offsetY =0.5f;
			break;
		case 2:
			offsetX =0.5f;
			offsetY =0.5f;
			break;
		}
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
		}
	
}

/*
 * Each frame, puts bossMap2 as the main texture on every child skinned mesh while LevelStatus.leve
 * is 3 or 4.
 */
using UnityEngine;

[System.Serializable]
public class changetexture : MonoBehaviour
{
	public Texture bossMap2;
	public virtual void Update(){
		Component[] renderers = GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach (SkinnedMeshRenderer skin in renderers){
			if(LevelStatus.leve == 3)
				skin.renderer.material.SetTexture ("_MainTex", bossMap2) ;
			if(LevelStatus.leve == 4)
				skin.renderer.material.SetTexture ("_MainTex", bossMap2) ;
		}

	}
}
